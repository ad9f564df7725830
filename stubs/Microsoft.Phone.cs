// Stand-in for the Windows Phone 8 frame and page: navigation to a page's XAML, with no drawing.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        /// <summary>
        /// The page shown.
        /// </summary>
        public object Content { get; private set; }

        public event EventHandler<NavigatingCancelEventArgs> Navigating;
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Shows a new instance of the class that the page's XAML names in x:Class.
        /// </summary>
        public void Navigate(Uri source)
        {
            if (this.Navigating != null)
            {
                this.Navigating(this, new NavigatingCancelEventArgs());
            }
            try
            {
                Assembly assembly = Application.Current.GetType().Assembly;
                XElement page = Application.ReadResource(assembly, source);
                string className = (string)page.Attribute(XName.Get("Class", Application.XamlNamespace));
                this.Content = Activator.CreateInstance(assembly.GetType(className));
            }
            catch (Exception ex)
            {
                if (this.NavigationFailed != null)
                {
                    this.NavigationFailed(this, new NavigationFailedEventArgs(ex is TargetInvocationException ? ex.InnerException : ex));
                }
                return;
            }
            if (this.Navigated != null)
            {
                this.Navigated(this, new NavigationEventArgs());
            }
        }
    }
}

namespace Microsoft.Phone.Shell
{
}
