/*
 * Runs the WPF application as a single instance and records unhandled exceptions. Main lets only
 * the first process create and run App; a later launch reaches SignalExternalCommandLineArgs,
 * which finds the main window by its title and brings it to the front. Handlers hooked in the
 * constructor write each unhandled exception's message and stack trace through logging, then show
 * the message. UpdateCulture and UpdateSkin switch language or theme by moving an already merged
 * resource dictionary to the end of the application's merged list.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Threading;

#endregion

namespace Pack
{
    /// <summary>
    ///     App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        /// <summary>
        /// Key passed to SingleInstance&lt;App&gt;.InitializeAsFirstInstance in Main to decide
        /// whether this process is the first one.
        /// </summary>
        private const string Unique = "My_Unique_Application_String_PowerQualityAnalyzerSW_TT7760";

        /// <summary>
        /// Main constructs App before Run, so both handlers are attached before any window code
        /// runs; Current already refers to this instance once the base constructor has finished.
        /// </summary>
        public App()
        {
            Current.DispatcherUnhandledException += App_OnDispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        /// <summary>
        /// Catches exceptions thrown outside the dispatcher, including those on worker threads.
        /// This event cannot mark the exception handled, so the process still ends after the
        /// message is shown.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var ex = e.ExceptionObject as Exception;
                // ExceptionObject need not be an Exception; in that case nothing is logged or
                // shown.
                if (ex != null)
                {
                    var l = new logging();

                    l.WriterLine(ex.Message, true); //写入txt
                    l.WriterLine(ex.StackTrace, true); //写入txt

                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception ex)
            {
                var m = ex.Message;

                // Reached only if logging or the first message box itself throws.
                MessageBox.Show("The application has an unrecoverable exception and will exit!");
            }
        }

        /// <summary>
        /// Logs the stack trace before the message, the reverse of the order used above. If logging
        /// throws, Handled is never set, so the exception carries on as unhandled.
        /// </summary>
        private void App_OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                var l = new logging();
                l.WriterLine(e.Exception.StackTrace, true); //写入txt
                l.WriterLine(e.Exception.Message, true); //写入txt

                MessageBox.Show(e.Exception.Message);
                // Marks the exception handled so the dispatcher keeps running and the application
                // stays open.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                var m = ex.Message;
                MessageBox.Show("The application has an unrecoverable exception and will exit!");
            }
        }


        #region   SingleInstance

        [DllImport("user32", EntryPoint = "FindWindow", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string cls, string win);

        [DllImport("user32", EntryPoint = "SetForegroundWindow")]
        private static extern IntPtr SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        [DllImport("user32", EntryPoint = "OpenIcon")]
        private static extern bool OpenIcon(IntPtr hWnd);

        private static void ActivateOtherWindow()
        {
            // A new MainWindow is built only to read its Title; it is never shown.
            var winobj = new MainWindow();
            var title = winobj.Title;

            // A null class name matches a top-level window of any class whose title equals title;
            // returns IntPtr.Zero when none exists.
            var w = FindWindow(null, title);
            if (w == IntPtr.Zero) return;

            SetForegroundWindow(w);
            // Minimized windows are restored, since bringing them to the foreground alone leaves
            // them iconic.
            if (IsIconic(w))
                OpenIcon(w);
        }

        /// <summary>
        /// WPF requires the UI thread to be STA; with a custom Main the attribute must be set here.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // When this is not the first instance, Main returns without creating App and the
            // process ends.
            if (SingleInstance<App>.InitializeAsFirstInstance(Unique))
            {
                var application = new App();

                // Loads App.xaml resources, which would otherwise be missing because this Main
                // replaces the generated one.
                application.InitializeComponent();

                application.Run();

                // Allow single instance code to perform cleanup operations
                SingleInstance<App>.Cleanup();
            }
        }

        #endregion

        #region ISingleInstanceApp Members

        /// <summary>
        /// Called for a later launch; its arguments are ignored and the existing window is
        /// activated.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            ActivateOtherWindow();

            return true;
        }

        #endregion


        public static void UpdateCulture(string LanguageType)
        {
            var collection = new List<ResourceDictionary>();
            foreach (ResourceDictionary dictionary in Current.Resources.MergedDictionaries)
                collection.Add(dictionary);
            var requestedCulture = string.Format("pack://application:,,,/ResourceLang/{0}.xaml", LanguageType);
            var resourceDictionary =
                collection.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));

            if (resourceDictionary != null)
            {
                Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                Current.Resources.MergedDictionaries.Add(resourceDictionary);
            }
        }

        /// <summary>
        /// Same move-to-end approach as UpdateCulture, choosing StyleDarkMode.xaml or
        /// StyleLightMode.xaml; if the chosen dictionary is not already merged, nothing changes.
        /// </summary>
        public static void UpdateSkin(bool IsDarkMode)
        {
            var collection = new List<ResourceDictionary>();
            foreach (ResourceDictionary dictionary in Current.Resources.MergedDictionaries)
                collection.Add(dictionary);
            var requestedCulture = "";
            if (IsDarkMode)
                requestedCulture = string.Format("pack://application:,,,/Style/StyleDarkMode.xaml");
            else
                requestedCulture = string.Format("pack://application:,,,/Style/StyleLightMode.xaml");
            var resourceDictionary =
                collection.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));

            if (resourceDictionary != null)
            {
                Current.Resources.MergedDictionaries.Remove(resourceDictionary);
                Current.Resources.MergedDictionaries.Add(resourceDictionary);
            }
        }
    }
}
