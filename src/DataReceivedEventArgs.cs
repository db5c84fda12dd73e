/*
 * Carries a single line of text received from a process stream.
 */
using System;

namespace xAnime
{
    public class DataReceivedEventArgs : EventArgs
    {
        public string Text;

        public DataReceivedEventArgs(string text)
        {
            Text = text;
        }
    }
}
