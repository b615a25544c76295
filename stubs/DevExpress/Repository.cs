// Stand-in for DevExpress XtraEditors.Repository: the editors' Properties objects, with the members SyriTor calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings shared by all editors; a change is handed to the owning editor at once.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private bool allowFocused = true, readOnly, autoHeight = true;
        private BorderStyles borderStyle = BorderStyles.Default;

        public RepositoryItem()
        {
            Appearance = new AppearanceObject(a => OnChanged());
            LookAndFeel = new UserLookAndFeel();
        }

        /// <summary>Called by the owning editor to follow every change.</summary>
        internal Action Changed;

        public AppearanceObject Appearance { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public bool AllowFocused { get { return allowFocused; } set { allowFocused = value; OnChanged(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
        public bool AutoHeight { get { return autoHeight; } set { autoHeight = value; OnChanged(); } }
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }

        protected void OnChanged()
        {
            if (Changed != null) Changed();
        }

        public void BeginInit() { }
        public void EndInit() { OnChanged(); }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private bool hideSelection = true;

        public RepositoryItemTextEdit() { Mask = new MaskProperties(); }

        public int MaxLength { get { return maxLength; } set { maxLength = value; OnChanged(); } }
        public bool HideSelection { get { return hideSelection; } set { hideSelection = value; OnChanged(); } }
        public MaskProperties Mask { get; private set; }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
    }

    /// <summary>Settings of the editors with buttons (combo, spin, colour).</summary>
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit() { Buttons = new EditorButtonCollection(); }

        public EditorButtonCollection Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        internal RepositoryItemComboBox(ComboBox.ObjectCollection items) { Items = items; }

        public ComboBox.ObjectCollection Items { get; private set; }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode = PictureSizeMode.Clip;
        private string nullText;
        private Padding padding;

        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnChanged(); } }
        public string NullText { get { return nullText; } set { nullText = value; OnChanged(); } }
        public Padding Padding { get { return padding; } set { padding = value; OnChanged(); } }
        public bool ShowMenu { get; set; } = true;
        public Image InitialImage { get; set; }
        public bool AllowScrollViaMouseDrag { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly Control owner;

        internal RepositoryItemCheckEdit(Control owner) { this.owner = owner; }

        /// <summary>The check box's text (one value with CheckEdit.Text).</summary>
        public string Caption { get { return owner.Text; } set { owner.Text = value; } }
    }

    public class RepositoryItemColorEdit : RepositoryItemButtonEdit
    {
        public HorzAlignment ColorAlignment { get; set; }
        public bool ShowColorDialog { get; set; } = true;
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private bool isFloatValue = true;
        private decimal minValue, maxValue;

        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; OnChanged(); } }
        public decimal MinValue { get { return minValue; } set { minValue = value; OnChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnChanged(); } }
    }
}
