/*
 * Runs the Avs2Wav command line tool asynchronously through the base encoder. When the process
 * completes, it raises Done or Error on the Notifier, depending on the captured standard error
 * text.
 */
using System;
using System.ComponentModel;

namespace xAnime.CLI
{
    class CLIEncoderAvs2Wav : CLIEncoder
    {
        public CLIEncoderAvs2Wav(Settings DesiredSettings, ISynchronizeInvoke ParentForm)
            : base(DesiredSettings, ParentForm)
        {
            encoderType=CLIEncoderType.Avs2Wav;
        }

        public override void Start()
        {
            isRunning = true;

            AsyncExec(FileName, FileParams);

            processCaller.Completed += new EventHandler(AVSprocessCaller_Completed);
            
        }

        protected virtual void AVSprocessCaller_Completed(object sender, EventArgs e)
        {
               NotifierEventArgs ne;
               // Success is judged only by the stderr prefix "Took"; any other text raises Error.
               if (stdErr.StartsWith("Took"))
            {
                 ne = new NotifierEventArgs(NotifierEventArgs.EventType.Done);
            }
            else
	        {
                 ne = new NotifierEventArgs(NotifierEventArgs.EventType.Error);
            }
            Notifier.raiseEvent(ne);
        }

    }
}
