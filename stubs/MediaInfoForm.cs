// Stand-in for the MediaInfo wrapper (its test window MediaInfoWrapperTest.MediaInfoForm and its
// namespace MediaInfoLib), which can't be had here: a window that shows MediaInfo's text report
// of the file it is given, read through MediaInfo.dll with Analyze's bindings.
using System;
using System.Drawing;
using System.Windows.Forms;

// Analyze.cs names this namespace in a using.
namespace MediaInfoLib
{
}

namespace MediaInfoWrapperTest
{
    public class MediaInfoForm : Form
    {
        public MediaInfoForm(string fileName)
        {
            IntPtr handle = xAnime.Analyze.MediaInfo_New();
            xAnime.Analyze.MediaInfo_Open(handle, fileName);
            string report = xAnime.Analyze.MediaInfo_Inform(handle, 0);
            xAnime.Analyze.MediaInfo_Close(handle);
            xAnime.Analyze.MediaInfo_Delete(handle);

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
