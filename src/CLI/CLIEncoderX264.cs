/*
 * Runs x264 asynchronously and turns its standard error lines into log entries, progress updates
 * and display text on the Notifier. Start attaches a separate completion handler that raises Done.
 */
using System;
using System.ComponentModel;

namespace xAnime.CLI
{
    class CLIEncoderX264:CLIEncoder
    {
        public CLIEncoderX264(Settings DesiredSettings, ISynchronizeInvoke ParentForm)
            : base(DesiredSettings,ParentForm)
        {
            encoderType=CLIEncoderType.X264;
            ShowError = ShowLogOnToolStrip;
            ShowInfo = ShowLogOnLogFile;
        }

        /// <summary>
        /// Math.Round with no mode argument rounds halves to even, so 42.5 gives 42 and 43.5 gives
        /// 44.
        /// </summary>
        private int GetX264Percentage(string s)
        {
            double percent = OutputParser.X264getPercentage(s);
            int result = (int)System.Math.Round(percent, 0);
            return result;
        }

        public override void Start()
        {
            isRunning = true;

            AsyncExec(FileName, FileParams);

            processCaller.StdErrReceived += new DataReceivedHandler(processCaller_StdErrReceived2);
            // Detaches processCaller_Completed if it is attached, so completion is reported only
            // through X264processCaller_Completed.
            processCaller.Completed -= processCaller_Completed;
            processCaller.Completed += new EventHandler(X264processCaller_Completed);
        }

        protected void processCaller_StdErrReceived2(object sender, DataReceivedEventArgs e)
        {
            string line = e.Text;

            if (string.IsNullOrEmpty(line)) return;

            // This check is independent of the progress check below, so a single line can be both
            // logged and parsed.
            if (line.Contains("[info]")) Notifier.Log(line);

            if (!string.IsNullOrEmpty(line) && line.StartsWith("encoded frames:"))
            {
                // stdErr keeps only the latest "encoded frames:" line, not the full error stream.
                stdErr = line;
                Notifier.setProgress(GetX264Percentage(line));
                Notifier.Display(e.Text);
            }
        }

        /// <summary>
        /// The empty override discards standard output.
        /// </summary>
        protected override void processCaller_OutputReceived(object sender, DataReceivedEventArgs e)
        {
           
        }
        
        /// <summary>
        /// Raises Done whatever the exit status of the process.
        /// </summary>
        protected virtual void X264processCaller_Completed(object sender, EventArgs e)
        {
            NotifierEventArgs ne = new NotifierEventArgs(NotifierEventArgs.EventType.Done);
            Notifier.raiseEvent(ne);
        }
    }
}
