/*
 * Exception signalling that an asynchronous operation is already running.
 */
using System;

namespace xAnime
{
    public class AlreadyRunningException : ApplicationException
    {
        public AlreadyRunningException()
            :
            base("Asynchronous operation already running")
        {
        }
    }
}
