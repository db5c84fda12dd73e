/*
 * Wraps status text, errors, completion, process output and progress values in NotifierEventArgs
 * of a matching type and hands each one to the callback given at construction. Each text method
 * drops null or empty messages, so no event is raised for them. The parameterless NotifyCompletion
 * and setProgress raise an event every time. All of them pass through raiseEvent, which calls the
 * callback directly on the caller's thread.
 */
using System;

namespace xAnime.CLI
{
  public class CLINotifier
  {
    raiseEventDelegate raiseEncoderCallbackMethod;

    event NotifierDelegate encoderCallback;

    /// <summary>
    /// The callback may be null; raiseEvent then discards every event instead of failing.
    /// </summary>
    public CLINotifier(raiseEventDelegate RaiseEncoderCallbackMethod)
    {
      this.raiseEncoderCallbackMethod = RaiseEncoderCallbackMethod;
    }

    NotifierDelegate EncoderCallback
    {
      get{return this.encoderCallback;}
      set{this.encoderCallback = value;}
    }



    public void Notify(string message)
    {
      // Null or empty text is dropped here, so callers can forward raw lines without filtering
      // them first.
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Notify);
      E.Message = message;
      this.raiseEvent(E);
    }

    public void Display(string message)
    {
      if( string.IsNullOrEmpty(message) ) return;

      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Display );
      E.Message = message;
      this.raiseEvent(E);
    }

    public void NotifyCompletion(string message)
    {
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Done);
      E.Message = message;
      this.raiseEvent(E);
    }

    /// <summary>
    /// This overload raises Done even without text, so the receiver gets Message as null.
    /// </summary>
    public void NotifyCompletion()
    { 
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Done);
      this.raiseEvent(E);
    }


    public void NotifyError(string message)
    {
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Error);
      E.Message = message;
      this.raiseEvent(E);
    }

    public void NotifyAbortion(string message)
    {
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Aborted);
      E.Message = message;
      this.raiseEvent(E);
    }

    public void Log(string message)
    {
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Log);
      E.Message = message;
      this.raiseEvent(E);
    }

    public void StdOut(string message)
    {
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.StdOut);
      E.Message = message;
      this.raiseEvent(E);
    }

    public void StdErr(string message)
    {
      if(string.IsNullOrEmpty(message)) return;
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.StdErr);
      E.Message = message;
      this.raiseEvent(E);
    }

    /// <summary>
    /// Public, so callers can also raise args they built themselves, such as Error events made from
    /// an exception; with no callback set, every event is silently dropped.
    /// </summary>
    public void raiseEvent(NotifierEventArgs e)
    {
      if(raiseEncoderCallbackMethod != null)
      {
        raiseEncoderCallbackMethod(e);
      }
    }

    /// <summary>
    /// The value is passed on unchecked, so any double reaches the callback, and Message stays
    /// null.
    /// </summary>
    public void setProgress(double n)
    {
      NotifierEventArgs E = new NotifierEventArgs(NotifierEventArgs.EventType.Progress);
      E.Progress = n;
      this.raiseEvent(E);
    }
  }
}
