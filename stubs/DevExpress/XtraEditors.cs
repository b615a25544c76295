// Stand-in for DevExpress XtraEditors (forms, panels, labels, buttons): plain WinForms controls with the members SyriTor calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Style3D }

    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal }

    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, MiddleCenter, MiddleLeft }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    public enum LineLocation { Default, Bottom }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            Appearance = new AppearanceObject(a => AppearanceObject.Apply(this, a));
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance = new AppearanceObject(a => AppearanceObject.Apply(this, a));
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
    }

    /// <summary>A Panel with DevExpress border styles and appearance.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle = BorderStyles.Default;

        public PanelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            Appearance = new AppearanceObject(a => AppearanceObject.Apply(this, a));
        }

        public AppearanceObject Appearance { get; private set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            EditorPaint.DrawBorder(e.Graphics, ClientRectangle, borderStyle);
        }
    }

    /// <summary>A scroll bar of an XtraScrollableControl: Value and Enabled of the WinForms one.</summary>
    public class XtraScrollProperties
    {
        private readonly ScrollProperties inner;

        internal XtraScrollProperties(ScrollProperties inner) { this.inner = inner; }

        public int Value { get { return inner.Value; } set { inner.Value = Math.Max(inner.Minimum, Math.Min(inner.Maximum, value)); } }
        public bool Enabled { get { return inner.Enabled; } set { inner.Enabled = value; } }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            AutoScroll = true;
            Appearance = new AppearanceObject(a => AppearanceObject.Apply(this, a));
            HorizontalScroll = new XtraScrollProperties(base.HorizontalScroll);
            VerticalScroll = new XtraScrollProperties(base.VerticalScroll);
        }

        public AppearanceObject Appearance { get; private set; }
        public new XtraScrollProperties HorizontalScroll { get; private set; }
        public new XtraScrollProperties VerticalScroll { get; private set; }
    }

    /// <summary>A Label that sizes itself by LabelAutoSizeMode and aligns by Appearance.TextOptions.</summary>
    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles borderStyle = BorderStyles.Default;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            AutoSize = true;
            Appearance = new AppearanceObject(a =>
            {
                AppearanceObject.Apply(this, a);
                TextAlign = a.TextOptions.ToContentAlignment();
                FitHeight();
            });
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>Line settings are kept; the line shows only with LineVisible, which SyriTor never sets.</summary>
        public Color LineColor { get; set; }
        public LineLocation LineLocation { get; set; }
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.None;
            }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                // Leaving auto size keeps the size it gave for the text so far, as DevExpress does.
                if (AutoSize && value == LabelAutoSizeMode.None) Size = PreferredSize;
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitHeight(); }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitHeight(); }
        protected override void OnSizeChanged(EventArgs e) { base.OnSizeChanged(e); FitHeight(); }

        /// <summary>Vertical mode: the width stays, the height follows the wrapped text.</summary>
        private void FitHeight()
        {
            if (autoSizeMode != LabelAutoSizeMode.Vertical || Width <= 0) return;
            int h = TextRenderer.MeasureText(Text ?? "", Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            if (h > 0 && h != Height) Height = h;
        }
    }

    /// <summary>A Button with DevExpress image location, appearance and AllowFocus.</summary>
    public class SimpleButton : Button
    {
        private ImageLocation imageLocation = ImageLocation.Default;

        public SimpleButton()
        {
            Appearance = new AppearanceObject(a => AppearanceObject.Apply(this, a));
            LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }

        public bool AllowFocus
        {
            get { return GetStyle(ControlStyles.Selectable); }
            set { SetStyle(ControlStyles.Selectable, value); }
        }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                bool centre = value == ImageLocation.MiddleCenter;
                ImageAlign = centre ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
                TextImageRelation = centre ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
        }
    }

    internal static class EditorPaint
    {
        internal static void DrawBorder(Graphics g, Rectangle r, BorderStyles style)
        {
            if (style == BorderStyles.NoBorder || r.Width <= 0 || r.Height <= 0) return;
            if (style == BorderStyles.Style3D) ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
            else ControlPaint.DrawBorder(g, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
