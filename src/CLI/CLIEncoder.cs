/*
 * Runs one external command-line program asynchronously and turns its output and exit into events
 * for a form. Start hands FileName and FileParams to AsyncExec, which checks that the executable
 * exists, builds a fresh ProcessCaller for the parent form, wires its stdout, stderr, completion,
 * cancellation and failure handlers, and starts it. Output lines go to a log event (InfoReceived)
 * or a status event (OutputReceived), and also to a CLINotifier whose notifications come back
 * through raiseEvent as EncoderNotification. isRunning and isStopping track the run, and Stop
 * kills the process and reports the run as failed or canceled.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace xAnime.CLI
{
        class CLIEncoder : ICLIEncoder
        {
                #region Variables and Properties
                protected Settings oSettings;

                /// <summary>
                /// Set by Start and AsyncExec; cleared on completion, failure, Stop, a missing
                /// executable, or EncodingCompletedForInnerClasses. It is exposed through
                /// IsRunning.
                /// </summary>
                protected bool isRunning = false;
                /// <summary>
                /// Set by Stop and by a failure, and cleared at the start of each run in AsyncExec.
                /// </summary>
                protected bool isStopping = false;

                /// <summary>
                /// AsyncExec replaces this with a new instance on every run. The one made in the
                /// constructor is what Stop kills if it is called before any run.
                /// </summary>
                protected ProcessCaller processCaller;

                private string fileName;
                private string fileParams;

                protected CLIEncoderType encoderType;

                /// <summary>
                /// Handed to every ProcessCaller this class creates.
                /// </summary>
                protected System.ComponentModel.ISynchronizeInvoke ParentFormForSynchro;
                protected CLINotifier Notifier;

                public event xAnime.CLI.EncoderOutputReceived OutputReceived;
                public event xAnime.CLI.EncodingCompletedDelegate EncodingCompleted;
                public virtual event xAnime.CLI.EncodingFailedOrCanceledDelegate EncodingFailedOrCanceled;

                public event xAnime.CLI.EncoderProgressReceived EncoderProgressChanged;
                public event xAnime.CLI.NotifierDelegate EncoderNotification;

                /// <summary>
                /// Holds only the most recent stdout text. Each line overwrites it, including empty
                /// ones.
                /// </summary>
                protected string stdOut = "";
                protected string stdErr = "";
                
                public event xAnime.CLI.EncodingInfoReceived InfoReceived;

                //Calling the delegate
                protected OutputDelegate ShowInfo;
                /// <summary>
                /// The constructor binds ShowError to the timestamped log-file event and ShowInfo
                /// to the status-strip event. As a result, stderr lines reach only the log, and
                /// stdout lines reach only the status strip. Derived classes can rebind either
                /// delegate.
                /// </summary>
                protected OutputDelegate ShowError;

                public delegate void OutputDelegate(string s);
                #endregion
                #region Common routine

                /// <summary>
                /// Prefixes the local time and appends a newline. For example, "done" becomes
                /// "&lt;current time&gt; done" followed by Environment.NewLine. InfoReceived is
                /// raised directly.
                /// </summary>
                protected void ShowLogOnLogFile(string s)
                {
                        InfoReceived(DateTime.Now.ToLocalTime() + " " + s + System.Environment.NewLine);
                }

                /// <summary>
                /// Sends the same message both to the log file and to the status strip.
                /// </summary>
                protected void ShowLogs(string s)
                {
                        ShowLogOnLogFile(s);
                        ShowLogOnToolStrip(s);
                }

                protected void ShowLogOnToolStrip(string s)
                {
                        this.OutputReceived(s + System.Environment.NewLine);
                }
                #endregion
                #region Constructors ...

                /// <summary>
                /// The notifier is given raiseEvent, so everything it reports surfaces as
                /// EncoderNotification on this object.
                /// </summary>
                public CLIEncoder(Settings DesiredSettings, System.ComponentModel.ISynchronizeInvoke ParentForm)
                {
                        Notifier = new CLINotifier(raiseEvent);
                        oSettings = DesiredSettings;
                        ParentFormForSynchro = ParentForm;
                        
                        processCaller = new ProcessCaller(ParentForm);

                        //Initialize Output Info
                        ShowError = ShowLogOnLogFile;
                        ShowInfo = ShowLogOnToolStrip;
                }
                #endregion
                #region Constructors statics methods
                protected void BuildCLI()
                {
                }

                /// <summary>
                /// The log gets the full path, while the notification carries only the file name.
                /// isRunning is cleared here because Start has already set it before this check
                /// runs.
                /// </summary>
                protected bool CheckExeExistence(string cmdApp)
                {
                        if (!File.Exists(cmdApp))
                        {
                                ShowLogs(xAnimeStrings.FileMissing + cmdApp);
                                // Nothing will run, so the run ends here as a failure.
                                isRunning = false;
                                Notifier.NotifyError(xAnimeStrings.FileMissing + Path.GetFileName(cmdApp));
                                return false;
                        }
                        return true;
                }
                #endregion
                #region Properties for the interface

                public bool IsRunning { get { return (isRunning); } }

                public string FileName
                {
                        get { return (fileName); }
                        set { fileName = value; }
                }

                public string FileParams
                {
                        get { return (fileParams); }
                        set { fileParams = value; }
                }
                #endregion
                #region Real-Work routine : Process creation, exit state and error handling

                /// <summary>
                /// isRunning is set before the executable is checked. If the file is missing,
                /// CheckExeExistence clears it again.
                /// </summary>
                public virtual void Start()
                {
                        isRunning = true;
                        AsyncExec(FileName, FileParams);
                }

                /// <summary>
                /// Flags are set before the kill, and EncodingFailedOrCanceled is raised whether or
                /// not a process was ever started.
                /// </summary>
                public virtual void Stop()
                {
                        isStopping = true;
                	isRunning = false;

                	if (processCaller != null)
                        {
                                processCaller.Kill();
                        }

                        if (EncodingFailedOrCanceled != null)
                        {
                                EncodingFailedOrCanceled();
                        }
                }

                protected void AsyncExec(string cmdApp, string cmdLine)
                {
                        // Resetting here keeps an earlier Stop or failure from carrying over into
                        // the new run.
                        isStopping = false;
                        // A fresh caller per run means the handlers below attach only to this
                        // run's process. Handlers wired in earlier runs stay on the old instances.
                        processCaller = new ProcessCaller(ParentFormForSynchro);

                        // The missing file has already been logged and notified, so the run simply
                        // ends without starting anything.
                        if(!CheckExeExistence(cmdApp))
                        {
                                return;
                        }

                        processCaller.FileName = cmdApp;

                        processCaller.Arguments = cmdLine;
                        processCaller.StdErrReceived += new DataReceivedHandler(processCaller_StdErrReceived);
                        processCaller.StdOutReceived += new DataReceivedHandler(processCaller_OutputReceived);
                        processCaller.Completed += new EventHandler(processCaller_Completed);
                        processCaller.Cancelled += new EventHandler(processCaller_Cancelled);
                        processCaller.Failed += new System.Threading.ThreadExceptionEventHandler(processCaller_Failed);
                        
                        isRunning = true;
                        processCaller.Start();
                }

                /// <summary>
                /// Cancellation only logs and notifies. It leaves isRunning as it is and does not
                /// raise EncodingFailedOrCanceled.
                /// </summary>
                protected void processCaller_Cancelled(object sender, System.EventArgs e)
                {
                        ShowLogs(xAnimeStrings.EncodingCanceled + " : " + processCaller.FileName);
                        Notifier.NotifyAbortion(xAnimeStrings.EncodingCanceled);
                }

                /// <summary>
                /// The exception text goes only to the log file, while the notifier gets the
                /// generic ErrorEncoding message.
                /// </summary>
                protected void processCaller_Failed(object sender, System.Threading.ThreadExceptionEventArgs e)
                {
                        isStopping = true;
                        isRunning = false;

                        ShowLogOnLogFile(e.Exception.Message);
                        Notifier.NotifyAbortion(xAnimeStrings.ErrorEncoding);
                        if (EncodingFailedOrCanceled != null)
                        {
                                EncodingFailedOrCanceled();
                        }
                }

                /// <summary>
                /// Empty stderr lines are dropped. Non-empty ones go to the log and are also passed
                /// to Notifier.StdOut, the same channel that stdout uses.
                /// </summary>
                protected void processCaller_StdErrReceived(object sender, DataReceivedEventArgs e)
                {
                        if(!String.IsNullOrEmpty(e.Text))
                        {
                                ShowError(e.Text);
                                Notifier.StdOut(e.Text);
                        }
                }

                /// <summary>
                /// The status text uses the FileName property. For example, FileName "enc.exe" with
                /// exit code 2 gives "enc.exe &lt;ProcessCompleted text&gt; exit code : 2", and
                /// that takes the failure branch.
                /// </summary>
                protected virtual void processCaller_Completed(object sender, System.EventArgs e)
                {
                        isRunning = false;

                        string strExitStatus = FileName + " " + xAnimeStrings.ProcessCompleted + " exit code : " + processCaller.ExitCode;
                        if (processCaller.ExitCode == 0)
                        {
                                Notifier.Log(strExitStatus);
                                
                                Notifier.NotifyCompletion();
                        }
                        else
                        {
                                // A non-zero exit is reported through EncodingFailedOrCanceled
                                // first, then as a notifier error carrying the exit status.
                                EncodingFailedOrCanceled();
                		
                                Notifier.NotifyError(strExitStatus);
                        }

                        // Lets the form process pending messages after the completion or error
                        // notifications.
                        System.Windows.Forms.Application.DoEvents();
                }

                /// <summary>
                /// This method is overridable. The base version shows non-empty lines on the status
                /// strip and records every line.
                /// </summary>
                protected virtual void processCaller_OutputReceived(object sender, DataReceivedEventArgs e)
                {
                        if(!String.IsNullOrEmpty(e.Text))
                        {
                                ShowInfo(e.Text);
                        }
                        // Updated even for empty or null text, so stdOut always matches the last
                        // event.
                        stdOut = e.Text;
                        Notifier.StdOut(e.Text);
                }
                #endregion
                #region Hook into events

                /// <summary>
                /// C# only allows an event to be raised inside its declaring class, so these
                /// helpers let derived encoders raise EncodingCompleted, EncoderProgressChanged and
                /// EncodingFailedOrCanceled.
                /// </summary>
                protected void EncodingCompletedForInnerClasses()
                {
                        isRunning = false;
                        this.EncodingCompleted();
                }

                protected void EncoderProgressChangedForInnerClasses(int progress)
                {
                        this.EncoderProgressChanged(progress);
                }

                protected void EncodingFailedOrCanceledForInnerClasses()
                {
                        this.EncodingFailedOrCanceled();
                }
                #endregion
                #region Notify Event Generation
                /// <summary>
                /// This method is public because it is passed to CLINotifier as its callback. A
                /// notification is dropped when nothing subscribes to EncoderNotification.
                /// </summary>
                public void raiseEvent(NotifierEventArgs e)
                {
                      if (this.EncoderNotification != null)
                      {
                              this.EncoderNotification(e);
                      }
                }
                #endregion
        }
}
