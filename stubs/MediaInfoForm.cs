// Stand-in for the MediaInfo wrapper (its test window MediaInfoWrapperTest.MediaInfoForm and its
// binding in namespace MediaInfoLib), which can't be had here: a window that shows MediaInfo's
// text report of the file it is given, read through MediaInfo.dll.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MediaInfoLib
{
    public static class MediaInfo
    {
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
    }
}

namespace MediaInfoWrapperTest
{
    public class MediaInfoForm : Form
    {
        public MediaInfoForm(string fileName)
        {
            IntPtr handle = MediaInfoLib.MediaInfo.MediaInfo_New();
            MediaInfoLib.MediaInfo.MediaInfo_Open(handle, fileName);
            string report = MediaInfoLib.MediaInfo.MediaInfo_Inform(handle, 0);
            MediaInfoLib.MediaInfo.MediaInfo_Close(handle);
            MediaInfoLib.MediaInfo.MediaInfo_Delete(handle);

            RichTextBox text = new RichTextBox();
            text.Dock = DockStyle.Fill;
            text.ReadOnly = true;
            text.Font = new Font(FontFamily.GenericMonospace, 9);
            text.Text = report;
            this.Controls.Add(text);
            this.Text = "MediaInfo - " + fileName;
            this.ClientSize = new Size(560, 480);
        }
    }
}
