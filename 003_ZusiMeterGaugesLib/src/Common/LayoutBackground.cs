/*
 * Holds a window background choice (burlwood texture, tiled user image, solid colour or text
 * colour) and turns it into a WPF Brush, exposed through a read-only dependency property. Setting
 * the mode, colour or filename rebuilds the brush in UpdateBrush, and the property-changed
 * callback raises BackgroundChanged whenever the stored brush changes. A real mode change also
 * raises BackgroundModeChanged. State is loaded from a BackgroundSetting or a "Background" XML
 * element and written back by Save in the same layout. During loading the _locked flag stops the
 * mode setter from building a brush from half-set fields, so the brush is built once at the end.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Xml.Linq;
using ZusiMeterGaugesLib.Editors;

namespace ZusiMeterGaugesLib.Common;
[DisplayName("Fenster-Hintergrund")]
public class LayoutBackground : DependencyObject
{
    /// <summary>
    /// Read-only registration: only this class can set the value, through the key, and the change
    /// callback forwards to the BackgroundChanged event.
    /// </summary>
    private static readonly DependencyPropertyKey _backgroundKey =
        DependencyProperty.RegisterReadOnly("Background", typeof(Brush), typeof(LayoutBackground),
            new PropertyMetadata(null, OnBackgroundChanged));
    public static readonly DependencyProperty BackgroundProperty = _backgroundKey.DependencyProperty;
    private BackgroundMode _backgroundMode;
    private Color? _color;
    private string _filename;
    /// <summary>
    /// True while an Initialize method is assigning several fields, so the BackgroundMode setter
    /// skips UpdateBrush.
    /// </summary>
    private bool _locked;
    public BackgroundMode BackgroundMode
    {
        get => _backgroundMode;
        set
        {
            // Assigning the same mode does nothing at all, which is why both Initialize methods
            // call UpdateBrush themselves afterwards.
            if (_backgroundMode != value)
            {
                _backgroundMode = value;
                if(!_locked)
                {
                    UpdateBrush();
                }
                // Raised even while locked, so listeners hear about the mode change during loading
                // too.
                OnBackgroundModeChanged();
            }
        }
    }

    [DisplayName("Textur/Farbe")]
    [Description("Ändert den Hintergrund des Fensters")]
    [Editor(typeof(BrushEditor), typeof(BrushEditor))]
    public Brush Background
    {
        get => (Brush)GetValue(BackgroundProperty);
        private set => SetValue(_backgroundKey, value);
    }
    public Color? Color
    {
        get => _color;
        set
        {
            if (_color != value)
            {
                _color = value;
                // Rebuilds in every mode, so in UserImage mode a colour change reloads the image
                // file.
                UpdateBrush();
            }
        }
    }
    public string Filename
    {
        get => _filename;
        set
        {
            // Case-insensitive comparison: "Bg.PNG" replacing "bg.png" counts as no change and
            // does not reload.
            if (string.Compare(_filename, value, true) != 0)
            {
                _filename = value;
                UpdateBrush();
            }
        }
    }

    public event EventHandler BackgroundChanged;
    public event EventHandler BackgroundModeChanged;

    public static Brush GetUserImage(string filename)
    {
        // Returns null for an empty name or a missing file, which leaves Background null.
        if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
        {
            BitmapImage bitmapImage = new BitmapImage();
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                bitmapImage.BeginInit();
                // OnLoad reads the whole image during EndInit, so the stream can be closed when
                // the using block ends.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = fs;
                bitmapImage.EndInit();
            }
            // Tiles the image at its natural size: a 64x32 image gets a 64x32 absolute viewport
            // and repeats at that step.
            ImageBrush brush = new ImageBrush(bitmapImage)
            {
                Stretch = Stretch.None,
                TileMode = TileMode.Tile,
                Viewport = new Rect(0, 0, bitmapImage.Width, bitmapImage.Height),
                ViewportUnits = BrushMappingMode.Absolute
            };
            return brush;
        }
        return null;
    }
    public LayoutBackground()
    {
        UpdateBrush();
    }
    public LayoutBackground(XElement x)
    {
        Initialize(x);
    }
    public LayoutBackground(BackgroundMode mode,string value)
    {
        // The setter may already build a brush from still-empty fields; the call at the end
        // rebuilds it with the value applied.
        BackgroundMode = mode;
        switch(mode)
        {
            case BackgroundMode.UserImage:
                _filename = value;
                break;
            case BackgroundMode.Color:
                // Accepts colours with or without a leading '#', e.g. "FF8000" becomes "#FF8000".
                // Other modes ignore the value.
                string colorstring = value.StartsWith("#") ? value : "#" + value;
                _color = (Color)ColorConverter.ConvertFromString(colorstring);
                break;
        }
        UpdateBrush();
    }
    public LayoutBackground(Color color)
    {
        // Stored before the mode is set, so the UpdateBrush call made by the mode setter sees it.
        _color = color;
        BackgroundMode = BackgroundMode.Color;
    }
    public void Initialize(BackgroundSetting bs)
    {
        _color = bs.Color;
        _filename = bs.Filename;
        // The brush is built once below, also when the mode stays the same.
        _locked = true;
        BackgroundMode = bs.BackgroundMode;
        _locked = false;
        UpdateBrush();
    }
    public void Initialize(XElement x)
    {
        // The finally block clears the lock even when a missing "mode" attribute or an unparsable
        // colour throws; in that case no brush is rebuilt.
        _locked = true;
        try
        {
            string mode = x.Attribute("mode").Value;
            if (mode == "userimage")
            {
                BackgroundMode = BackgroundMode.UserImage;
            }
            else if (mode == "color")
            {
                BackgroundMode = BackgroundMode.Color;
            }
            else if (mode == "text")
            {
                BackgroundMode = BackgroundMode.Text;
            }
            else
            {
                // Any unknown mode string falls back to Burlwood.
                BackgroundMode = BackgroundMode.Burlwood;
            }
            if ((_backgroundMode == BackgroundMode.UserImage) || (_backgroundMode == BackgroundMode.Color) || (_backgroundMode == BackgroundMode.Text))
            {
                XElement valueElement = x.Element("Value");
                if (valueElement != null)
                {
                    string value = valueElement.Value;
                    // A missing or empty Value element keeps the previous filename or colour.
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (_backgroundMode == BackgroundMode.UserImage)
                        {
                            _filename = value;
                        }
                        else
                        {
                            // Color and Text modes both store their value as a colour.
                            if (!value.StartsWith("#"))
                            {
                                value = "#" + value;
                            }
                            _color = (Color)ColorConverter.ConvertFromString(value);
                        }
                    }
                }
            }
        }
        finally
        {
            _locked = false;
        }
        UpdateBrush();
    }
    public void Save(XmlWriter writer)
    {
        writer.WriteStartElement("Background");
        // The lower-case enum name matches the strings Initialize(XElement) parses, e.g. UserImage
        // is written as "userimage".
        writer.WriteAttributeString("mode", _backgroundMode.ToString().ToLower());
        if (_backgroundMode!=BackgroundMode.Burlwood)
        {
            writer.WriteStartElement("Value");
            if (_backgroundMode == BackgroundMode.UserImage)
            {
                writer.WriteString(_filename);
            }
            else
            {
                // A set colour is written in "#AARRGGBB" form; a null colour is written as an
                // empty string, which Initialize then ignores.
                writer.WriteString(_color.ToString());
            }
            writer.WriteEndElement();
        }
        writer.WriteEndElement();
    }

    private static void OnBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as LayoutBackground).OnBackgroundChanged();
    }
    private void OnBackgroundChanged()
    {
        BackgroundChanged?.Invoke(this, EventArgs.Empty);
    }
    private void OnBackgroundModeChanged()
    {
        BackgroundModeChanged?.Invoke(this, EventArgs.Empty);
    }

    private void UpdateBrush()
    {
        switch (_backgroundMode)
        {
            case BackgroundMode.Burlwood:
                Background = BackgroundSetting.BurlwoodBackground;
                break; 
            case BackgroundMode.UserImage:
                Background = GetUserImage(_filename);
                break;
            case BackgroundMode.Color:
                // Color mode without a colour shows transparent; Text mode instead falls back to
                // DefaultTextBackground.
                Background = new SolidColorBrush(_color != null ? _color.Value : Colors.Transparent);
                break;
            case BackgroundMode.Text:
                if(_color !=null)
                {
                    Background = new SolidColorBrush(_color.Value);
                }
                else
                {
                    Background = BackgroundSetting.DefaultTextBackground;
                }
                break;
        }
    }
}
