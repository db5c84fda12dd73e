/*
 * Probes a source file and prepares AviSynth scripts and temporary output paths for the encoding
 * chain, writing all results into a Settings object passed by reference. The constructor picks a
 * path by file extension. An .avi is probed through the native MediaInfo library to decide which
 * of its tracks to encode, then wrapped in DirectShowSource scripts. An .avs is taken as is, with
 * both tracks enabled and the filters appended to a copy of it. Each script builder turns the
 * field-operation and resize choices into the same AviSynth lines, and the resize step may rewrite
 * fResize in the Settings it returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MediaInfoLib;

namespace xAnime
{
    /// <summary>
    /// The constructor does all the work and the instance holds nothing, so the results live only
    /// in the Settings passed by reference.
    /// </summary>
    class Analyze
    {
        /// <summary>
        /// These declarations call the MediaInfo native library, with strings passed as UTF-16
        /// (LPWStr). A handle from MediaInfo_New is released with MediaInfo_Delete, which
        /// analyse_avi does after closing the file.
        /// </summary>
        [DllImport("MediaInfo.dll")]
        public static extern IntPtr MediaInfo_New();

        [DllImport("MediaInfo.dll")]
        public static extern void MediaInfo_Delete(IntPtr Handle);

        [DllImport("MediaInfo.dll")]
        public static extern int MediaInfo_Open(IntPtr Handle,
            [MarshalAs(UnmanagedType.LPWStr)] string FileName);

        [DllImport("MediaInfo.dll")]
        public static extern int MediaInfo_Close(IntPtr Handle);

        [DllImport("MediaInfo.dll")]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static extern string MediaInfo_Inform(IntPtr Handle,
            [MarshalAs(UnmanagedType.U4)] uint Reserved);

        [DllImport("MediaInfo.dll")]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static extern string MediaInfo_GetI(IntPtr Handle,
            [MarshalAs(UnmanagedType.U4)] StreamKind StreamKind,
            uint StreamNumber,
            uint Parameter,
            [MarshalAs(UnmanagedType.U4)] InfoKind KindOfInfo);

        [DllImport("MediaInfo.dll")]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static extern string MediaInfo_Get(IntPtr Handle,
            [MarshalAs(UnmanagedType.U4)] StreamKind StreamKind,
            uint StreamNumber,
            [MarshalAs(UnmanagedType.LPWStr)] string Parameter,
            [MarshalAs(UnmanagedType.U4)] InfoKind KindOfInfo,
            [MarshalAs(UnmanagedType.U4)] InfoKind KindOfSearch);
            
        [DllImport("MediaInfo.dll")]
        [return: MarshalAs(UnmanagedType.LPWStr)]
        public static extern string MediaInfo_Option(IntPtr Handle,
            [MarshalAs(UnmanagedType.LPWStr)] string Option,
            [MarshalAs(UnmanagedType.LPWStr)] string Value);

        [DllImport("MediaInfo.dll")]
        public static extern int MediaInfo_State_Get(IntPtr Handle);

        /// <summary>
        /// With StreamNumber -1, analyse_avi uses this call to get the number of streams of the
        /// given kind in the opened file.
        /// </summary>
        [DllImport("MediaInfo.dll")]
        public static extern int MediaInfo_Count_Get(IntPtr Handle,
            [MarshalAs(UnmanagedType.U4)] StreamKind StreamKind,
            int StreamNumber);
        
        
        /// <summary>
        /// Extension matching ignores case, so ".AVI" takes the .avi path. Any other extension, or
        /// none, leaves oSettings.bAnalyzed as it was.
        /// </summary>
        public Analyze(ref Settings oSettings)
        {
            switch (Path.GetExtension(oSettings.source).ToLower())
            {
                case ".avi":
                    {
                        if (analyse_avi(ref oSettings))
                        {
                            oSettings.bAnalyzed = true;
                        }
                        break;
                    }
                case ".avs":
                    {
                        if (analyse_avs(ref oSettings))
                        {
                            oSettings.bAnalyzed = true;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Returns false when no stream is to be encoded, as for a file MediaInfo cannot open or
        /// read; a file with zero or several video or audio streams just leaves that task's encode
        /// flag as it was.
        /// </summary>
        private static bool analyse_avi(ref Settings oSettings)
        {
            IntPtr Handle = MediaInfo_New();
            MediaInfo_Open(Handle, oSettings.source);
            if (MediaInfo_Count_Get(Handle, StreamKind.Video, -1) == 1)
            {
                oSettings.tVideo.encode = true;
                oSettings.tVideo.source = oSettings.source;
                // Output paths are plain concatenations, so tempfolder must end in a separator. A
                // tempfolder of "work\" gives "work\out.mkv" for the MKV container and
                // "work\out.mp4" for any other container.
                oSettings.tVideo.output = oSettings.tempfolder + "out";
                if (oSettings.container == AnimeUtility.MKV)
                {
                    oSettings.tVideo.output = oSettings.tVideo.output + ".mkv";
                }
                else
                {
                    oSettings.tVideo.output = oSettings.tVideo.output + ".mp4";
                }
            }
            if (MediaInfo_Count_Get(Handle, StreamKind.Audio, -1) == 1)
            {
                oSettings.tAudio.encode = true;
                oSettings.tAudio.source = oSettings.source;
                // aEncoderType 0 writes out.aac and any other value writes out.m4a. VerifyEncoding
                // checks this file through tAudio.output after step 2.
                if (oSettings.aEncoderType == 0)
                {
                    oSettings.tAudio.output = oSettings.tempfolder + "out.aac";
                }
                else
                {
                    oSettings.tAudio.output = oSettings.tempfolder + "out.m4a";
                }
            }
            // Subtitles are never encoded on this path.
            oSettings.tSubtitle.encode = false;
            // The handle is released before the scripts are written, since nothing below needs
            // MediaInfo.
            MediaInfo_Close(Handle);
            MediaInfo_Delete(Handle);
            // MakeAvsBoth runs first, while the track sources still name the media file.
            // MakeAvsVideo and MakeAvsAudio then read those sources for their DirectShowSource
            // lines and replace them with the script paths.
            oSettings = MakeAvsBoth(oSettings);
            // A track that is not encoded gets no script.
            if (oSettings.tVideo.encode)
                oSettings = MakeAvsVideo(oSettings);
            if (oSettings.tAudio.encode)
                oSettings = MakeAvsAudio(oSettings);
            // For an encoded track these repeat what MakeAvsVideo and MakeAvsAudio already set on
            // the returned Settings.
            oSettings.tVideo.source = oSettings.source_video_avs;
            oSettings.tAudio.source = oSettings.source_audio_avs;
            return oSettings.tVideo.encode || oSettings.tAudio.encode;
        }

        /// <summary>
        /// Writes the combined script to source_avs. The DirectShowSource line is added only when
        /// both tracks name the same source, which holds after analyse_avi when both tracks were
        /// enabled. With only one track enabled, the other track's source is whatever Settings held
        /// before.
        /// </summary>
        private static Settings MakeAvsBoth(Settings oSettings)
        {
            System.Collections.ArrayList lines = new System.Collections.ArrayList();
            lines.Add("# xAnime");
            if (oSettings.tVideo.source == oSettings.tAudio.source)
            {
                lines.Add("DirectShowSource(\"" + oSettings.tVideo.source + "\")");
            }

            lines.Add("EnsureVBRMP3Sync");
            // fFieldOps 1 loads TIVTC from the avs folder under sAppPath and runs tfm, then
            // tdecimate(mode=1). Value 2 loads TDeint and runs it. Any other value adds no field
            // filter. MakeAvsToAvs and MakeAvsVideo repeat this same switch.
            switch (oSettings.fFieldOps)
            {
                case 1:
                    {
                        lines.Add("LoadPlugin(\"" + oSettings.sAppPath + "\\avs\\TIVTC.dll\")");
                        lines.Add("tfm()");
                        lines.Add("tdecimate(mode=1)");
                        break;
                    }
                case 2:
                    {
                        lines.Add("LoadPlugin(\"" + oSettings.sAppPath + "\\avs\\TDeint.dll\")");
                        lines.Add("TDeint()");
                        break;
                    }
            }
            // Both "None" and the empty string mean no resize.
            if (oSettings.fResize != "None" && oSettings.fResize != "")
            {
                // "Auto" is rewritten to 640x480 before the profile switch, except for profile 1,
                // which takes its 320x240 default below. This rewrite also persists in the
                // returned Settings.
                if (oSettings.fResize == "Auto" && oSettings.profile != 1)
                {
                    oSettings.fResize = "640x480";
                }
                // Profile 0 uses BicubicResize and profile 1 uses BilinearResize. Replace turns
                // "640x480" into "640,480", so the line reads BicubicResize(640,480). Any other
                // profile adds no resize line, though "Auto" has still been rewritten to 640x480.
                switch (oSettings.profile)
                {
                    case 0:
                        {
                            if (oSettings.fResize == "Auto")
                            {
                                oSettings.fResize = "640x480";
                            }
                            lines.Add("BicubicResize(" + oSettings.fResize.Replace("x", ",") + ")");
                            break;
                        }
                    case 1:
                        {
                            if (oSettings.fResize == "Auto")
                            {
                                oSettings.fResize = "320x240";
                            }
                            lines.Add("BilinearResize(" + oSettings.fResize.Replace("x", ",") + ")");
                            break;
                        }
                }
            }
            // ArrayList holds objects, so ToArray(typeof(string)) builds the string[] that
            // File.WriteAllLines needs. The target file is overwritten and written in
            // Encoding.Default.
            string[] lines_out = (string[])lines.ToArray(typeof(string));
            File.WriteAllLines(oSettings.source_avs, lines_out, Encoding.Default);
            return oSettings;
        }

        /// <summary>
        /// Builds the filters for an .avs source and writes them after the lines of the original
        /// script into source_avs, so the filters act on the clip that script leaves. No
        /// DirectShowSource or EnsureVBRMP3Sync line is added here.
        /// </summary>
        private static void MakeAvsToAvs(ref Settings oSettings)
        {
            System.Collections.ArrayList lines = new System.Collections.ArrayList();
            lines.Add("# xAnime");
            // analyse_avs sets both sources to oSettings.source before the call, so on that path
            // this test passes and the filters are added.
            if (oSettings.tVideo.source == oSettings.tAudio.source)
            {
                switch (oSettings.fFieldOps)
                {
                    case 1:
                        {
                            lines.Add("LoadPlugin(\"" + oSettings.sAppPath + "\\avs\\TIVTC.dll\")");
                            lines.Add("tfm()");
                            lines.Add("tdecimate(mode=1)");
                            break;
                        }
                    case 2:
                        {
                            lines.Add("LoadPlugin(\"" + oSettings.sAppPath + "\\avs\\TDeint.dll\")");
                            lines.Add("TDeint()");
                            break;
                        }
                }
                if (oSettings.fResize != "None" && oSettings.fResize != "")
                {
                    if (oSettings.fResize == "Auto" && oSettings.profile != 1)
                    {
                        oSettings.fResize = "640x480";
                    }
                    switch (oSettings.profile)
                    {
                        case 0:
                            {
                                if (oSettings.fResize == "Auto")
                                {
                                    oSettings.fResize = "640x480";
                                }
                                lines.Add("BicubicResize(" + oSettings.fResize.Replace("x", ",") + ")");
                                break;
                            }
                        case 1:
                            {
                                if (oSettings.fResize == "Auto")
                                {
                                    oSettings.fResize = "320x240";
                                }
                                lines.Add("BilinearResize(" + oSettings.fResize.Replace("x", ",") + ")");
                                break;
                            }
                    }
                }
            }
            // InsertRange at index 0 puts the whole original script ahead of the "# xAnime" header
            // and the filter lines.
            string[] original = File.ReadAllLines(oSettings.source);
            lines.InsertRange(0, original);
            string[] lines_out = (string[])lines.ToArray(typeof(string));
            File.WriteAllLines(oSettings.source_avs, lines_out, Encoding.Default);
            // Both per-track script paths now name the single combined script.
            oSettings.source_audio_avs = oSettings.source_avs;
            oSettings.source_video_avs = oSettings.source_avs;
        }

        /// <summary>
        /// Writes an audio-only script to source_audio_avs: the media file through DirectShowSource
        /// plus EnsureVBRMP3Sync, with no field or resize filters.
        /// </summary>
        private static Settings MakeAvsAudio(Settings oSettings)
        {
            System.Collections.ArrayList lines = new System.Collections.ArrayList();
            lines.Add("# xAnime");
            lines.Add("DirectShowSource(\"" + oSettings.tAudio.source + "\")");
            // tAudio.source is read for the DirectShowSource line above before it is switched to
            // the script path, so these two lines must stay in this order.
            oSettings.tAudio.source = oSettings.source_audio_avs;

            lines.Add("EnsureVBRMP3Sync");

            string[] lines_out = (string[])lines.ToArray(typeof(string));
            File.WriteAllLines(oSettings.source_audio_avs, lines_out, Encoding.Default);
            return oSettings;
        }

        /// <summary>
        /// Writes the video script to source_video_avs with the same field and resize filters as
        /// MakeAvsBoth, rewriting fResize in the same way.
        /// </summary>
        private static Settings MakeAvsVideo(Settings oSettings)
        {

            System.Collections.ArrayList lines = new System.Collections.ArrayList();
            lines.Add("# xAnime");
            lines.Add("DirectShowSource(\"" + oSettings.tVideo.source + "\")");
            // The media path has already gone into the DirectShowSource line, so the track's
            // source can now become the script.
            oSettings.tVideo.source = oSettings.source_video_avs;

            switch (oSettings.fFieldOps)
            {
                case 1:
                    {
                        lines.Add("LoadPlugin(\"" + oSettings.sAppPath + "\\avs\\TIVTC.dll\")");
                        lines.Add("tfm()");
                        lines.Add("tdecimate(mode=1)");
                        break;
                    }
                case 2:
                    {
                        lines.Add("LoadPlugin(\"" + oSettings.sAppPath + "\\avs\\TDeint.dll\")");
                        lines.Add("TDeint()");
                        break;
                    }
            }
            if (oSettings.fResize != "None" && oSettings.fResize != "")
            {
                if (oSettings.fResize == "Auto" && oSettings.profile != 1)
                {
                    oSettings.fResize = "640x480";
                }
                switch (oSettings.profile)
                {
                    case 0:
                        {
                            if (oSettings.fResize == "Auto")
                            {
                                oSettings.fResize = "640x480";
                            }
                            lines.Add("BicubicResize(" + oSettings.fResize.Replace("x", ",") + ")");
                            break;
                        }
                    case 1:
                        {
                            if (oSettings.fResize == "Auto")
                            {
                                oSettings.fResize = "320x240";
                            }
                            lines.Add("BilinearResize(" + oSettings.fResize.Replace("x", ",") + ")");
                            break;
                        }
                }
            }

            string[] lines_out = (string[])lines.ToArray(typeof(string));
            File.WriteAllLines(oSettings.source_video_avs, lines_out, Encoding.Default);
            return oSettings;
        }
        
        private void analyse_default()
        {

        }

        /// <summary>
        /// Enables both tracks without probing the script and always returns true, using the same
        /// output names as analyse_avi.
        /// </summary>
        private bool analyse_avs(ref Settings oSettings)
        {
            oSettings.tVideo.encode = true;
            oSettings.tVideo.source = oSettings.source;
            oSettings.tVideo.output = oSettings.tempfolder + "out";
            if (oSettings.container == AnimeUtility.MKV)
            {
                oSettings.tVideo.output = oSettings.tVideo.output + ".mkv";
            }
            else
            {
                oSettings.tVideo.output = oSettings.tVideo.output + ".mp4";
            }
            oSettings.tAudio.encode = true;
            oSettings.tAudio.source = oSettings.source;
            if (oSettings.aEncoderType == 0)
            {
                oSettings.tAudio.output = oSettings.tempfolder + "out.aac";
            }
            else
            {
                oSettings.tAudio.output = oSettings.tempfolder + "out.m4a";
            }
            oSettings.tSubtitle.encode = false;
            // MakeAvsToAvs points source_video_avs and source_audio_avs at source_avs, so the
            // lines below make both tracks read the one combined script.
            MakeAvsToAvs(ref oSettings);
            oSettings.tVideo.encode = true;
            oSettings.tAudio.encode = true;
            oSettings.tVideo.source = oSettings.source_avs;
            oSettings.tAudio.source = oSettings.source_avs;
            return true;
        }

        private void analyse_d2v()
        {
            
        }
    }



}
