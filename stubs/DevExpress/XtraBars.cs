// DevExpress 的替代品（replacement），基于 Windows Forms：BarManager 把各个 Bar 摆成窗体上的 ToolStrip，每个 BarItem 链接都是真正的 ToolStripItem。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTabbedMdi;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom }
    public enum BarCanDockStyle { All, Bottom }
    public enum BarItemVisibility { Always, Never }
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph }
    [Flags] public enum BarLinkUserDefines { None = 0, PaintStyle = 1 }
    public enum BarStaticItemSize { Content, None, Spring }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        internal ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    /// <summary>
    /// Lays its bars out on <see cref="Form"/> when EndInit runs: top bars become ToolStrips in DockRow order
    /// (row 0 on top), bottom bars ToolStrips at the bottom and <see cref="StatusBar"/> a StatusStrip below them.
    /// </summary>
    public class BarManager : Component, ISupportInitialize
    {
        bool laidOut;

        public BarManager(IContainer container) { container?.Add(this); }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public DockManager DockManager { get; set; }
        public Control Form { get; set; }
        public ImageList Images { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            if (laidOut || Form == null) return;
            laidOut = true;
            foreach (var item in Items) item.Manager = this;
            Form.SuspendLayout();
            // The strip added last docks first, i.e. outermost: so add the status bar last and row 0 after row 1.
            foreach (var bar in Bars.Where(b => b == StatusBar || b.DockStyle != BarDockStyle.None)
                                    .OrderBy(b => b == StatusBar).ThenByDescending(b => b.DockRow))
                Form.Controls.Add(bar.CreateStrip(this));
            FormDock.Arrange(Form);
            Form.ResumeLayout();
        }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        ToolStrip strip;
        BarManager manager;

        /// <summary>Adds the item at the end of the bar, also after the layout (plug-ins add their items so).</summary>
        public void AddItem(BarItem item)
        {
            LinksPersistInfo.Add(new LinkPersistInfo(item));
            if (strip != null) item.AddLink(manager, strip, false, null);
        }

        internal ToolStrip CreateStrip(BarManager manager)
        {
            this.manager = manager;
            bool status = this == manager.StatusBar;
            strip = status ? new StatusStrip { SizingGrip = false } : new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            strip.Text = Text;
            strip.Dock = status || DockStyle == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : System.Windows.Forms.DockStyle.Top;
            foreach (var info in LinksPersistInfo) info.AddLink(manager, strip);
            return strip;
        }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
    }

    /// <summary>One entry of a bar's or sub item's link list, as the designer writes it.</summary>
    public class LinkPersistInfo
    {
        readonly BarItem item;
        readonly bool beginGroup;
        readonly BarItemPaintStyle? paintStyle;

        public LinkPersistInfo(BarItem item) : this(item, false) { }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            this.item = item;
            this.beginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle)
            : this(userDefines, item, "", false, true, true, 0, null, paintStyle) { }

        /// <summary>Key tip, most-recently-used flag, visibility, width and glyph of the link are accepted and ignored.</summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string keyTip, bool beginGroup,
            bool mostRecentlyUsed, bool visible, int width, Image glyph, BarItemPaintStyle paintStyle)
            : this(item, beginGroup)
        {
            if ((userDefines & BarLinkUserDefines.PaintStyle) != 0) this.paintStyle = paintStyle;
        }

        internal void AddLink(BarManager manager, ToolStrip owner) => item.AddLink(manager, owner, beginGroup, paintStyle);
    }

    /// <summary>The place of an item on one bar or drop-down: a ToolStripItem, with a separator before it when it begins a group.</summary>
    public class BarItemLink
    {
        readonly BarItem item;
        BarItemPaintStyle? userPaintStyle;

        internal BarItemLink(BarItem item, ToolStripItem toolItem, ToolStripSeparator separator, BarItemPaintStyle? userPaintStyle)
        {
            this.item = item;
            ToolItem = toolItem;
            Separator = separator;
            this.userPaintStyle = userPaintStyle;
        }

        internal ToolStripItem ToolItem { get; }
        internal ToolStripSeparator Separator { get; }

        /// <summary>Caption: text only; CaptionGlyph and Standard: text and image. Unset, the item's PaintStyle applies.</summary>
        public BarItemPaintStyle UserPaintStyle
        {
            get => userPaintStyle ?? item.PaintStyle;
            set { userPaintStyle = value; Apply(); }
        }

        internal void Apply()
        {
            var tool = ToolItem;
            tool.Text = item.Caption;
            tool.Image = item.Image;
            tool.DisplayStyle = UserPaintStyle == BarItemPaintStyle.Caption ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
            tool.Enabled = item.Enabled;
            tool.Tag = item.Tag;
            tool.Available = item.Visibility != BarItemVisibility.Never;
            if (Separator != null) Separator.Available = tool.Available;
            var look = item.ItemAppearance.Normal;
            if (look.Options.UseForeColor) tool.ForeColor = look.ForeColor;
            if (look.Options.UseFont && look.Font != null) tool.Font = look.Font;
        }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    /// <summary>
    /// A command shown through its links. Its settings take effect on every link whenever they are set,
    /// and a click on any link raises <see cref="ItemClick"/> with this item.
    /// </summary>
    public abstract class BarItem : Component
    {
        readonly List<BarItemLink> links = new List<BarItemLink>();
        BarManager manager;
        string caption;
        Image glyph, indexImage;
        int imageIndex = -1;
        bool enabled = true;
        object tag;
        BarItemVisibility visibility;
        BarItemPaintStyle paintStyle;

        protected BarItem() { Links = links.AsReadOnly(); }

        public IList<BarItemLink> Links { get; }
        public string Name { get; set; }
        public int Id { get; set; }
        public Image LargeGlyph { get; set; }
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();

        public string Caption { get => caption; set { caption = value; Update(); } }
        public Image Glyph { get => glyph; set { glyph = value; Update(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; indexImage = null; Update(); } }
        public bool Enabled { get => enabled; set { enabled = value; Update(); } }
        public object Tag { get => tag; set { tag = value; Update(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Update(); } }
        public BarItemPaintStyle PaintStyle { get => paintStyle; set { paintStyle = value; Update(); } }

        public event ItemClickEventHandler ItemClick;

        /// <summary>Repaints the item's links at once.</summary>
        public void Refresh()
        {
            foreach (var link in links)
            {
                link.ToolItem.Invalidate();
                link.ToolItem.Owner?.Update();
            }
        }

        internal BarManager Manager
        {
            get => manager;
            set { manager = value; indexImage = null; Update(); }
        }

        /// <summary>Glyph, or else image ImageIndex of the manager's Images.</summary>
        internal Image Image
        {
            get
            {
                var images = manager?.Images?.Images;
                if (glyph == null && indexImage == null && images != null && imageIndex >= 0 && imageIndex < images.Count)
                    indexImage = images[imageIndex];
                return glyph ?? indexImage;
            }
        }

        /// <summary>The ToolStripItem for a new link: <paramref name="owner"/> is a ToolStrip, a StatusStrip or a drop-down.</summary>
        internal abstract ToolStripItem CreateToolItem(ToolStrip owner);

        internal void AddLink(BarManager owningManager, ToolStrip owner, bool beginGroup, BarItemPaintStyle? userPaintStyle)
        {
            if (manager == null && owningManager != null) Manager = owningManager;
            var tool = CreateToolItem(owner);
            var separator = beginGroup && owner.Items.Count > 0 ? new ToolStripSeparator() : null;
            var link = new BarItemLink(this, tool, separator, userPaintStyle);
            if (separator != null) owner.Items.Add(separator);
            owner.Items.Add(tool);
            tool.Click += (s, e) => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
            links.Add(link);
            link.Apply();
        }

        void Update()
        {
            foreach (var link in links) link.Apply();
        }
    }

    public class BarButtonItem : BarItem
    {
        internal override ToolStripItem CreateToolItem(ToolStrip owner) =>
            owner is ToolStripDropDown ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
    }

    /// <summary>Shown like a BarButtonItem.</summary>
    public class BarLargeButtonItem : BarButtonItem { }

    /// <summary>A text (and image) label; on the status bar AutoSize Spring fills the free room and None keeps <see cref="Width"/>.</summary>
    public class BarStaticItem : BarItem
    {
        public BorderStyles Border { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public BarStaticItemSize AutoSize { get; set; }
        public int Width { get; set; }

        internal override ToolStripItem CreateToolItem(ToolStrip owner)
        {
            if (owner is ToolStripDropDown) return new ToolStripMenuItem();
            if (!(owner is StatusStrip)) return new ToolStripLabel();
            var label = new ToolStripStatusLabel { Spring = AutoSize == BarStaticItemSize.Spring, TextAlign = ContentAlignment.MiddleLeft };
            if (AutoSize == BarStaticItemSize.None)
            {
                label.AutoSize = false;
                label.Width = Width;
            }
            return label;
        }
    }

    /// <summary>A drop-down button whose drop-down holds the links of <see cref="LinksPersistInfo"/> and the items given to <see cref="AddItem"/>.</summary>
    public class BarSubItem : BarItem
    {
        readonly List<BarItem> addedItems = new List<BarItem>();

        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public void AddItem(BarItem item)
        {
            addedItems.Add(item);
            foreach (var link in Links) item.AddLink(Manager, ((ToolStripDropDownItem)link.ToolItem).DropDown, false, null);
        }

        internal override ToolStripItem CreateToolItem(ToolStrip owner)
        {
            var tool = owner is ToolStripDropDown ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            foreach (var info in LinksPersistInfo) info.AddLink(Manager, tool.DropDown);
            foreach (var item in addedItems) item.AddLink(Manager, tool.DropDown, false, null);
            return tool;
        }
    }

    /// <summary>A drop-down button; its list of MDI children is left empty in this replacement.</summary>
    public class BarMdiChildrenListItem : BarSubItem { }

    /// <summary>A drop-down button; its list of toolbars is left empty in this replacement.</summary>
    public class BarToolbarsListItem : BarSubItem { }

    /// <summary>Kept for the designer code: the strips dock on the form themselves, so this control stays hidden and takes no room.</summary>
    public class BarDockControl : Control
    {
        public BarDockControl() { Visible = false; }
    }

    /// <summary>
    /// Orders the form's children for docking, which runs from the last child to the first: the bar strips
    /// (appended) end outermost, then the dock panels, the MDI tab strip, and the MDI client fills the rest.
    /// </summary>
    internal static class FormDock
    {
        internal static void Arrange(Control form)
        {
            form.SuspendLayout();
            foreach (var panel in form.Controls.OfType<DockPanel>().ToList()) panel.BringToFront();
            foreach (var tabs in form.Controls.OfType<MdiTabStrip>().ToList()) tabs.BringToFront();
            foreach (var client in form.Controls.OfType<MdiClient>().ToList()) client.BringToFront();
            form.ResumeLayout();
        }
    }
}
