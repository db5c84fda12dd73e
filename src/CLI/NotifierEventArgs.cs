/*
 * Carries one notification: its kind, optional text and a progress value. The exception and
 * plain-text constructors preset the kind to Error or Display.
 */
using System;

namespace xAnime.CLI
{
  public sealed class NotifierEventArgs
  {
    public enum EventType
    {
      Error = 0,
      Aborted = 1,
      Done = 2,
      Display = 3,
      Log = 4,
      Notify = 5,
      Progress = 6,
      StdErr = 7,
      StdOut = 8,
    }

    private string message;
    public string Message
    {
      get { return message; }
      set { message = value; }
    }

    /// <summary>
    /// -1 stays in place for every event unless Progress is set, as setProgress does for Progress
    /// events.
    /// </summary>
    private double progress = -1;
    public double Progress
    {
      get { return progress; }
      set { progress = value; }
    }

    private EventType type;
    public EventType Type
    {
      get { return type; }
      set { type = value; }
    }

    public NotifierEventArgs(NotifierEventArgs.EventType t)
    {
      this.Type = t;
    }
    public NotifierEventArgs(System.Exception e)
    {
      this.Type  = NotifierEventArgs.EventType.Error;
      // ToString keeps the exception type, message and stack trace in the text.
      this.Message = e.ToString();
    }
    public NotifierEventArgs(string s)
    {
      this.Type  = NotifierEventArgs.EventType.Display;
      this.Message = s;
    }
  }
}
