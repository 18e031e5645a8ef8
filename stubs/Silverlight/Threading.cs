// Stand-in for Silverlight's runtime (System.Windows.Threading and System.Windows.Browser): the UI
// thread's dispatcher, run by the host as the plug-in runs its input, and the page's script
// window, written to the console.
using System;
using System.Collections.Generic;

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> _queue = new Queue<Action>();

        /// <summary>
        /// Queues the work to run after the current input.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            _queue.Enqueue(a);
        }

        /// <summary>
        /// Host: runs one input as the plug-in does; an exception that escapes it goes to the
        /// application's UnhandledException and is thrown on unless a handler marked it handled.
        /// </summary>
        public void Invoke(Action input)
        {
            try
            {
                input();
            }
            catch (Exception ex)
            {
                if (Application.Current == null || !Application.Current.ReportUnhandled(ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Host: runs the queued work, in order, each as one input.
        /// </summary>
        public void RunQueued()
        {
            while (_queue.Count > 0)
            {
                Invoke(_queue.Dequeue());
            }
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow _window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return _window; }
        }
    }

    public class HtmlWindow
    {
        /// <summary>
        /// Writes the script to the console, as the browser's error console would show it.
        /// </summary>
        public object Eval(string code)
        {
            Console.WriteLine("eval: " + code);
            return null;
        }
    }
}
