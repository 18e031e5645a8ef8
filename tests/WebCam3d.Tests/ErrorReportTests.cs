/*
 * Checks that an exception thrown on the dispatcher is swallowed, then reported to the page only
 * once queued work runs, with quotes turned into apostrophes and backslashes and newlines escaped.
 */
using System;
using System.Windows;
using Xunit;

namespace WebCam3d.Tests
{
    public class ErrorReportTests
    {
        [Fact]
        public void UnhandledException_IsHandled_ThenReportedToThePageWithItsMessageEscaped()
        {
            StartedPage started = new StartedPage(true, "Left Cam", "Right Cam");

            // Does not throw on: the app marks it handled
            Deployment.Current.Dispatcher.Invoke(() => { throw new InvalidOperationException("say \"hi\" C:\\cams\nnext"); });
            Assert.DoesNotContain("eval:", started.Output.ToString());

            // The report is queued rather than written at once, so it only appears after the queue
            // is drained.
            Deployment.Current.Dispatcher.RunQueued();
            Assert.Contains("eval: throw new Error(\"Unhandled Error in Silverlight Application say 'hi' C:\\\\cams\\nnext", started.Output.ToString());
        }
    }
}
