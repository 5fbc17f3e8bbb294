// The few WPF types that the linked data classes name, so that they run in a plain net10.0 test.
// Application's resources are read from the app's own App.xaml.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace System.Windows
{
    public enum Visibility { Visible, Hidden, Collapsed }

    public class TextDecorationCollection { }

    public static class TextDecorations
    {
        public static readonly TextDecorationCollection Strikethrough = new TextDecorationCollection();
    }

    public class Application
    {
        public static Application Current { get; } = new Application();

        private readonly Dictionary<string, string> resources;

        private Application()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "src", "App.xaml"))) dir = dir.Parent;
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            resources = XDocument.Load(Path.Combine(dir.FullName, "src", "App.xaml")).Descendants()
                .Where(e => e.Attribute(x + "Key") != null)
                .ToDictionary(e => e.Attribute(x + "Key").Value, e => e.Value);
        }

        public object FindResource(object key) => resources[(string)key];
    }

    public class Window { }

    public enum MessageBoxButton { OK }

    public enum MessageBoxImage { Error }

    /// <summary>ErrorsUtils shows errors here; a test has no one to show them to.</summary>
    public static class MessageBox
    {
        public static void Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon) { }

        public static void Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon) { }
    }
}

namespace System.Windows.Media
{
    public class Brush { }

    public static class Brushes
    {
        public static readonly Brush LightSteelBlue = new Brush();
    }
}
