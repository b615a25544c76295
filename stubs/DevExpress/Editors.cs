// Stand-in for DevExpress XtraEditors (value editors): plain WinForms controls with the members SyriTor calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Common part of the editors: EditValueChanged, a tool tip, and a hosted WinForms control if any.</summary>
    public abstract class BaseEdit : UserControl
    {
        private static System.Windows.Forms.ToolTip toolTips;
        private string toolTip;
        private Control inner;

        protected BaseEdit()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        protected override Size DefaultSize { get { return new Size(100, 20); } }

        public event EventHandler EditValueChanged;

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                if (toolTips == null) toolTips = new System.Windows.Forms.ToolTip();
                toolTips.SetToolTip(this, value);
            }
        }

        public BorderStyles BorderStyle
        {
            get { return Item.BorderStyle; }
            set { Item.BorderStyle = value; }
        }

        internal abstract RepositoryItem Item { get; }

        protected void RaiseEditValueChanged()
        {
            if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
        }

        /// <summary>Fills the editor with a WinForms control whose key presses and text reach the editor's own events.</summary>
        internal void Host(Control inner)
        {
            this.inner = inner;
            inner.Dock = DockStyle.Fill;
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(inner);
        }

        /// <summary>Puts the Properties settings on the editor; called on every change of them.</summary>
        internal virtual void ApplyProperties()
        {
            SetStyle(ControlStyles.Selectable, Item.AllowFocused);
            AppearanceObject.Apply(this, Item.Appearance);
            if (inner != null) AppearanceObject.Apply(inner, Item.Appearance);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (inner == null) EditorPaint.DrawBorder(e.Graphics, ClientRectangle, Item.BorderStyle);
        }
    }

    /// <summary>Shows Image/EditValue scaled by Properties.SizeMode, or Properties.NullText when empty.</summary>
    public class PictureEdit : BaseEdit
    {
        private object editValue;

        public PictureEdit()
        {
            Properties = new RepositoryItemPictureEdit();
            Properties.Changed = ApplyProperties;
        }

        protected override Size DefaultSize { get { return new Size(100, 96); } }

        public RepositoryItemPictureEdit Properties { get; private set; }
        internal override RepositoryItem Item { get { return Properties; } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value)) return;
                editValue = value;
                Invalidate();
                RaiseEditValueChanged();
            }
        }

        public Image Image
        {
            get { return editValue as Image; }
            set { EditValue = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle area = ClientRectangle;
            Padding pad = Properties.Padding;
            area = new Rectangle(area.X + pad.Left, area.Y + pad.Top, area.Width - pad.Horizontal, area.Height - pad.Vertical);
            Image image = Image;
            if (image != null)
            {
                Rectangle bounds = ImageBounds(image.Size, area, Properties.SizeMode);
                if (area.Contains(bounds) || area.Width <= 0 || area.Height <= 0)
                {
                    e.Graphics.DrawImage(image, bounds);
                }
                else
                {
                    // Mono on X11 draws nothing of an image that overflows the editor, so the part
                    // inside is drawn through a bitmap of the editor's size.
                    using (Bitmap shown = new Bitmap(area.Width, area.Height))
                    {
                        using (Graphics g = Graphics.FromImage(shown))
                        {
                            g.DrawImage(image, bounds.X - area.X, bounds.Y - area.Y, bounds.Width, bounds.Height);
                        }
                        e.Graphics.DrawImage(shown, area.Location);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(Properties.NullText))
            {
                TextRenderer.DrawText(e.Graphics, Properties.NullText, Font, area, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
            base.OnPaint(e);
        }

        /// <summary>Where an image of the given size is drawn inside the area for each size mode (centred).</summary>
        internal static Rectangle ImageBounds(Size image, Rectangle area, PictureSizeMode mode)
        {
            float w = image.Width, h = image.Height;
            switch (mode)
            {
                case PictureSizeMode.Stretch:
                    return area;
                case PictureSizeMode.StretchHorizontal:
                    w = area.Width;
                    break;
                case PictureSizeMode.Zoom:
                case PictureSizeMode.Squeeze:
                    float scale = Math.Min(area.Width / w, area.Height / h);
                    if (mode == PictureSizeMode.Zoom || scale < 1)
                    {
                        w *= scale;
                        h *= scale;
                    }
                    break;
            }
            return new Rectangle(area.X + (int)((area.Width - w) / 2), area.Y + (int)((area.Height - h) / 2), (int)w, (int)h);
        }
    }

    /// <summary>A text editor: a control hosting a TextBox (it is not a TextBox itself).</summary>
    public class TextEdit : BaseEdit
    {
        internal readonly TextBox box = new TextBox();

        public TextEdit()
        {
            Properties = CreateProperties();
            Properties.Changed = ApplyProperties;
            box.TextChanged += (s, e) => RaiseEditValueChanged();
            Host(box);
            Height = box.PreferredHeight;
        }

        internal virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }

        public RepositoryItemTextEdit Properties { get; private set; }
        internal override RepositoryItem Item { get { return Properties; } }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public object EditValue
        {
            get { return box.Text; }
            set { box.Text = value == null ? "" : value.ToString(); }
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            box.ReadOnly = Properties.ReadOnly;
            box.AutoSize = Properties.AutoHeight;
            box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
            box.HideSelection = Properties.HideSelection;
            box.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                : Properties.BorderStyle == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            box.Multiline = true;
            box.ScrollBars = ScrollBars.Vertical;
        }

        internal override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemMemoEdit(); }
    }

    /// <summary>A drop-down list editor hosting a ComboBox; SelectedIndexChanged also fires when code sets the index.</summary>
    public class ComboBoxEdit : BaseEdit
    {
        internal readonly ComboBox combo = new ComboBox();

        /// <summary>The value, kept apart from the items as DevExpress keeps EditValue: a list-only editor still holds a value that is no item.</summary>
        private string value;

        /// <summary>Set while SetValue clears the selection before showing a value that is no item.</summary>
        private bool clearing;

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox(combo.Items);
            Properties.Changed = ApplyProperties;
            combo.SelectedIndexChanged += (s, e) => { if (clearing) return; if (combo.SelectedIndex >= 0) value = combo.Text; OnSelectedIndexChanged(e); RaiseEditValueChanged(); };
            combo.TextChanged += (s, e) => { if (combo.SelectedIndex < 0) RaiseEditValueChanged(); };
            Host(combo);
            Height = combo.PreferredHeight;
        }

        public RepositoryItemComboBox Properties { get; private set; }
        internal override RepositoryItem Item { get { return Properties; } }

        public event EventHandler SelectedIndexChanged;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }

        public int SelectedIndex
        {
            get { return combo.SelectedIndex; }
            set { combo.SelectedIndex = value < combo.Items.Count ? value : -1; }
        }

        public override string Text
        {
            get { return combo.SelectedIndex < 0 && combo.DropDownStyle == ComboBoxStyle.DropDownList ? value ?? "" : combo.Text; }
            set { SetValue(value); }
        }

        public object EditValue
        {
            get { return combo.SelectedItem ?? combo.Text; }
            set { SetValue(value); }
        }

        /// <summary>Selects the value among the items; a value that is no item is shown as text where the style allows.</summary>
        private void SetValue(object value)
        {
            this.value = value == null ? null : value.ToString();
            int index = value == null ? -1 : combo.Items.IndexOf(value);
            if (index < 0 && value != null) index = combo.FindStringExact(value.ToString());
            if (index >= 0 || combo.DropDownStyle == ComboBoxStyle.DropDownList) combo.SelectedIndex = index;
            else
            {
                // A value that is no item leaves no item selected, so picking any item afterwards is a change.
                clearing = true;
                combo.SelectedIndex = -1;
                clearing = false;
                combo.Text = value == null ? "" : value.ToString();
            }
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            combo.Enabled = !Properties.ReadOnly;
        }
    }

    /// <summary>A ComboBoxEdit listing the installed font families.</summary>
    public class FontEdit : ComboBoxEdit
    {
        public FontEdit()
        {
            foreach (FontFamily family in FontFamily.Families) combo.Items.Add(family.Name);
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
            Properties.Changed = () => AppearanceObject.Apply(this, Properties.Appearance);
        }

        public RepositoryItemCheckEdit Properties { get; private set; }
    }

    /// <summary>A colour swatch; a click opens a ColorDialog (its custom-colour part only with ShowColorDialog). ColorChanged fires whenever Color changes.</summary>
    public class ColorEdit : BaseEdit
    {
        private Color color = Color.Empty;

        public ColorEdit()
        {
            Properties = new RepositoryItemColorEdit();
            Properties.Changed = ApplyProperties;
        }

        public RepositoryItemColorEdit Properties { get; private set; }
        internal override RepositoryItem Item { get { return Properties; } }

        public event EventHandler ColorChanged;

        public Color Color
        {
            get { return color; }
            set
            {
                if (color == value) return;
                color = value;
                Invalidate();
                if (ColorChanged != null) ColorChanged(this, EventArgs.Empty);
                RaiseEditValueChanged();
            }
        }

        public object EditValue
        {
            get { return color; }
            set { Color = value is Color ? (Color)value : Color.Empty; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.ReadOnly) return;
            using (ColorDialog dialog = new ColorDialog { Color = color, AllowFullOpen = Properties.ShowColorDialog })
            {
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK) Color = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle swatch = new Rectangle(3, 3, Math.Max(0, Height - 6) * 2, Math.Max(0, Height - 6));
            if (Properties.ColorAlignment == HorzAlignment.Far) swatch.X = Width - swatch.Width - 3;
            else if (Properties.ColorAlignment == HorzAlignment.Center) swatch.X = (Width - swatch.Width) / 2;
            using (SolidBrush brush = new SolidBrush(color)) e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            base.OnPaint(e);
        }
    }

    /// <summary>A number editor hosting a NumericUpDown; the value is kept inside Properties.MinValue..MaxValue (0..0 = no limit).</summary>
    public class SpinEdit : BaseEdit
    {
        private readonly NumericUpDown spin = new NumericUpDown { Minimum = -1000000000, Maximum = 1000000000 };

        public SpinEdit()
        {
            Properties = new RepositoryItemSpinEdit();
            Properties.Changed = ApplyProperties;
            spin.ValueChanged += (s, e) => RaiseEditValueChanged();
            Host(spin);
            Height = spin.PreferredHeight;
        }

        public RepositoryItemSpinEdit Properties { get; private set; }
        internal override RepositoryItem Item { get { return Properties; } }

        public decimal Value
        {
            get { return spin.Value; }
            set { spin.Value = Math.Max(spin.Minimum, Math.Min(spin.Maximum, value)); }
        }

        public object EditValue
        {
            get { return spin.Value; }
            set { Value = value == null ? 0 : Convert.ToDecimal(value); }
        }

        public override string Text
        {
            get { return spin.Value.ToString("F" + spin.DecimalPlaces); }
            set
            {
                decimal d;
                if (decimal.TryParse(value, out d)) Value = d;
            }
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            bool unbounded = Properties.MinValue == 0 && Properties.MaxValue == 0;
            spin.Maximum = unbounded ? 1000000000 : Math.Max(Properties.MinValue, Properties.MaxValue);
            spin.Minimum = unbounded ? -1000000000 : Properties.MinValue;
            spin.DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
            spin.ReadOnly = Properties.ReadOnly;
        }
    }
}
