/*
 * Runs real programs through ProcessCaller with a Form as its synchronizer, pumping messages until
 * the awaited event arrives. Reading form.Handle first creates the handle, so InvokeRequired holds
 * on the worker threads and events come back through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace xAnime.Tests
{
    public class ProcessCallerTests : Helpers
    {
        [Fact]
        public void RunsAProcessAndReportsLinesExitCodeAndCompletion()
        {
            using (Form form = new Form())
            {
                IntPtr handle = form.Handle;
                ProcessCaller caller = new ProcessCaller(form);
                caller.FileName = "/bin/sh";
                // Exit code 3 still ends in Completed, not Failed: a program that starts and is
                // not killed completes, and its status is read from ExitCode.
                caller.Arguments = "-c \"echo one; echo two; echo err >&2; exit 3\"";
                List<string> stdOut = new List<string>(), stdErr = new List<string>();
                bool completed = false;
                caller.StdOutReceived += delegate(object s, DataReceivedEventArgs e) { stdOut.Add(e.Text); };
                caller.StdErrReceived += delegate(object s, DataReceivedEventArgs e) { stdErr.Add(e.Text); };
                caller.Completed += delegate { completed = true; };
                caller.Start();

                Assert.True(PumpUntil(() => completed));
                Assert.Equal(new[] { "one", "two" }, stdOut);
                Assert.Equal(new[] { "err" }, stdErr);
                Assert.Equal(3, caller.ExitCode);
            }
        }

        [Fact]
        public void KillCancelsMissingProgramFailsAndSecondStartThrows()
        {
            using (Form form = new Form())
            {
                IntPtr handle = form.Handle;
                ProcessCaller caller = new ProcessCaller(form);
                caller.FileName = "/bin/sleep";
                caller.Arguments = "30";
                bool cancelled = false, completed = false;
                caller.Cancelled += delegate { cancelled = true; };
                caller.Completed += delegate { completed = true; };
                caller.Start();
                // The second Start comes while sleep is still running and is refused.
                Assert.Throws<AlreadyRunningException>(() => caller.Start());
                caller.Kill();
                // Kill ends the 30-second sleep early and yields Cancelled instead of Completed.
                Assert.True(PumpUntil(() => cancelled, 10));
                Assert.False(completed);

                ProcessCaller missing = new ProcessCaller(form);
                // A path that cannot be started raises Failed, carrying the exception from the
                // start.
                missing.FileName = "/no/such/program";
                Exception failure = null;
                missing.Failed += delegate(object s, System.Threading.ThreadExceptionEventArgs e) { failure = e.Exception; };
                missing.Start();
                Assert.True(PumpUntil(() => failure != null));
            }
        }
    }
}
