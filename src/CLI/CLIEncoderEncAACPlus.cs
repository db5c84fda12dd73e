/*
 * Runs an audio encoding through a generated batch file and reports its progress and outcome
 * through Notifier. Start sets isRunning and calls AsyncExec. AsyncExec writes the command into
 * the batch file via MakeBePipeBat, starts it with only stderr redirected, and wires the output
 * and exit handlers, which are marshalled through ParentFormForSynchro. Each stderr line is parsed
 * for a percentage; on exit, a zero code leads to NotifyCompletion and any other code to an error
 * notice. Stop kills the bepipe processes and the batch, suppresses the exit handler, clears
 * isRunning and raises EncodingFailedOrCanceled.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using System.Threading;


using System.Windows.Forms;



namespace xAnime.CLI
{
    class CLIEncoderEncAACPlus : CLIEncoder
    {
        /// <summary>
        /// The running batch process. Each AsyncExec disposes the previous one and replaces it;
        /// WaitForExit and Kill read it.
        /// </summary>
        private Process calcProc;

        public override event EncodingFailedOrCanceledDelegate EncodingFailedOrCanceled;
        public event EncodingCompletedDelegate EncodingCompleted;




        public CLIEncoderEncAACPlus(Settings DesiredSettings, ISynchronizeInvoke ParentForm)
            : base(DesiredSettings, ParentForm)
        {
            this.encoderType = CLIEncoderType.EncAACPlus;

            // Routes both ShowError and ShowInfo to the log file only.
            this.ShowError = this.ShowLogOnLogFile;
            this.ShowInfo = this.ShowLogOnLogFile;

            Application.DoEvents();
        }






        private void AsyncExec(String CmdLine, String CmdParams)
        {
            // When CheckExeExistence returns false, nothing is started and no event is raised.
            if (!CheckExeExistence(CmdLine)) { return; }


            // A process from an earlier run is released before a new one takes its place.
            if (calcProc != null) { calcProc.Dispose(); }
            calcProc = new Process();
            // Process events are raised through this synchronizing object, so the handlers below
            // run via the parent form rather than on a thread-pool thread.
            calcProc.SynchronizingObject = this.ParentFormForSynchro;

            // The executable path is quoted so that paths with spaces stay one argument. The batch
            // file, not the executable, is what gets started.
            string BePipeFilename = MakeBePipeBat("\"" + CmdLine + "\"" + " " + CmdParams);

            ProcessStartInfo psI = new ProcessStartInfo();
            psI.FileName = BePipeFilename;

            psI.RedirectStandardError = true;
            psI.CreateNoWindow = true;

            // Redirecting stderr requires UseShellExecute to be false.
            psI.UseShellExecute = false;

            calcProc.StartInfo = psI;

            this.calcProc.OutputDataReceived += new DataReceivedEventHandler(calcProc_OutputDataReceived);
            this.calcProc.ErrorDataReceived += new DataReceivedEventHandler(calcProc_ErrorDataReceived);

            // Without this the Exited event would never be raised and completion would go
            // unreported.
            this.calcProc.EnableRaisingEvents = true;
            this.calcProc.Exited += new EventHandler(this.calcProc_Exited);

            calcProc.Start();
            // Asynchronous reading may begin only after Start; from then on, each stderr line
            // reaches calcProc_ErrorDataReceived.
            calcProc.BeginErrorReadLine();

        }





        private void calcProc_Exited(object sender, EventArgs e)
        {
            // A non-zero exit code is a failure. The handler is set right before raising, not
            // added, so the event is never null at this call and is raised once.
            if (calcProc.ExitCode != 0)
            {
                Notifier.NotifyError(xAnimeStrings.ErrorAudio);
                return;
            }
            EncodingCompleted = CLIEncoderEncAacPlus_EncodingCompleted;
            EncodingCompleted();
        }


        // エラーストリームへ出力があるたびに呼ばれる
        private void calcProc_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {

            // nullが渡されると終了した目印
            if (String.IsNullOrEmpty(e.Data)) { return; }


            Notifier.StdErr(e.Data);


            // Progress lines carry a percent sign. A line such as "97.16%" parses to 97.16 and is
            // shown as "Eaac Plus : ... : 97.16 %".
            if (e.Data.Contains("%"))
            {
                double progress = OutputParser.BePipeGetProgress(e.Data);

                // BePipeGetProgress returns 0 for a line it cannot parse, so a reading of exactly
                // 0 is skipped as well.
                if (progress != 0)
                {
                    Notifier.setProgress(progress);

                    String m;
                    m = "Eaac Plus : " + xAnimeStrings.EncodingAudio2pass + " : " + progress.ToString("00.00") + " %";
                    Notifier.Display(m);
                    ShowLogOnToolStrip(m);
                }
            }
            else
            {
                Notifier.Display(e.Data);
            }

            // ログへ
            ShowLogOnToolStrip(e.Data);

        }


        // 標準ストリームへ出力があるたびに呼ばれる
        private void calcProc_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {

            Notifier.StdOut(e.Data);


        }




        public void WaitForExit()
        {

            // Polls HasExited once a second. Monitor.Wait releases the lock while waiting and
            // returns after the timeout even if nothing pulses this object. calcProc must already
            // exist.
            lock (this)
            {
                while (!calcProc.HasExited)
                {
                    Monitor.Wait(this, 1000);
                }
            }
        }


        public override void Stop()
        {
            Kill();
        }


        /// <summary>
        /// Also runs when nothing was started: the process steps are skipped, but isRunning is
        /// still cleared and EncodingFailedOrCanceled is still raised.
        /// </summary>
        private void Kill()
        {
            if (calcProc != null)
            {
                try
                {
                    ShowLogs(xAnimeStrings.ProcessStopping + " : " + calcProc.StartInfo.FileName);

                    // 終了イベントが発生しないように設定
                    calcProc.EnableRaisingEvents = false;

                    this.OutputReceived += null;

                    this.EncodingCompleted = null;


                    // BePipe 停止を試みる
                    Process[] ps = Process.GetProcesses();
                    // Every running process whose lowercased name is bepipe is ended, not only one
                    // started by this batch. Each gets up to 5000 ms to exit.
                    foreach (Process p in ps)
                    {
                        if (p.ProcessName.ToLower() == "bepipe")
                        {
                            // A bepipe that cannot be ended does not keep the batch running.
                            try
                            {
                                p.Kill();

                                p.WaitForExit(5000);
                            }
                            catch (Exception ex)
                            {
                                ShowLogOnLogFile(ex.Message);
                            }
                        }
                    }

                    // The batch process itself is killed after the bepipe processes; a failure
                    // here is logged by the outer catch.
                    calcProc.Kill();

                }
                catch (Exception e)
                {
                    ShowLogOnLogFile(e.Message);
                }
            }

            isRunning = false;
            // Raised on every Stop, whether or not a process was running.
            if (EncodingFailedOrCanceled != null) { EncodingFailedOrCanceled(); }

        }


        public override void Start()
        {
            this.isRunning = true;
            AsyncExec(this.FileName, this.FileParams);
        }




        /// <summary>
        /// Overwrites the batch file at oSettings.bePipe_tmp_bat in the OEM code page, the one the
        /// command interpreter reads, and returns that path. The "@" prefixes keep the commands
        /// from being echoed.
        /// </summary>
        private string MakeBePipeBat(string BePipeCmdLine)
        {
            ArrayList lines = new ArrayList();
            lines.Add("@echo off");
            lines.Add("@REM Batch file for BePipe");
            lines.Add("@" + BePipeCmdLine);


            String[] s = (String[])lines.ToArray(typeof(String));

            System.IO.File.WriteAllLines(oSettings.bePipe_tmp_bat, s, Encoding.GetEncoding(System.Globalization.CultureInfo.InstalledUICulture.TextInfo.OEMCodePage));

            return oSettings.bePipe_tmp_bat;

        }

        /// <summary>
        /// calcProc_Exited assigns this as the EncodingCompleted handler just before raising it.
        /// </summary>
        void CLIEncoderEncAacPlus_EncodingCompleted()
        {
            Notifier.NotifyCompletion();
        }

    }



}
