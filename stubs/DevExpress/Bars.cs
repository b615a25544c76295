// Stand-in for DevExpress XtraBars: bar items shown through a WinForms ContextMenuStrip, with the members SyriTor calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never }

    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A link of an item into a menu.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        internal BarItem Item { get; private set; }
    }

    public class BarItem : Component
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public BarItemVisibility Visibility { get; set; }

        public event ItemClickEventHandler ItemClick;

        internal virtual void OnClick()
        {
            if (ItemClick != null) ItemClick(this, new ItemClickEventArgs(this));
        }

        /// <summary>The menu entry of this item; null while Visibility hides it.</summary>
        internal virtual ToolStripItem CreateMenuItem()
        {
            if (Visibility == BarItemVisibility.Never) return null;
            ToolStripMenuItem menuItem = new ToolStripMenuItem(Caption);
            menuItem.Click += (s, e) => OnClick();
            return menuItem;
        }

        /// <summary>Menu entries for the links.</summary>
        internal static ToolStripItem[] CreateMenuItems(List<LinkPersistInfo> links)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            foreach (LinkPersistInfo link in links)
            {
                ToolStripItem item = link.Item.CreateMenuItem();
                if (item != null) items.Add(item);
            }
            return items.ToArray();
        }
    }

    /// <summary>A button item; with a DropDownControl it opens that menu under the mouse when clicked.</summary>
    public class BarButtonItem : BarItem
    {
        public PopupMenu DropDownControl { get; set; }

        internal override void OnClick()
        {
            base.OnClick();
            if (DropDownControl != null) DropDownControl.ShowPopup(Control.MousePosition);
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem() { LinksPersistInfo = new List<LinkPersistInfo>(); }

        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }

        internal override ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem menuItem = base.CreateMenuItem() as ToolStripMenuItem;
            if (menuItem != null) menuItem.DropDownItems.AddRange(CreateMenuItems(LinksPersistInfo));
            return menuItem;
        }
    }

    /// <summary>A popup menu of item links, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        private ContextMenuStrip strip;

        public PopupMenu(IContainer container)
        {
            LinksPersistInfo = new List<LinkPersistInfo>();
            if (container != null) container.Add(this);
        }

        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public bool ShowCaption { get; set; }

        /// <summary>Shows the menu at a screen point; the entries are built anew so captions and visibility are current.</summary>
        public void ShowPopup(Point screenPoint)
        {
            if (strip == null) strip = new ContextMenuStrip();
            while (strip.Items.Count > 0) strip.Items[0].Dispose();
            strip.Items.AddRange(BarItem.CreateMenuItems(LinksPersistInfo));
            strip.Show(screenPoint);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing && strip != null) strip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class BarDockControl : Control
    {
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            DockControls = new List<BarDockControl>();
            Items = new List<BarItem>();
            if (container != null) container.Add(this);
        }

        public List<BarDockControl> DockControls { get; private set; }
        public List<BarItem> Items { get; private set; }
        public Control Form { get; set; }
        public int MaxItemId { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>Accepts the designer's settings; the stand-in shows no application menu.</summary>
    public class ApplicationMenu : Component, ISupportInitialize
    {
        public ApplicationMenu(IContainer container) { if (container != null) container.Add(this); }

        public string Name { get; set; }
        public bool ShowRightPane { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
