/*
 * Defines the contract of the command-line encoder wrappers: the file name and parameters set
 * before Start, a running flag, and events for raw output, progress, info, notifications,
 * completion and failure or cancel. The delegates give those events their signatures, and the enum
 * names the tools an encoder can drive.
 */
using vbAccelerator.Components.Shell;
using System.Windows.Forms;

namespace xAnime.CLI
{
    public delegate void raiseEventDelegate(NotifierEventArgs e);

    public delegate void EncodingCompletedDelegate();

    public delegate void EncodingFailedOrCanceledDelegate();

    public delegate void NotifierDelegate(NotifierEventArgs s);

    internal enum CLIEncoderType { X264, Avs2Wav, EncAACPlus, Nero, MP4Box, MkvMerge };

    internal interface ICLIEncoder
    {
        string FileName { get; set; }

        string FileParams { get; set; }

        bool IsRunning { get; }

        event EncoderOutputReceived OutputReceived;

        event EncoderProgressReceived EncoderProgressChanged;

        event EncodingInfoReceived InfoReceived;

        event NotifierDelegate EncoderNotification;

        event EncodingCompletedDelegate EncodingCompleted;

        event EncodingFailedOrCanceledDelegate EncodingFailedOrCanceled;

        void Start();

        void Stop();
    }

    public delegate void EncoderOutputReceived(string s);

    public delegate void EncoderProgressReceived(int progress);

    public delegate void EncodingInfoReceived(string s);
}
