// Stand-in for the code that the phone's build generates from App.xaml and RadioAccessMainPage.xaml.
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace RadioAccess
{
    public partial class App : Application
    {
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/RadioAccess;component/App.xaml", UriKind.Relative));
        }
    }

    public partial class MainPage : PhoneApplicationPage
    {
        internal TextBox frequencyBox;
        internal Button lockUnlockButton;
        internal Button refreshButton;
        internal TextBlock trace;

        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/RadioAccess;component/RadioAccessMainPage.xaml", UriKind.Relative));
            this.frequencyBox = (TextBox)this.FindName("frequencyBox");
            this.lockUnlockButton = (Button)this.FindName("lockUnlockButton");
            this.refreshButton = (Button)this.FindName("refreshButton");
            this.trace = (TextBlock)this.FindName("trace");
        }
    }
}
