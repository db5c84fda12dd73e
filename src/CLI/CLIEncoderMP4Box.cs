/*
 * Runs the MP4Box muxer as a child process through the CLIEncoder base and turns its console lines
 * into progress and status messages for the notifier. It ends with a completion or a muxing error,
 * based on the exit code.
 */
using System;
using System.ComponentModel;

namespace xAnime.CLI
{
    class CLIEncoderMP4Box : CLIEncoder
    {
        public CLIEncoderMP4Box(Settings DesiredSettings, ISynchronizeInvoke ParentForm) : base(DesiredSettings, ParentForm)
        {
            this.encoderType = CLIEncoderType.MP4Box;
        }

        public override void Start()
        {
            isRunning = true;
            AsyncExec(FileName, FileParams);
            // The base completion handler is swapped for the muxer one, which judges success only
            // by exit code. These hookups follow AsyncExec and act on the processCaller in use
            // after that call.
            processCaller.Completed -= new EventHandler(this.processCaller_Completed);
            processCaller.Completed += new EventHandler(this.MuxerProcessCaller_Completed);
            processCaller.StdOutReceived += new DataReceivedHandler(this.MP4BoxOutputParser);
        }

        private void MP4BoxOutputParser(object sender, DataReceivedEventArgs e)
        {
            string s = e.Text;
            // A line holding all of "/", "|", "(" and ")" is read as MP4Box progress. Because the
            // ifs are separate, one line can both set progress and be displayed.
            if (s.Contains("/") & s.Contains("|") &
                s.Contains("(") & s.Contains(")"))
            {
                double progress = OutputParser.MP4BoxGetPercentage(s);                
                Notifier.setProgress(progress);
            }
            if (s.Contains("Saving"))
            {
                Notifier.Display(s);
            }
            if (s.Contains("IsoMedia import"))
            {
                Notifier.Display(s);
            }
            if (s.Contains("progress:"))
            {
                Notifier.setProgress(OutputParser.MkvMergeGetPercentage(s));
            }
        }
        protected virtual void MuxerProcessCaller_Completed(object sender, EventArgs e)
        {
            if (processCaller.ExitCode == 0)
            {
                Notifier.NotifyCompletion();
            }
            else
            {
                Notifier.NotifyError(xAnimeStrings.ErrorMuxing);
            }
        }
    }
}
