// Stand-in for the FontAwesome.WPF icon library, which no registry here serves: each icon the
// program uses is drawn as a plain character, scaled to the element's size.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

[assembly: XmlnsDefinition("http://schemas.fontawesome.io/icons/", "FontAwesome.WPF")]

namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        None, ArrowLeft, ArrowRight, Calendar, EnvelopeOutline, FileExcelOutline, Plus, Print, Refresh, Save, Search, Sort, Spinner
    }

    /// <summary>
    /// Derives from Viewbox and scales a bold TextBlock, where FontAwesome.WPF's ImageAwesome is an
    /// Image drawing the icon font as vector geometry.
    /// </summary>
    public class ImageAwesome : Viewbox
    {
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register(nameof(Icon), typeof(FontAwesomeIcon), typeof(ImageAwesome),
                new PropertyMetadata(FontAwesomeIcon.None, (d, e) => ((ImageAwesome)d).text.Text = Glyph((FontAwesomeIcon)e.NewValue)));

        public static readonly DependencyProperty SpinProperty =
            DependencyProperty.Register(nameof(Spin), typeof(bool), typeof(ImageAwesome),
                new PropertyMetadata(false, (d, e) => ((ImageAwesome)d).Rotate((bool)e.NewValue)));

        private readonly TextBlock text = new TextBlock { FontWeight = FontWeights.Bold };
        private readonly RotateTransform rotation = new RotateTransform();

        public ImageAwesome()
        {
            Child = text;
            RenderTransformOrigin = new Point(0.5, 0.5);
            RenderTransform = rotation;
        }

        public FontAwesomeIcon Icon
        {
            get => (FontAwesomeIcon)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public bool Spin
        {
            get => (bool)GetValue(SpinProperty);
            set => SetValue(SpinProperty, value);
        }

        private void Rotate(bool spin)
        {
            rotation.BeginAnimation(RotateTransform.AngleProperty, spin
                ? new DoubleAnimation(0, 360, new Duration(System.TimeSpan.FromSeconds(1))) { RepeatBehavior = RepeatBehavior.Forever }
                : null);
        }

        /// <summary>
        /// Returns a plain text character or short string per icon instead of the FontAwesome
        /// glyph, so the icons look different; None and any unlisted icon show nothing.
        /// </summary>
        private static string Glyph(FontAwesomeIcon icon)
        {
            switch (icon)
            {
                case FontAwesomeIcon.ArrowLeft: return "\u2190";
                case FontAwesomeIcon.ArrowRight: return "\u2192";
                case FontAwesomeIcon.Calendar: return "31";
                case FontAwesomeIcon.EnvelopeOutline: return "@";
                case FontAwesomeIcon.FileExcelOutline: return "X";
                case FontAwesomeIcon.Plus: return "+";
                case FontAwesomeIcon.Print: return "P";
                case FontAwesomeIcon.Refresh: return "\u21BB";
                case FontAwesomeIcon.Save: return "S";
                case FontAwesomeIcon.Search: return "?";
                case FontAwesomeIcon.Sort: return "\u2195";
                case FontAwesomeIcon.Spinner: return "*";
                default: return "";
            }
        }
    }
}
