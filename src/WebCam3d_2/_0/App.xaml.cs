using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Browser;   // to Handle errors , e.g. report back to browser

namespace WebCam3d_2._0
{
    public partial class App : Application
    {

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When a debugger is attached the exception is left unhandled so the debugger breaks on
        /// it.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism. On IE this will display it a yellow alert 
            // icon in the status bar and Firefox will display a script error.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // Deferred through the dispatcher so the browser error is raised after this
                // handler returns.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }
        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes backslashes and swaps double quotes for single ones so the message sits
                // inside the double-quoted string literal below. "\r\n" is replaced first so a
                // Windows line break becomes one \n rather than two.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", @"\n");
                errorMsg = errorMsg.Replace("\n", @"\n").Replace("\r", @"\n");

                // Any failure while reporting is swallowed so the error report cannot itself raise
                // another unhandled exception.
                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
