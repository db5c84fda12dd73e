/*
 * Collects debug text in three rich text boxes: standard output in richTextBox1, standard error in
 * richTextBox2 and information in richTextBox3, each message on its own line. A user close only
 * hides the form, so it can be shown again with its text intact.
 */
using System;
using System.Windows.Forms;

namespace xAnime
{
    partial class DebugForm : Form
    {
        string Info = "";
        string stdErr = "";
        string stdOut = "";

        internal DebugForm()
        {
            InitializeComponent();

            this.ShowInTaskbar = false;

            this.Text = xAnimeStrings.MainWindowTitle + " Debug";
        }

        internal void addStdOut(string message)
        {
            // Past 128000 characters the backing string is emptied before the message is added;
            // the text box itself keeps all its text.
            if (stdOut.Length > 128000) // 容量制限
            {
                stdOut = "";
            }
            stdOut += message;
            this.richTextBox1.AppendText(message + Environment.NewLine);
        }

        internal void addStdErr(string message)
        {
            if (stdErr.Length > 128000) // 容量制限
            {
                stdErr = "";
            }
            stdErr += message;
            this.richTextBox2.AppendText(message + Environment.NewLine);
        }

        internal void addInfo(string message)
        {
            Info += message;
            this.richTextBox3.AppendText(message + Environment.NewLine);
        }

        private void DebugForm_Load(object sender, EventArgs e)
        {

        }

        private void DebugForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // ユーザーによる終了
                e.Cancel = true;

                // Hideするだけ。
                this.Hide();
            }
        }



    }
}
