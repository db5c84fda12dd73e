/*
 * Runs one audio encode by writing the command line into a temporary batch file and starting that
 * batch as a hidden child process whose standard error is read line by line. Lines with a percent
 * sign are parsed into progress for the notifier and tool strip, and other lines are shown as
 * text. On exit, a zero code raises completion and any other code reports an audio error. Stop
 * ends the helper processes and the batch, clears the completion handler and raises the
 * failed-or-canceled event. WaitForExit needs a process already started by Start.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace xAnime.CLI
{
    class CLIEncoderNero : CLIEncoder
    {
        /// <summary>
        /// Process of the latest run; each start disposes and replaces it, and the exit handler,
        /// WaitForExit and Kill read it.
        /// </summary>
        private Process calcProc;

        /// <summary>
        /// Raised only from Kill, after the processes have been stopped.
        /// </summary>
        public override event EncodingFailedOrCanceledDelegate EncodingFailedOrCanceled;

        /// <summary>
        /// Assigned rather than subscribed in the exit handler, and set to null by Kill.
        /// </summary>
        public event EncodingCompletedDelegate EncodingCompleted;

        public CLIEncoderNero(Settings DesiredSettings, ISynchronizeInvoke ParentForm)
            : base(DesiredSettings, ParentForm)
        {
            base.encoderType = CLIEncoderType.Nero;
            // Error and info messages from the base both go to the log file.
            base.ShowError = ShowLogOnLogFile;
            base.ShowInfo = ShowLogOnLogFile;

            Application.DoEvents();
        }

        /// <summary>
        /// When the executable is missing, no process starts and the failure is notified.
        /// </summary>
        private void AsyncExec(string CmdLine, string CmdParams)
        {
            if (!CheckExeExistence(CmdLine))
                return;

            if (calcProc != null)
                calcProc.Dispose();
            calcProc = new Process();
            // Exited and the data-received events are marshalled onto the parent form's thread, so
            // the handlers can touch the UI.
            calcProc.SynchronizingObject = ParentFormForSynchro;

            // Only the executable is quoted, so spaces in its path survive: C:\My Tools\enc.exe
            // with "-q 0.5" becomes "C:\My Tools\enc.exe" -q 0.5.
            string sBatch = MakeBePipeBat('\"' + CmdLine + '\"' + " " + CmdParams);

            ProcessStartInfo startInfo = new ProcessStartInfo();

            startInfo.FileName = sBatch;
            startInfo.RedirectStandardError = true;
            startInfo.CreateNoWindow = true;
            // Shell execute must be off for the error stream to be redirected.
            startInfo.UseShellExecute = false;
            calcProc.StartInfo = startInfo;
            calcProc.OutputDataReceived += new DataReceivedEventHandler(calcProc_OutputDataReceived);
            calcProc.ErrorDataReceived += new DataReceivedEventHandler(calcProc_ErrorDataReceived);
            // Without this, Exited is never raised and neither completion nor the error is
            // reported.
            calcProc.EnableRaisingEvents = true;
            calcProc.Exited += new EventHandler(calcProc_Exited);
            calcProc.Start();
            // Reading starts after Start; each line then raises ErrorDataReceived.
            calcProc.BeginErrorReadLine();
        }

        void calcProc_Exited(object sender, EventArgs e)
        {
            // A non-zero exit code is a failure. The handler is set, not added, so a second run
            // of this instance raises completion once.
            if (calcProc.ExitCode != 0)
            {
                Notifier.NotifyError(xAnimeStrings.ErrorAudio);
                return;
            }
            EncodingCompleted = new EncodingCompletedDelegate(CLIEncoderNero_EncodingCompleted);
            EncodingCompleted();
        }

        void CLIEncoderNero_EncodingCompleted()
        {
            Notifier.NotifyCompletion();
        }

        void calcProc_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            // A null line marks the end of the stream; empty lines are skipped as well.
            if (string.IsNullOrEmpty(e.Data))
                return;

            Notifier.StdErr(e.Data);
            if (e.Data.Contains("%"))
            {
                double Progress = OutputParser.BePipeGetProgress(e.Data);

                // A parsed value of 0 is not shown, so progress begins at the first non-zero
                // value.
                if (Progress != 0)
                {
                    Notifier.setProgress(Progress);
                    string Output;
                    // Progress is formatted to two whole and two decimal digits, e.g. 7.5 gives
                    // "07.50 %".
                    Output = "Nero : " + xAnimeStrings.EncodingAudio2pass + " : " + Progress.ToString("00.00") + " %";
                    Notifier.Display(Output);
                    ShowLogOnToolStrip(Output);
                }
            }
            else
            {
                Notifier.Display(e.Data);
            }
            // Each non-empty line, progress or not, also reaches the tool strip as raw text after
            // any formatted progress.
            ShowLogOnToolStrip(e.Data);
        }

        void calcProc_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            Notifier.StdOut(e.Data);
        }

        public void WaitForExit()
        {
            lock (this)
            {
                while (!calcProc.HasExited)
                {
                    // Monitor.Wait releases the lock while waiting and wakes every second to
                    // recheck HasExited.
                    System.Threading.Monitor.Wait(this, 1000);
                }
            }
        }

        public override void Stop()
        {
            Kill();
        }

        private void Kill()
        {
            if (calcProc != null)
            {
                try
                {
                    ShowLogs(xAnimeStrings.ProcessStopping + " : " + calcProc.StartInfo.FileName);
                    // With events off, the exit handler does not report an error or completion for
                    // the killed process.
                    calcProc.EnableRaisingEvents = false;
                    OutputReceived += null;
                    EncodingCompleted = null;
                    Process[] procs = Process.GetProcesses();
                    // Names are matched case-insensitively against all processes on the machine;
                    // killing the batch does not by itself end its children.
                    foreach (Process p in procs)
                    {
                        if (p.ProcessName.ToLower() == "bepipe")
                        {
                            // A bepipe that cannot be ended does not keep the batch running.
                            try
                            {
                                p.Kill();
                                // Waits up to five seconds for each match before moving on.
                                p.WaitForExit(5000);
                            }
                            catch (Exception ex)
                            {
                                ShowLogOnLogFile(ex.Message);
                            }
                        }
                    }

                    calcProc.Kill();
                }
                catch (Exception ex)
                {
                    // Any failure is logged, and the cancel still goes ahead.
                    ShowLogOnLogFile(ex.Message);
                }
            }
            // Cleared and the cancel event raised even when no process was ever started.
            isRunning = false;
            if (EncodingFailedOrCanceled != null)
                EncodingFailedOrCanceled();
        }

        public override void Start()
        {
            isRunning = true;
            AsyncExec(FileName, FileParams);
        }

        /// <summary>
        /// Builds a three-line batch: echo off, a remark, then the command prefixed with @ so it is
        /// not echoed. The file at the settings path is overwritten on every run.
        /// </summary>
        private string MakeBePipeBat(string BePipeCmdLine)
        {
            ArrayList alBatCmds = new ArrayList();
            alBatCmds.Add("@echo off");
            alBatCmds.Add("@REM Batch file for BePipe");
            alBatCmds.Add("@" + BePipeCmdLine);

            string[] saBatContents = (string[])alBatCmds.ToArray(typeof(string));

            string sBatFile = oSettings.bePipe_tmp_bat;
            // Written in the OEM code page, the one the command interpreter reads batch files in,
            // so non-ASCII paths survive.
            System.IO.File.WriteAllLines(sBatFile, saBatContents, Encoding.GetEncoding(System.Globalization.CultureInfo.InstalledUICulture.TextInfo.OEMCodePage));
            return sBatFile;
        }
    }
}
