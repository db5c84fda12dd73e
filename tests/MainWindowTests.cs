/*
 * Checks the main window on its own, without encoding: the lists filled at construction and the
 * profile rule, editing the file queue by keys and menu, the settings and queue written to
 * xAnime.xml on close and read back by the next window, and the status strip and tray icon
 * handlers. Cast turns a list's Items into an array so Assert.Equal can compare it element by
 * element.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace xAnime.Tests
{
    public class MainWindowTests : Helpers
    {
        [Fact]
        public void WindowBuildsWithListsFilledAndProfileRuleApplied()
        {
            using (Main main = new Main())
            {
                // The window is never shown; these lists and defaults are already set by the
                // constructor.
                Assert.Equal(2, Get<ComboBox>(main, "cboGProfil").Items.Count);
                Assert.Equal(6, Get<ListView>(main, "listView1").Items.Count);
                Assert.Equal(6, Get<ImageList>(main, "imageList1").Images.Count);
                Assert.Equal(2, Get<ListView>(main, "listView1").Items[0].ImageIndex);
                Assert.Equal("MP4", Get<ComboBox>(main, "cboGContainer").Text);
                Assert.Equal("318", Get<TextBox>(main, "txtVBitrate").Text);
                Assert.Equal("32", Get<ComboBox>(main, "cboABitrate").Text);

                // Profile 1 leaves MP4 as the only container, lowers the video bitrate from 318 to
                // 136, raises audio from 32 to 64 and narrows the audio bitrate choices to five.
                Get<ComboBox>(main, "cboGProfil").SelectedIndex = 1;

                Assert.Equal(new object[] { "MP4" }, Get<ComboBox>(main, "cboGContainer").Items.Cast());
                Assert.Equal("136", Get<TextBox>(main, "txtVBitrate").Text);
                Assert.Equal("64", Get<ComboBox>(main, "cboABitrate").Text);
                Assert.Equal(5, Get<ComboBox>(main, "cboABitrate").Items.Count);
            }
        }

        [Fact]
        public void QueueIsEditedFromMenuAndKeys()
        {
            using (Main main = new Main())
            {
                ListBox files = Get<ListBox>(main, "lstFiles");
                files.Items.AddRange(new object[] { "a.avi", "b.avi", "c.avi" });

                files.SelectedIndex = 0;
                // '+' moves the selected entry one place later and the selection follows it: a at
                // index 0 in a, b, c gives b, a, c, with a selected at index 1.
                Call(main, "lstFiles_KeyPress", files, new KeyPressEventArgs('+'));
                Assert.Equal(new object[] { "b.avi", "a.avi", "c.avi" }, files.Items.Cast());
                Assert.Equal(1, files.SelectedIndex);

                files.SelectedIndex = 2;
                // '-' moves it one place earlier: c at index 2 gives b, c, a.
                Call(main, "lstFiles_KeyPress", files, new KeyPressEventArgs('-'));
                Assert.Equal(new object[] { "b.avi", "c.avi", "a.avi" }, files.Items.Cast());

                // The last item cannot move later, nor the first earlier.
                files.SelectedIndex = 2;
                Call(main, "lstFiles_KeyPress", files, new KeyPressEventArgs('+'));
                files.SelectedIndex = 0;
                Call(main, "lstFiles_KeyPress", files, new KeyPressEventArgs('-'));
                Assert.Equal(new object[] { "b.avi", "c.avi", "a.avi" }, files.Items.Cast());

                files.SelectedIndex = 1;
                // Removes only the selected entry, c.
                Click(main, "removeToolStripMenuItem_Click");
                Assert.Equal(new object[] { "b.avi", "a.avi" }, files.Items.Cast());

                Click(main, "emptyToolStripMenuItem_Click");
                Assert.Empty(files.Items);
            }
        }

        [Fact]
        public void SettingsAndQueueAreSavedOnCloseAndRestored()
        {
            // A subfolder, so the restored temp folder is distinguishable from folder itself.
            string temp = Path.Combine(folder, "work");
            Directory.CreateDirectory(temp);
            Main first = new Main();
            first.Show();
            Get<ComboBox>(first, "cboGProfil").SelectedIndex = 1;
            // Chosen after the profile change, so index 3 counts in profile 1's list, where it is
            // "128".
            Get<ComboBox>(first, "cboABitrate").SelectedIndex = 3;
            Get<TextBox>(first, "txtVBitrate").Text = "200";
            Get<ComboBox>(first, "cboFField").SelectedIndex = 2;
            // Resize index 6 is "320x240", as checked after restoring.
            Get<ComboBox>(first, "cboFResize").SelectedIndex = 6;
            Call(first, "SetTempFolder", temp);
            Get<ListBox>(first, "lstFiles").Items.AddRange(new object[] { "/v/one.avi", "/v/two.avs" });
            first.Close();
            // The settings file lands in the working directory.
            Assert.True(File.Exists("xAnime.xml"));

            using (Main second = new Main())
            {
                second.Show();
                Assert.Equal(1, Get<ComboBox>(second, "cboGProfil").SelectedIndex);
                Assert.Equal("128", Get<ComboBox>(second, "cboABitrate").Text);
                Assert.Equal("200", Get<TextBox>(second, "txtVBitrate").Text);
                Assert.Equal(2, Get<ComboBox>(second, "cboFField").SelectedIndex);
                Assert.Equal("320x240", Get<ComboBox>(second, "cboFResize").Text);
                // The folder comes back with a trailing separator, though it was set without one.
                Assert.Equal(temp + Path.DirectorySeparatorChar, Get<string>(second, "sTempFolder"));
                Assert.Equal(new object[] { "/v/one.avi", "/v/two.avs" }, Get<ListBox>(second, "lstFiles").Items.Cast());
                second.Close();
            }
        }
        [Fact]
        public void StatusTextOpensTheLogAndRightClickTheDebugWindow()
        {
            using (Main main = new Main())
            {
                main.Show();
                Get<ListBox>(main, "lstFiles").Items.Add(folder + "movie.mkv");
                // Starting with an .mkv logs an entry without running anything, so the log window
                // has text to show.
                Click(main, "buttonStart_Click");
                StatusStrip strip = Get<StatusStrip>(main, "statusStrip2");

                // Clicking the status label opens the log window, found by its title ending in
                // "(Logs)".
                Call(main, "statusStrip2_ItemClicked", strip, new ToolStripItemClickedEventArgs(Get<ToolStripStatusLabel>(main, "toolStripStatusLabel1")));
                Form log = Application.OpenForms.OfType<Form>().Single(f => f.Text.EndsWith("(Logs)"));
                Assert.True(log.Visible);
                Assert.Contains(xAnimeStrings.EncodingFormatNotSupported, log.Controls.OfType<RichTextBox>().Single().Text);
                log.Close();

                // A right click on the strip opens the debug window instead.
                Call(main, "statusStrip2_MouseClick", strip, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                Assert.True(Get<DebugForm>(main, "debugWindow").Visible);
            }
        }

        [Fact]
        public void TrayIconClickBringsBackAHiddenOrMinimizedWindow()
        {
            using (Main main = new Main())
            {
                main.Show();
                main.Hide();
                // A hidden window is shown again.
                Click(main, "sysTray_Click");
                Assert.True(main.Visible);

                main.WindowState = FormWindowState.Minimized;
                // A minimized window is restored to Normal.
                Click(main, "sysTray_Click");
                Assert.Equal(FormWindowState.Normal, main.WindowState);
            }
        }
    }

    /// <summary>
    /// A call to Cast with no type argument binds here, since LINQ's Cast&lt;T&gt; cannot infer its
    /// type from a non-generic list.
    /// </summary>
    static class ItemsExtension
    {
        public static object[] Cast(this System.Collections.IList items)
        {
            object[] array = new object[items.Count];
            items.CopyTo(array, 0);
            return array;
        }
    }
}
