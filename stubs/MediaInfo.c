/* Stand-in for the Windows MediaInfo.dll, which can't be had here: a shared library, built under
 * that file name beside xAnime.exe, that exports the MediaInfo_* functions the program calls.
 * They take and return UTF-16 strings and hand on to Debian's libmediainfo (MediaInfoA_*, UTF-8). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <stdint.h>
#include <stddef.h>

/* libmediainfo calls its own MediaInfo_* functions by name: loaded with RTLD_DEEPBIND, those calls
 * stay inside it instead of reaching the functions of the same names below. */
static void *lib(const char *name)
{
    static void *handle;
    if (!handle) handle = dlopen("libmediainfo.so.0", RTLD_NOW | RTLD_LOCAL | RTLD_DEEPBIND);
    return dlsym(handle, name);
}

#define MediaInfoA_New ((void *(*)(void))lib("MediaInfoA_New"))
#define MediaInfoA_Delete ((void (*)(void *))lib("MediaInfoA_Delete"))
#define MediaInfoA_Open ((size_t (*)(void *, const char *))lib("MediaInfoA_Open"))
#define MediaInfoA_Close ((void (*)(void *))lib("MediaInfoA_Close"))
#define MediaInfoA_Inform ((const char *(*)(void *, size_t))lib("MediaInfoA_Inform"))
#define MediaInfoA_Count_Get ((size_t (*)(void *, int, size_t))lib("MediaInfoA_Count_Get"))

/* UTF-16 to a malloc'd UTF-8 string. */
static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i = 0;
    char *out, *p;
    if (!s) return NULL;
    while (s[n]) n++;
    out = p = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* UTF-8 to a malloc'd UTF-16 string, which the runtime frees after copying. */
static uint16_t *to_utf16(const char *s)
{
    const unsigned char *u = (const unsigned char *)s;
    size_t n = 0;
    uint16_t *out, *p;
    if (!s) s = "";
    while (u[n]) n++;
    out = p = malloc((n + 1) * sizeof(uint16_t));
    while (*u) {
        uint32_t c = *u++;
        if (c >= 0xF0) { c = (c & 0x07) << 18; c |= (*u++ & 0x3F) << 12; c |= (*u++ & 0x3F) << 6; c |= *u++ & 0x3F; }
        else if (c >= 0xE0) { c = (c & 0x0F) << 12; c |= (*u++ & 0x3F) << 6; c |= *u++ & 0x3F; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6; c |= *u++ & 0x3F; }
        if (c >= 0x10000) { c -= 0x10000; *p++ = 0xD800 + (c >> 10); *p++ = 0xDC00 + (c & 0x3FF); }
        else *p++ = c;
    }
    *p = 0;
    return out;
}

void *MediaInfo_New(void) { return MediaInfoA_New(); }
void MediaInfo_Delete(void *h) { MediaInfoA_Delete(h); }
int MediaInfo_Close(void *h) { MediaInfoA_Close(h); return 0; }

int MediaInfo_Open(void *h, const uint16_t *file)
{
    char *f = to_utf8(file);
    int r = (int)MediaInfoA_Open(h, f);
    free(f);
    return r;
}

uint16_t *MediaInfo_Inform(void *h, unsigned int reserved)
{
    return to_utf16(MediaInfoA_Inform(h, reserved));
}

/* A stream number of -1 asks for the count of streams of that kind. */
int MediaInfo_Count_Get(void *h, unsigned int kind, int num)
{
    return (int)MediaInfoA_Count_Get(h, kind, (size_t)(ptrdiff_t)num);
}
