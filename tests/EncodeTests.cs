/*
 * Drives whole encodes through the main window's own handlers. StartOn shows the window, points
 * its temp folder at folder, picks a field operation and a resize by list index, queues one file
 * and clicks Start. Results are then read back from the scripts on disk, the debug window's text,
 * the status label, and which of Start and Stop is enabled. A step whose program is absent is part
 * of these scenarios, so the chain is checked without real encoders.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace xAnime.Tests
{
    public class EncodeTests : Helpers
    {
        /// <summary>
        /// fieldOps and resize are list indexes, not option values.
        /// </summary>
        private Main StartOn(string source, int fieldOps, int resize)
        {
            Main main = new Main();
            main.Show();
            Call(main, "SetTempFolder", folder);
            Get<ComboBox>(main, "cboFField").SelectedIndex = fieldOps;
            Get<ComboBox>(main, "cboFResize").SelectedIndex = resize;
            Get<ListBox>(main, "lstFiles").Items.Add(source);
            Click(main, "buttonStart_Click");
            return main;
        }

        private static string DebugInfo(Main main)
        {
            // richTextBox3 of the debug window holds the notification text the tests search.
            return Get<RichTextBox>(Get<DebugForm>(main, "debugWindow"), "richTextBox3").Text;
        }

        [Fact]
        public void EncodeOfAvsWritesItsScriptAndReachesTheAudioStep()
        {
            Directory.CreateDirectory("src");
            File.WriteAllText("src/movie.avs", "ColorBars()\n");
            // Index 1 of the field list gives tfm() and index 2 of the resize list gives
            // BicubicResize(640,480); the script is written beside the source as xAnime.avs, not
            // in the temp folder.
            using (Main main = StartOn(folder + "src/movie.avs", 1, 2))
            {
                string[] script = File.ReadAllLines("src/xAnime.avs");
                Assert.Equal("ColorBars()", script[0]);
                Assert.Contains("tfm()", script);
                Assert.Contains("BicubicResize(640,480)", script);
                // An .avs source reaches the bepipe audio step and stops there because that
                // program is absent.
                Assert.Contains(xAnimeStrings.FileMissing, DebugInfo(main));
                Assert.Contains("bepipe.exe", DebugInfo(main));
                // A missing tool ends the run with an error.
                Assert.StartsWith(xAnimeStrings.ErrorEncoding + xAnimeStrings.FileMissing, Get<ToolStripStatusLabel>(main, "toolStripStatusLabel1").Text);
                Assert.False(Get<Button>(main, "buttonStop").Enabled);
                Assert.True(Get<Button>(main, "buttonStart").Enabled);
            }
        }

        [Fact]
        public void StopAndClosingEndTheRunningStep()
        {
            // Without audio the chain goes straight to the video step, here a tool that waits.
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "silent.avi"), "silent.avi");
            // The script is named x264.exe and placed in the working directory, where the video
            // step finds and runs it.
            File.WriteAllText("x264.exe", "#!/bin/sh\nexec sleep 30\n");
            System.Diagnostics.Process.Start("chmod", "+x x264.exe").WaitForExit();
            // Field index 2 here yields TDeint() in the separate video script.
            Main main = StartOn(folder + "silent.avi", 2, 0);
            Assert.Contains("TDeint()", File.ReadAllLines("video_input.avs"));
            Assert.Contains("Notify : " + xAnimeStrings.EncodingVideo1pass, DebugInfo(main));
            Assert.True(Get<Button>(main, "buttonStop").Enabled);

            // Stop cancels the running step and swaps the buttons back.
            Click(main, "buttonStop_Click");
            Assert.True(Get<Button>(main, "buttonStart").Enabled);
            Assert.False(Get<Button>(main, "buttonStop").Enabled);
            Assert.Contains("Notify : " + xAnimeStrings.EncodingCanceled, DebugInfo(main));

            Click(main, "buttonStart_Click");
            // Only text logged after this point is searched, so the cancel notice must come from
            // closing, not from the earlier Stop.
            string before = DebugInfo(main);
            main.Close();
            Assert.Contains("Notify : " + xAnimeStrings.EncodingCanceled, DebugInfo(main).Substring(before.Length));
        }

        [Fact]
        public void EmptyQueueAndUnsupportedFormatAreReported()
        {
            using (Main main = new Main())
            {
                main.Show();
                Click(main, "buttonStart_Click");
                // An empty queue is reported on the status label and nothing starts.
                Assert.Equal(xAnimeStrings.FileListEmpty, Get<ToolStripStatusLabel>(main, "toolStripStatusLabel1").Text);

                Get<ListBox>(main, "lstFiles").Items.Add(folder + "movie.mkv");
                Click(main, "buttonStart_Click");
                // An .mkv is refused before any step runs, and Start becomes usable again.
                Assert.Contains(xAnimeStrings.EncodingFormatNotSupported, DebugInfo(main));
                Assert.True(Get<Button>(main, "buttonStart").Enabled);
            }
        }

        [Fact]
        public void MediaInfoShowsTheReportOfTheSelectedFile()
        {
            using (Main main = new Main())
            {
                ListBox files = Get<ListBox>(main, "lstFiles");
                files.Items.Add(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "clip.avi"));
                files.SelectedIndex = 0;
                // The window is never shown here; the menu handler works from the selected list
                // entry.
                Click(main, "mediaInfoToolStripMenuItem_Click");

                // Single requires exactly one report form to be open, which is why it is closed at
                // the end.
                Form report = Application.OpenForms.OfType<MediaInfoWrapperTest.MediaInfoForm>().Single();
                string text = report.Controls[0].Text;
                Assert.Contains("AVI", text);
                Assert.Contains("MPEG-4 Visual", text);
                Assert.Contains("PCM", text);
                report.Close();
            }
        }
    }
}
