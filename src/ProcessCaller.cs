/*
 * Runs one external program with both output streams redirected and reports its output line by
 * line, then its end. Start launches a background worker; the worker starts the process, reads
 * stdout itself and stderr on a second thread, and waits for both readers and for the exit. It
 * then stores ExitCode and raises Completed, or Cancelled if Kill was called at any point. Every
 * event goes through Raise, which uses a blocking Invoke on the synchronizer, so the lines of one
 * stream reach handlers in order. FileName and Arguments must be set before Start because the
 * worker reads them once, at launch.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace xAnime
{
    /// <summary>
    /// Runs one external program on a worker thread. Each output line, the completion, the
    /// cancellation and a failure to start are raised through the ISynchronizeInvoke given at
    /// construction, so handlers run on the form's thread.
    /// </summary>
    public class ProcessCaller
    {
        /// <summary>
        /// May be null; Raise then calls handlers directly on the reading thread.
        /// </summary>
        private ISynchronizeInvoke synchro;
        private Thread worker;
        private Process process;
        /// <summary>
        /// Written by Kill on the caller's thread and read by the worker twice: right after launch
        /// and after exit.
        /// </summary>
        private bool cancelled;

        public string FileName;
        public string Arguments;
        /// <summary>
        /// Set only after the process has exited and before Completed or Cancelled is raised; a
        /// failed start leaves it untouched.
        /// </summary>
        public int ExitCode;

        public event DataReceivedHandler StdOutReceived;
        public event DataReceivedHandler StdErrReceived;
        public event EventHandler Completed;
        public event EventHandler Cancelled;
        public event ThreadExceptionEventHandler Failed;

        public ProcessCaller(ISynchronizeInvoke isi)
        {
            synchro = isi;
        }

        public void Start()
        {
            // A finished worker may be replaced, so one instance can run several programs in turn;
            // cancelled is reset for each run.
            if (worker != null && worker.IsAlive)
            {
                throw new AlreadyRunningException();
            }
            cancelled = false;
            worker = new Thread(new ThreadStart(Run));
            // A background thread, so a run still open does not keep the application alive at
            // exit.
            worker.IsBackground = true;
            worker.Start();
        }

        public void Kill()
        {
            // Set before the process check: if Kill comes while Process.Start is still running,
            // process is null here, and Run kills the program as soon as the start returns.
            cancelled = true;
            try
            {
                if (process != null && !process.HasExited)
                {
                    process.Kill();
                }
            }
            catch (InvalidOperationException)
            {
                // The process has already exited.
            }
        }

        private void Run()
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(FileName, Arguments);
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                try
                {
                    // A failed start raises Failed only; neither Completed nor Cancelled follows.
                    process = Process.Start(psi);
                }
                catch (Exception e)
                {
                    Raise(delegate { if (Failed != null) Failed(this, new ThreadExceptionEventArgs(e)); });
                    return;
                }
                if (cancelled)
                {
                    Kill();
                }
                // Each pipe gets its own reader, so a child that fills one buffer while the other
                // is being read cannot stall.
                Thread errReader = new Thread(delegate() { ReadLines(process.StandardError, true); });
                errReader.IsBackground = true;
                errReader.Start();
                ReadLines(process.StandardOutput, false);
                // Joining first means every stderr line has been raised before the end event.
                errReader.Join();
                process.WaitForExit();
                ExitCode = process.ExitCode;
                // Any Kill during the run yields Cancelled, even if the program had already
                // finished on its own.
                if (cancelled)
                {
                    Raise(delegate { if (Cancelled != null) Cancelled(this, EventArgs.Empty); });
                }
                else
                {
                    Raise(delegate { if (Completed != null) Completed(this, EventArgs.Empty); });
                }
            }
            catch (InvalidOperationException)
            {
                // The form that handles the events is gone.
            }
        }

        private void ReadLines(StreamReader reader, bool isStdErr)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Declared inside the loop, so each delegate captures its own line.
                    DataReceivedEventArgs e = new DataReceivedEventArgs(line);
                    if (isStdErr)
                    {
                        Raise(delegate { if (StdErrReceived != null) StdErrReceived(this, e); });
                    }
                    else
                    {
                        Raise(delegate { if (StdOutReceived != null) StdOutReceived(this, e); });
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // The form that handles the events is gone; the output is dropped.
                reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The handlers are read on the form's thread, so those attached right after Start are
        /// called too.
        /// </summary>
        private void Raise(ThreadStart call)
        {
            // Invoke waits until the handler has finished, so the reader moves at the pace of the
            // form's thread.
            if (synchro != null && synchro.InvokeRequired)
            {
                synchro.Invoke(call, null);
            }
            else
            {
                call();
            }
        }
    }
}
