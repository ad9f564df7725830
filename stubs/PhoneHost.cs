// Stand-in for the phone: starts App, opens the manifest's page and passes taps and typing to it.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Phone.Controls;

namespace RadioAccess
{
    public static class PhoneHost
    {
        private static UIElement focused;

        /// <summary>
        /// Starts the app, prints the page, then takes one action a line and prints the page after each.
        /// </summary>
        public static void Main()
        {
            new App();
            Open();
            Print();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', 3);
                object element = words.Length > 1 ? Page().FindName(words[1]) : null;
                try
                {
                    if (words.Length == 3 && words[0] == "type" && element is TextBox)
                    {
                        Type(words[1], words[2]);
                    }
                    else if (words.Length == 2 && words[0] == "tap" && element is Button)
                    {
                        Tap(words[1]);
                    }
                    else
                    {
                        Console.WriteLine("actions: type TEXTBOX TEXT, tap BUTTON");
                    }
                }
                catch (Exception ex)
                {
                    Application.Current.RaiseUnhandledException(ex);
                }
                Print();
            }
        }

        /// <summary>
        /// Navigates App.RootFrame to the DefaultTask's NavigationPage in the manifest; the new page has no focus.
        /// </summary>
        public static void Open()
        {
            focused = null;
            XElement manifest = Application.ReadResource(typeof(App).Assembly, new Uri("WMAppManifest.xml", UriKind.Relative));
            string page = (string)manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
            App.RootFrame.Navigate(new Uri("/" + page, UriKind.Relative));
        }

        /// <summary>
        /// Gives the box focus, then presses a key a character: digits on the telephone keypad, any other
        /// character as a key that is no NumPad key. A character is entered only when KeyDown is not handled.
        /// </summary>
        public static void Type(string name, string text)
        {
            TextBox box = (TextBox)Page().FindName(name);
            MoveFocus(box);
            foreach (char c in text)
            {
                Key key = c >= '0' && c <= '9' ? Key.NumPad0 + (c - '0') : Key.Unknown;
                KeyEventArgs down = new KeyEventArgs(key);
                box.RaiseKey(true, down);
                if (!down.Handled)
                {
                    int start = box.SelectionStart;
                    box.Text = box.Text.Substring(0, start) + c + box.Text.Substring(start + box.SelectionLength);
                    box.SelectionStart = start + 1;
                    box.SelectionLength = 0;
                }
                box.RaiseKey(false, new KeyEventArgs(key));
            }
        }

        /// <summary>
        /// Takes focus from the box and clicks the button.
        /// </summary>
        public static void Tap(string name)
        {
            Button button = (Button)Page().FindName(name);
            MoveFocus(null);
            button.RaiseClick();
        }

        private static PhoneApplicationPage Page()
        {
            return (PhoneApplicationPage)App.RootFrame.Content;
        }

        private static void MoveFocus(UIElement element)
        {
            if (focused == element)
            {
                return;
            }
            if (focused != null)
            {
                focused.RaiseFocus(false);
            }
            focused = element;
            if (element != null)
            {
                element.RaiseFocus(true);
            }
        }

        /// <summary>
        /// Prints the name and text of each visible element of the page.
        /// </summary>
        private static void Print()
        {
            foreach (FrameworkElement element in Page().Elements)
            {
                if (element.Visibility != Visibility.Visible)
                {
                    continue;
                }
                TextBox box = element as TextBox;
                TextBlock block = element as TextBlock;
                object text = box != null ? box.Text : block != null ? block.Text : ((Button)element).Content;
                Console.WriteLine(element.Name + ": " + text);
            }
            Console.WriteLine();
        }
    }
}
