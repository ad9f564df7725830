/*
 * Creates the phone application frame, hooks debug logging for failed navigation and unhandled
 * exceptions, and at startup fetches a COM object by interface GUID. It publishes the returned
 * status and, on success, the object itself in application resources. The frame becomes the root
 * visual only after its first navigation completes. MainPage reads the "OddtComStatus" and
 * "OddtCom" keys, so the resource step must run before any page is built.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace RadioAccess
{
    public partial class App : Application
    {
        public static PhoneApplicationFrame RootFrame = null;

        public App()
        {
            this.UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();
            // Runs after InitializeComponent so that the Resources dictionary loaded from XAML
            // exists to receive the entries.
            this.InsertComObjectToResources();
        }

        private void InsertComObjectToResources()
        {
            try
            {
                Guid objectGuid = new Guid(ComGuids.IID_IRadioAccessInterface);
                object comObject;
                uint status = RadioAccessComObjectInterface.GetComObject(objectGuid, out comObject);
            
                // The status is stored whatever its value, and only status 0 also stores the
                // object. If anything throws, the empty catch leaves both keys absent, which
                // MainPage treats as having no interface.
                this.Resources.Add("OddtComStatus", status);
                if (status == 0)
                {
                    this.Resources.Add("OddtCom", comObject);
                }
            }
            catch (Exception)
            {
            }
        }
        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            RootFrame.Navigating += RootFrame_Navigating;


            phoneApplicationInitialized = true;
        }

        private void RootFrame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            Debug.WriteLine("RootFrame_Navigating");
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            // Detaches itself so the root visual is assigned only once, on the first completed
            // navigation.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            Debug.WriteLine("RootFrame.NavigationFailed: " + e.Exception.Message + "\n" + e.Exception.StackTrace);
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            Debug.WriteLine("App.Application_UnhandledException: " + e.ExceptionObject.Message + "\n" + e.ExceptionObject.StackTrace);
        }
    }
}
