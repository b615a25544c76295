// Stand-in for DevExpress Utils and LookAndFeel: appearance settings, image collections and skin names, with the members SyriTor calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class TextOptions
    {
        private readonly AppearanceObject owner;
        private HorzAlignment hAlignment;

        internal TextOptions(AppearanceObject owner) { this.owner = owner; }

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; owner.OnChanged(); } }

        /// <summary>The alignment as a WinForms ContentAlignment (text at the top, as a Label has it).</summary>
        internal ContentAlignment ToContentAlignment()
        {
            return hAlignment == HorzAlignment.Center ? ContentAlignment.TopCenter
                : hAlignment == HorzAlignment.Far ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
        }
    }

    /// <summary>Colours and font of a control or a part of it; a set value is handed to the owner at once.</summary>
    public class AppearanceObject
    {
        private readonly Action<AppearanceObject> changed;
        private Color backColor = Color.Empty, foreColor = Color.Empty;
        private Font font;

        internal AppearanceObject() : this(null) { }

        internal AppearanceObject(Action<AppearanceObject> changed)
        {
            this.changed = changed;
            Options = new AppearanceOptions();
            TextOptions = new TextOptions(this);
        }

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; OnChanged(); } }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }

        internal void OnChanged()
        {
            if (changed != null) changed(this);
        }

        /// <summary>Puts the set colours and font on a control (a colour it can't show is left out).</summary>
        internal static void Apply(Control control, AppearanceObject appearance)
        {
            if (!appearance.backColor.IsEmpty)
            {
                try { control.BackColor = appearance.backColor; }
                catch (ArgumentException) { }
            }
            if (!appearance.foreColor.IsEmpty) control.ForeColor = appearance.foreColor;
            if (appearance.font != null) control.Font = appearance.font;
        }
    }

    /// <summary>Holds the designer's image stream; the stand-in reads no images from it.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    /// <summary>The collection's images: none are read from the stream, so naming one has no effect.</summary>
    public class ImageCollectionImages
    {
        public void SetKeyName(int index, string name) { }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container)
        {
            Images = new ImageCollectionImages();
            ImageSize = new Size(16, 16);
            if (container != null) container.Add(this);
        }

        public ImageCollectionImages Images { get; private set; }
        public Size ImageSize { get; set; }
        public ImageCollectionStreamer ImageStream { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Skin choice: accepted and kept; the stand-in draws plain WinForms whatever the skin.</summary>
    public class UserLookAndFeel
    {
        public string SkinName { get; set; }
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}
