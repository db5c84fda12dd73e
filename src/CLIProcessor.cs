/*
 * Runs a whole encode as a chain of external programs, one at a time. Start has Analyze fill the
 * shared oSettings and write AviSynth scripts, then rebuilds the x264, AAC and muxer command lines
 * from the analyzed settings. DoNextEncodingStep then launches the process for the current
 * EncodingStepNumber: 1 audio decode, 2 audio encode, 3 and 4 the x264 passes, 5 MP4Box muxing, 6
 * cleanup. Each encoder reports back through cli_EncoderCallback, and a Done notice makes
 * VerifyEncoding check that step's file before moving on. Messages leave through the CLINotifier,
 * which calls raiseEvent.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

using System.ComponentModel;

using xAnime.CLI;

namespace xAnime
{
    internal class CLIProcessor
    {
        // Encoder settings
        protected Settings oSettings;
        
        // Status
        protected bool isRunning = false;
        protected bool isStopping = false;

        // Encoder launch
        protected CLI.ICLIEncoder cli = null;
        
        /// <summary>
        /// Holds 0 before analysis and 1 to 6 for the current step. Start sets it, and
        /// DoNextEncodingStep and VerifyEncoding advance it.
        /// </summary>
        protected int EncodingStepNumber = 0;

        /// <summary>
        /// Created in the constructor with raiseEvent as its callback. Analysis and every step use
        /// it, so it must exist before Start.
        /// </summary>
        private CLI.CLINotifier Notifier;

        public event EncoderOutputReceived OutputReceived;
        public event EncodingCompletedDelegate EncodingCompleted;
        public event EncodingFailedOrCanceledDelegate EncodingFailedOrCanceled;
        public event EncoderProgressReceived EncoderProgressChanged;
        internal event CLI.NotifierDelegate ProcessorNotification;
        public event EncodingInfoReceived InfoReceived;

        protected System.ComponentModel.ISynchronizeInvoke ParentFormForSynchro;

        public delegate void OutputDelegate(string s);
        public delegate void EncoderOutputReceived(string s);
        public delegate void EncodingCompletedDelegate();
        public delegate void EncodingFailedOrCanceledDelegate();
        public delegate void EncodingInfoReceived(string s);
        
        /// <summary>
        /// BuildCLI fills these with the executable and argument line for each step. Both video
        /// passes run the same executable with different arguments.
        /// </summary>
        private string sVideoCMD1;
        private string sVideoCMD2;
        private string sVideoParam1;
        private string sVideoParam2;
        private string sAudioCMD1;
        private string sAudioCMD2;
        private string sAudioParam1;
        private string sAudioParam2;
        private string sMuxCmd1;        
        private string sMuxParam1;
        
        /// <summary>
        /// Step 1 (avs2wav) is always skipped, so the chain starts at audio encoding when audio is
        /// enabled.
        /// </summary>
        bool skipAVS2Wav = true;
        

        #region Build CLI

        
        public bool IsRunning()
        {
            return this.isRunning;
        }

        /// <summary>
        /// Analysis runs before BuildCLI because the builders read settings that Analyze rewrites:
        /// track sources become script paths, outputs are set and fResize may change. The command
        /// lines built in the constructor are replaced here. If analysis fails, nothing is launched
        /// and EncodingStepNumber stays 0.
        /// </summary>
        public void Start()
        {
            EncodingStepNumber = 0;
            if (!Analysis())
            {
                return;
            }
            BuildCLI(ref oSettings);
            EncodingStepNumber = 1;
            
            this.isRunning = true;
            // Step 1 is only the entry point, and DoNextEncodingStep redirects it to step 2 or
            // step 3 depending on which tracks are enabled.
            DoNextEncodingStep(ref oSettings);
            
        }

        public void Stop()
        {
            Kill();
        }

        /// <summary>
        /// The output and completion handlers are detached. The canceled event is raised even when
        /// no process exists.
        /// </summary>
        private void Kill()
        {
            // With no encoder object, only the flag and the canceled event are touched. An
            // exception from cli.Stop is logged, and isRunning is still cleared afterward.
            if (this.cli != null)
            {
                try
                {
                    isStopping = true;
                    this.OutputReceived = null;
                    this.EncodingCompleted = null;
                    this.cli.Stop();
                }
                catch (Exception e)
                {
                    ShowLogOnLogFile(e.Message);
                }
            }
            this.isRunning = false;
            if (this.EncodingFailedOrCanceled != null)
            {
                this.EncodingFailedOrCanceled();
            }
        }

        /// <summary>
        /// The CLIEncoder made here is replaced in LaunchNextExe for each step. BuildCLI runs now
        /// on the settings as given, before analysis.
        /// </summary>
        public CLIProcessor(Settings DesiredSettings, Form ParentForm)
        {
            oSettings = DesiredSettings;
            ParentFormForSynchro = ParentForm;
            cli = new CLI.CLIEncoder(DesiredSettings, ParentForm);            
            BuildCLI(ref oSettings);
            Notifier = new xAnime.CLI.CLINotifier(
                new xAnime.CLI.raiseEventDelegate(this.raiseEvent));
        }

        /// <summary>
        /// Reads the oSettings field, which Start also passes as the parameter. Each builder is
        /// created fresh, so every call reflects the settings at that moment.
        /// </summary>
        private void BuildCLI(ref Settings DesiredSettings)
        {
            #region Get Command Line
            x264 x264Video = new x264(oSettings);
            AacCommandBuilder aacAudio = new AacCommandBuilder(oSettings);
            output outputMuxer = new output(oSettings);

            sVideoCMD1 = x264Video.GetCmdApp();
            sVideoCMD2 = x264Video.GetCmdApp();
            sVideoParam1 = x264Video.GetCmdLine1();
            sVideoParam2 = x264Video.GetCmdLine2();

            sAudioCMD1 = aacAudio.GetCmdApp1();
            sAudioCMD2 = aacAudio.GetCmdApp2();
            sAudioParam1 = aacAudio.GetCmdLine1();
            sAudioParam2 = aacAudio.GetCmdLine2();

            sMuxCmd1 = outputMuxer.GetCmdApp();
            sMuxParam1 = outputMuxer.GetCmdLine1();


            #endregion
        }

        /// <summary>
        /// A new encoder object is created for each step, and only that object gets the handlers
        /// from SetOutputEvents. FileName and FileParams are set before Start, which launches the
        /// process with them. A CLIType not listed here leaves cli as the previous encoder.
        /// </summary>
        private void LaunchNextExe(string cmdApp, string cmdLine, CLIEncoderType CLIType)
        {
            // Lets the form process pending messages before the next process starts.
            Application.DoEvents();
            switch (CLIType)
            {

                #region Video x264 First Pass
                case CLIEncoderType.X264:
                    cli = new CLIEncoderX264(oSettings, ParentFormForSynchro);
                    break;
                #endregion

                #region Audio avs2wav first pass
                case CLIEncoderType.Avs2Wav:
                    cli = new CLIEncoderAvs2Wav(oSettings, ParentFormForSynchro);
                    break;
                #endregion

                #region Audio Encoders
                case CLIEncoderType.EncAACPlus:
                    cli = new CLIEncoderEncAACPlus(oSettings, ParentFormForSynchro);
                    break;
                case CLIEncoderType.Nero:
                    cli = new CLIEncoderNero(oSettings, ParentFormForSynchro);
                    break;
                #endregion

                #region Muxing using mp4box
                case CLI.CLIEncoderType.MP4Box:
                    cli = new CLIEncoderMP4Box(oSettings, ParentFormForSynchro);
                    break;
                #endregion

            }
            SetOutputEvents();
            cli.FileName = cmdApp;
            cli.FileParams = cmdLine;
            cli.Start();

        }

        /// <summary>
        /// The handlers go to whichever encoder cli names at the time, so this call must follow the
        /// assignment in LaunchNextExe.
        /// </summary>
        private void SetOutputEvents()
        {
            this.cli.OutputReceived += new CLI.EncoderOutputReceived(cli_OutputReceived);
            this.cli.EncodingCompleted += new CLI.EncodingCompletedDelegate(cli_EncodingCompleted);
            this.cli.InfoReceived += new CLI.EncodingInfoReceived(cli_InfoReceived);
            this.cli.EncodingFailedOrCanceled += new CLI.EncodingFailedOrCanceledDelegate(cli_EncodingFailedOrCanceled);
            this.cli.EncoderProgressChanged +=
                new CLI.EncoderProgressReceived(cli_EncoderProgressChanged);
            this.cli.EncoderNotification += new CLI.NotifierDelegate(cli_EncoderCallback);
        }

        #endregion



        #region Callback Events

        private void cli_EncoderProgressChanged(int progress)
        {
            this.ShowProgressOnProgressBar(progress);
        }

        /// <summary>
        /// Logs the cancel with the executable that was running and forwards it to this processor's
        /// subscribers, if any.
        /// </summary>
        private void cli_EncodingFailedOrCanceled()
        {
            isStopping = true;
            isRunning = false;
            ShowLogs(xAnimeStrings.EncodingCanceled + " : " + cli.FileName);
            if (this.EncodingFailedOrCanceled != null)
            {
                this.EncodingFailedOrCanceled();
            }
        }

        private void cli_InfoReceived(string s)
        {
            // Null and empty strings are not logged.
            if (s != null & s != "")
            {
                ShowLogOnLogFile(s);
            }
        }

        private void cli_EncodingCompleted()
        {

        }

        private void cli_OutputReceived(string s)
        {
            if (s != null & s != "")
            {
                ShowLogOnToolStrip(s);
            }
        }
        #endregion        

        #region Analysing Methods, Building Process and Parts

        /// <summary>
        /// Steps run only from Start or the Done callback. A disabled track's steps are skipped.
        /// </summary>
        private void DoNextEncodingStep(ref Settings oSettings)
        {
            Application.DoEvents();
            // With audio enabled, step 1 becomes step 2 right away, so avs2wav never runs. With
            // both tracks enabled the order is 2 (audio encode), 3 and 4 (x264 passes), 5 (mux), 6
            // (cleanup).
            if (EncodingStepNumber == 1 && skipAVS2Wav == true && oSettings.tAudio.encode)
            {
                EncodingStepNumber = 2;
            }
            switch (EncodingStepNumber)
            {
                case 1:
                    // Without audio, the chain goes on with the video steps.
                    if (oSettings.tAudio.encode)
                    {
                        AudioDecode(ref oSettings);
                    }
                    else
                    {
                        EncodingStepNumber = 3;
                        DoNextEncodingStep(ref oSettings);
                    }
                    break;
                case 2:
                    AudioEncode2pass(ref oSettings);                    
                    break;
                // If video is not enabled, the chain goes on with muxing and cleanup.
                case 3:
                    if (oSettings.tVideo.encode)
                    {
                        VideoEncode1pass(ref oSettings);
                    }
                    else
                    {
                        EncodingStepNumber = 5;
                        DoNextEncodingStep(ref oSettings);
                    }
                    break;
                case 4:
                    VideoEncode2pass(ref oSettings);
                    break;
                case 5:
                    OutputMuxing(ref oSettings);
                    break;
                case 6:
                    // Step 6 launches no process, so no Done notice follows it and VerifyEncoding
                    // has no case for it.
                    CompleteFileEncoding(ref oSettings);
                    break;

            }
        }

        private bool Analysis()
        {
            // Only the effect on oSettings matters here; the Analyze instance is discarded.
            new Analyze(ref oSettings);
            if (!oSettings.bAnalyzed)
            {
                // An unsupported source is reported as an error and also logged, and Start then
                // returns without launching anything.
                string s = xAnimeStrings.EncodingFormatNotSupported;
                Notifier.NotifyError(s);
                ShowLogs(s);
                return false;
            }
            
            return true;
        }
        
        private void VideoEncode1pass(ref Settings oSettings)
        {            
            ShowLogs(xAnimeStrings.EncodingVideo1pass);
            this.Notifier.Display(xAnimeStrings.EncodingVideo1pass);
            LaunchNextExe(sVideoCMD1, sVideoParam1, CLI.CLIEncoderType.X264);
        }

        private void VideoEncode2pass(ref Settings oSettings)
        {
            ShowLogs(xAnimeStrings.EncodingVideo2pass);
            this.Notifier.Display(xAnimeStrings.EncodingVideo2pass);
            LaunchNextExe(sVideoCMD2, sVideoParam2, CLIEncoderType.X264); 
        }

        private void AudioDecode(ref Settings oSettings)
        {
            ShowLogs(xAnimeStrings.EncodingAudio1pass);
            this.Notifier.Display(xAnimeStrings.EncodingAudio1pass);
            LaunchNextExe(sAudioCMD1, sAudioParam1, CLI.CLIEncoderType.Avs2Wav);
        }

        private void AudioEncode2pass(ref Settings oSettings)
        {
            ShowLogs(xAnimeStrings.EncodingAudio1pass);
            this.Notifier.Display(xAnimeStrings.EncodingAudio1pass);
            
            // aEncoderType 0 runs EncAACPlus, whose output Analyze names out.aac. Value 1 runs
            // Nero, whose output is out.m4a.
            switch (oSettings.aEncoderType)
            {
                case 0: // Audio AAC+
                    LaunchNextExe(sAudioCMD2, sAudioParam2, CLIEncoderType.EncAACPlus);
                    break;
                case 1: // Audio NEroAAC
                    LaunchNextExe(sAudioCMD2, sAudioParam2, CLIEncoderType.Nero);
                    break;
            }
        }

        private void OutputMuxing(ref Settings oSettings)
        {
            // The message names the final output file, which VerifyEncoding checks after this
            // step.
            ShowLogs(xAnimeStrings.EncodingMuxing + oSettings.output + Environment.NewLine);
            this.Notifier.Display(xAnimeStrings.EncodingMuxing + oSettings.output + Environment.NewLine);
            LaunchNextExe(sMuxCmd1, sMuxParam1, CLIEncoderType.MP4Box);

        }
        
        /// <summary>
        /// File.Delete does not throw for a missing file, so every temporary name is removed
        /// whichever container and audio encoder were used. oSettings.output, the muxed result, is
        /// kept. The x264_2pass.log path matches where VerifyEncoding looks after step 3.
        /// </summary>
        private void CompleteFileEncoding(ref Settings oSettings)
        {
            File.Delete(oSettings.source_avs);
            File.Delete(oSettings.source_video_avs);
            File.Delete(oSettings.source_audio_avs);
            File.Delete(oSettings.tempfolder + "out.mp4");
            File.Delete(oSettings.tempfolder + "out.mkv");
            File.Delete(oSettings.tempfolder + "out.wav");
            File.Delete(oSettings.tempfolder + "out.m4a");
            File.Delete(oSettings.tempfolder + "out.aac");
            File.Delete(oSettings.bePipe_tmp_bat);
            File.Delete(Application.StartupPath + "\\x264_2pass.log");
            // isRunning is cleared before the completion notice goes out.
            isRunning = false;
            ShowLogs(xAnimeStrings.EncodingCompleted);
            Notifier.NotifyCompletion(xAnimeStrings.EncodingCompleted);
        }
        #endregion


        #region Log and Writing Methods
        
        private void ShowProgressOnProgressBar(int progress)
        {
            this.EncoderProgressChanged(progress);
        }
        
        #region Log On File

        /// <summary>
        /// Logs the contents through the notifier
        /// </summary>
        /// <param name="s"></param>
        protected void ShowLogOnLogFile(string s)
        {
            this.Notifier.Log(s);
        }
        #endregion

        #region Log On Label
        /// <summary>
        /// Sends one message to the log, the tool strip and the notifier's Notify channel.
        /// </summary>
        protected void ShowLogs(string s)
        {
            ShowLogOnLogFile(s);
            ShowLogOnToolStrip(s);
            this.Notifier.Notify(s);
        }

        /// <summary>
        /// Used to set the text on the tool strip, not in use.
        /// </summary>
        /// <param name="s"></param>
        protected void ShowLogOnToolStrip(string s)
        {
        }
        #endregion
              
        /// <summary>
        /// Handles the notifications sent by the cli encoder
        /// </summary>
        /// <param name="s"></param>
        private void cli_EncoderCallback(xAnime.CLI.NotifierEventArgs s)
        {
            // Progress, Display, Error and Done are handled here; every other kind is passed on
            // unchanged through Notifier.raiseEvent. Only Error clears isRunning, while Aborted is
            // forwarded without changing it.
            switch (s.Type)
            {
                case xAnime.CLI.NotifierEventArgs.EventType.Progress:
                    this.Notifier.setProgress((int)s.Progress);
                    break;
                // EncodingStepNumber still holds the step that just finished, so VerifyEncoding
                // checks that step's file.
                case xAnime.CLI.NotifierEventArgs.EventType.Done:
                    // Encoding step completed
                    VerifyEncoding(EncodingStepNumber);
                    break;
                case xAnime.CLI.NotifierEventArgs.EventType.Aborted:
                    this.Notifier.raiseEvent(s);
                    break;
                case xAnime.CLI.NotifierEventArgs.EventType.Error:
                    this.isRunning = false;
                    this.Notifier.raiseEvent(s);
                    break;
                case xAnime.CLI.NotifierEventArgs.EventType.Display:
                    this.Notifier.Display(s.Message);
                    break;
                case xAnime.CLI.NotifierEventArgs.EventType.Log:
                    this.Notifier.raiseEvent(s);
                    break;
                case xAnime.CLI.NotifierEventArgs.EventType.StdOut:
                case xAnime.CLI.NotifierEventArgs.EventType.Notify:
                    this.Notifier.raiseEvent(s);
                    break;
                case xAnime.CLI.NotifierEventArgs.EventType.StdErr:
                    this.Notifier.raiseEvent(s);
                    break;
            }
        }

        /// <summary>
        /// Moves to the next step only if the step's expected file exists. Otherwise the chain
        /// reports an error and stops.
        /// </summary>
        private void VerifyEncoding(int CurrentCompletedStepNumber)
        {
            // Example with audio only: after step 2 finds tAudio.output, the number becomes 3.
            // DoNextEncodingStep sees video disabled and jumps to step 5. After muxing,
            // oSettings.output must exist for step 6 to run.
            switch (CurrentCompletedStepNumber)
            {
                case 1:
                    // Step 1 expects the decoded WAV at source_tmp_wav.
                    if (File.Exists(oSettings.source_tmp_wav))
                    {
                        EncodingStepNumber++;
                        DoNextEncodingStep(ref oSettings);
                    }
                    else
                    {
                        this.isRunning = false;
                        this.Notifier.NotifyError(xAnimeStrings.ErrorAudio);
                    }
                    break;
                case 2:
                    if (File.Exists(oSettings.tAudio.output))
                    {
                        EncodingStepNumber++;
                        DoNextEncodingStep(ref oSettings);
                    }
                    else
                    {
                        this.isRunning = false;
                        this.Notifier.NotifyError(xAnimeStrings.ErrorAudio);
                    }
                    break;
                case 3:
                    // The first x264 pass is judged by x264_2pass.log in the application's startup
                    // folder, not by a video file.
                    if (File.Exists(Application.StartupPath + "\\x264_2pass.log"))
                    {
                        EncodingStepNumber++;
                        DoNextEncodingStep(ref oSettings);
                    }
                    else
                    {
                        this.isRunning = false;
                        this.Notifier.NotifyError(xAnimeStrings.ErrorVideo);
                    }
                    break;
                case 4:
                    if (File.Exists(oSettings.tVideo.output))
                    {
                        EncodingStepNumber++;
                        DoNextEncodingStep(ref oSettings);
                    }
                    else
                    {
                        this.isRunning = false;
                        this.Notifier.NotifyError(xAnimeStrings.ErrorVideo);
                    }
                    break;
                case 5:
                    if (File.Exists(oSettings.output))
                    {
                        EncodingStepNumber++;
                        DoNextEncodingStep(ref oSettings);
                    }
                    else
                    {
                        this.isRunning = false;
                        this.Notifier.NotifyError(xAnimeStrings.ErrorMuxing);
                    }
                    break;
            }

        }

        /// <summary>
        /// Passed to the CLINotifier as its callback, so every notifier event comes out as
        /// ProcessorNotification. With no subscriber, the event is dropped.
        /// </summary>
        public void raiseEvent(xAnime.CLI.NotifierEventArgs e)
        {
            if (this.ProcessorNotification != null)
            {
                this.ProcessorNotification(e);
            }
        }


    }
    #endregion
}
