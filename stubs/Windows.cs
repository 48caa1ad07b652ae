// Stand-in for the Silverlight 2 runtime (System.Windows): only the members that this module's code
// and XAML use, plus the plug-in's side that the host calls. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    public class DependencyObject
    {
    }

    public class UIElement : DependencyObject
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public List<object> Resources { get; } = new List<object>();

        public object FindName(string name)
        {
            // Names are filled only on the root passed to LoadComponent, so FindName on any other
            // element returns null in this stub, unlike Silverlight, where it searches the
            // element's whole namescope.
            return Names.GetValueOrDefault(name);
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class Application
    {
        static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public UIElement RootVisual { get; set; }

        public List<object> Resources { get; } = new List<object>();

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The plug-in's side: the host starts the application, hands it each input event and ends it.
        public void Start()
        {
            RunEvent(() => Startup?.Invoke(this, new StartupEventArgs()));
        }

        // Runs one input event as the UI thread does: what the code does not catch goes to
        // UnhandledException, then the work queued with BeginInvoke runs.
        public void RunEvent(Action input)
        {
            try
            {
                input();
            }
            catch (Exception exception)
            {
                var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                UnhandledException?.Invoke(this, e);
                if (!e.Handled)
                    throw;
            }
            Deployment.Current.Dispatcher.RunQueued();
        }

        public void End()
        {
            RunEvent(() => Exit?.Invoke(this, EventArgs.Empty));
        }

        // "/Assembly;component/Path": the XAML is embedded in that assembly under its path.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Build(XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])), component, component);
        }

        static void Build(XElement xaml, object element, object root)
        {
            Type type = element.GetType();
            // Only x:Name, event handler names and string-typed properties are applied; any other
            // attribute is skipped silently, where Silverlight's XAML parser converts the value to
            // the property's type or fails the load.
            foreach (XAttribute attribute in xaml.Attributes())
            {
                EventInfo handler = type.GetEvent(attribute.Name.LocalName);
                PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                if (attribute.Name == Xaml + "Name")
                    ((FrameworkElement)root).Names[attribute.Value] = element;
                else if (handler != null)
                    handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, root, attribute.Value));
                else if (property?.PropertyType == typeof(string))
                    property.SetValue(element, attribute.Value);
            }
            PropertyInfo children = type.GetProperty("Children");
            foreach (XElement child in xaml.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    // A property element: its children go into that collection.
                    IList collection = (IList)type.GetProperty(name[1]).GetValue(element);
                    foreach (XElement item in child.Elements())
                        collection.Add(Create(item, root));
                }
                else if (children != null)
                    ((IList)children.GetValue(element)).Add(Create(child, root));
                else
                    type.GetProperty("Content").SetValue(element, Create(child, root));
            }
        }

        static object Create(XElement xaml, object root)
        {
            Type type = Array.Find(typeof(Application).Assembly.GetTypes(), t => t.Name == xaml.Name.LocalName);
            object element = Activator.CreateInstance(type);
            Build(xaml, element, root);
            return element;
        }
    }

    public class Deployment : DependencyObject
    {
        public static Deployment Current { get; } = new Deployment();

        public Threading.Dispatcher Dispatcher { get; } = new Threading.Dispatcher();
    }

    public static class MessageBox
    {
        // The browser would show a message box; here the text goes to standard output.
        public static void Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
        }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Queue<Action> queued = new Queue<Action>();

        public void BeginInvoke(Action work)
        {
            queued.Enqueue(work);
        }

        internal void RunQueued()
        {
            while (queued.Count > 0)
                queued.Dequeue()();
        }
    }
}
