// Stand-in for the Silverlight for Windows Phone runtime: the members the app and its XAML use, with no layout or drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    /// <summary>
    /// Silverlight's version of these args also has a Handled flag, which this stub leaves out.
    /// </summary>
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex)
        {
            this.ExceptionObject = ex;
        }

        public Exception ExceptionObject { get; set; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }

        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        internal void RaiseFocus(bool got)
        {
            RoutedEventHandler handler = got ? this.GotFocus : this.LostFocus;
            if (handler != null)
            {
                handler(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Handlers run only on this element; in Silverlight, KeyDown, KeyUp, GotFocus and
        /// LostFocus are routed and bubble up to parent elements.
        /// </summary>
        internal void RaiseKey(bool down, KeyEventArgs e)
        {
            KeyEventHandler handler = down ? this.KeyDown : this.KeyUp;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// The elements that this component's XAML created, in document order.
        /// </summary>
        internal readonly List<FrameworkElement> Elements = new List<FrameworkElement>();

        public string Name { get; set; }

        public object FindName(string name)
        {
            foreach (FrameworkElement element in this.Elements)
            {
                if (element.Name == name)
                {
                    return element;
                }
            }
            return null;
        }
    }

    public class Application
    {
        internal const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
            this.Resources = new ResourceDictionary();
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void RaiseUnhandledException(Exception ex)
        {
            if (this.UnhandledException != null)
            {
                this.UnhandledException(this, new ApplicationUnhandledExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// Reads the file that the assembly embeds under the last part of the uri.
        /// </summary>
        internal static XElement ReadResource(Assembly assembly, Uri uri)
        {
            string path = uri.OriginalString;
            using (Stream stream = assembly.GetManifestResourceStream(path.Substring(path.LastIndexOf('/') + 1)))
            {
                return XElement.Load(stream);
            }
        }

        /// <summary>
        /// Creates the elements of the component's XAML that this runtime has a type for, sets their plain
        /// attributes and joins their events to the component's handlers; all else is passed over.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XElement root = ReadResource(component.GetType().Assembly, resourceLocator);
            foreach (XElement node in root.DescendantsAndSelf())
            {
                object target = component;
                if (node != root)
                {
                    // Only element names matching a class in this stub's System.Windows.Controls
                    // are created, and nested elements land in one flat list; Silverlight builds
                    // every element into a tree.
                    Type type = typeof(Application).Assembly.GetType("System.Windows.Controls." + node.Name.LocalName);
                    if (type == null)
                    {
                        continue;
                    }
                    target = Activator.CreateInstance(type);
                    ((FrameworkElement)component).Elements.Add((FrameworkElement)target);
                }
                foreach (XAttribute attribute in node.Attributes())
                {
                    SetAttribute(component, target, attribute);
                }
            }
        }

        private static void SetAttribute(object component, object target, XAttribute attribute)
        {
            string name = attribute.Name.LocalName;
            // Namespaced attributes (xmlns, x:Class, shell:...) are passed over, except x:Name.
            if (attribute.Name.NamespaceName != "" && !(attribute.Name.NamespaceName == XamlNamespace && name == "Name"))
            {
                return;
            }
            EventInfo evt = target.GetType().GetEvent(name);
            if (evt != null)
            {
                MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                evt.AddEventHandler(target, Delegate.CreateDelegate(evt.EventHandlerType, component, handler));
                return;
            }
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property != null)
            {
                Type type = property.PropertyType;
                // Only string and enum properties can take a value here; Silverlight's XAML parser
                // also converts other property types through type converters.
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, attribute.Value) : attribute.Value);
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public TextBox()
        {
            this.Text = "";
        }

        public string Text { get; set; }

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        public InputScope InputScope { get; set; }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (this.Click != null)
            {
                this.Click(this, new RoutedEventArgs());
            }
        }
    }
}

namespace System.Windows.Input
{
    /// <summary>
    /// Only the ten NumPad keys and Unknown exist here, a small part of Silverlight's Key enum.
    /// </summary>
    public enum Key
    {
        NumPad0,
        NumPad1,
        NumPad2,
        NumPad3,
        NumPad4,
        NumPad5,
        NumPad6,
        NumPad7,
        NumPad8,
        NumPad9,
        Unknown
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        internal KeyEventArgs(Key key)
        {
            this.Key = key;
        }

        public Key Key { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public enum InputScopeNameValue
    {
        TelephoneNumber
    }

    public class InputScopeName
    {
        public InputScopeNameValue NameValue { get; set; }
    }

    public class InputScope
    {
        public InputScope()
        {
            this.Names = new List<InputScopeName>();
        }

        public List<InputScopeName> Names { get; private set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigatingCancelEventArgs : EventArgs
    {
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}
