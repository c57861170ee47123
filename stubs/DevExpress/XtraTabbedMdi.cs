// DevExpress 的替代品（replacement），基于 Windows Forms：XtraTabbedMdiManager 在 MDI 客户区上方用标签页显示各个子窗体。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraTab;

namespace DevExpress.XtraTab
{
    public enum ClosePageButtonShowMode
    {
        Default, InTabControlHeader, InActiveTabPageHeader, InAllTabPageHeaders,
        InActiveTabPageAndTabControlHeader, InAllTabPagesAndTabControlHeader,
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraTabbedMdi
{
    public delegate void MdiTabPageEventHandler(object sender, MdiTabPageEventArgs e);

    public class MdiTabPageEventArgs : EventArgs
    {
        internal MdiTabPageEventArgs(XtraMdiTabPage page) { Page = page; }
        public XtraMdiTabPage Page { get; }
    }

    /// <summary>The tab of one MDI child.</summary>
    public class XtraMdiTabPage
    {
        internal XtraMdiTabPage(Form child) { MdiChild = child; }

        public Form MdiChild { get; }
        /// <summary>Header.ForeColor colours the tab's text.</summary>
        public PageAppearance Appearance { get; } = new PageAppearance();
    }

    /// <summary>
    /// Shows the MDI children of <see cref="MdiParent"/> as tabs above the MDI client area. Each child gets a tab
    /// with its Text and is shown maximized; choosing a tab activates its child, activating a child selects its tab,
    /// and closing a child removes its tab and raises <see cref="PageRemoved"/>.
    /// </summary>
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        readonly List<XtraMdiTabPage> pages = new List<XtraMdiTabPage>();
        Form parent;
        MdiClient client;
        MdiTabStrip strip;

        public XtraTabbedMdiManager(IContainer container) { container?.Add(this); }

        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }

        public Form MdiParent
        {
            get => parent;
            set
            {
                if (parent != null) parent.MdiChildActivate -= OnChildActivate;
                parent = value;
                if (parent != null) parent.MdiChildActivate += OnChildActivate;
                WatchClient();
            }
        }

        /// <summary>The page of the active child (null when there is none).</summary>
        public XtraMdiTabPage SelectedPage => pages.FirstOrDefault(p => p.MdiChild == parent?.ActiveMdiChild);

        public event MdiTabPageEventHandler PageRemoved;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() => WatchClient();

        internal IEnumerable<XtraMdiTabPage> Pages => pages;

        /// <summary>Children join the MDI client before they are shown: give them their tab then (once the parent is an MDI container).</summary>
        void WatchClient()
        {
            var found = parent?.Controls.OfType<MdiClient>().FirstOrDefault();
            if (found == null || found == client) return;
            client = found;
            client.ControlAdded += (s, e) => AddPage(e.Control as Form);
            foreach (var child in parent.MdiChildren) AddPage(child);
        }

        void OnChildActivate(object sender, EventArgs e)
        {
            WatchClient();
            AddPage(parent.ActiveMdiChild);
            strip?.Invalidate();
        }

        void AddPage(Form child)
        {
            if (child == null || child.IsDisposed || pages.Any(p => p.MdiChild == child)) return;
            if (strip == null)
            {
                strip = new MdiTabStrip(this);
                parent.Controls.Add(strip);
                FormDock.Arrange(parent);
            }
            var page = new XtraMdiTabPage(child);
            pages.Add(page);
            strip.Visible = true;
            strip.Invalidate();
            page.Appearance.Header.Changed += strip.Invalidate;
            child.TextChanged += (s, e) => strip.Invalidate();
            child.FormClosed += (s, e) => RemovePage(page);
            child.WindowState = FormWindowState.Maximized;
        }

        void RemovePage(XtraMdiTabPage page)
        {
            if (!pages.Remove(page)) return;
            strip.Visible = pages.Count > 0;
            strip.Invalidate();
            PageRemoved?.Invoke(this, new MdiTabPageEventArgs(page));
        }

        internal void Activate(XtraMdiTabPage page)
        {
            if (parent.ActiveMdiChild != page.MdiChild) page.MdiChild.Activate();
        }

        /// <summary>The InAll… modes put a close button on every tab, the InActive… ones on the active tab only.</summary>
        internal bool ShowsCloseButton(XtraMdiTabPage page)
        {
            var mode = ClosePageButtonShowMode.ToString();
            return mode.StartsWith("InAll") || mode.StartsWith("InActive") && page == SelectedPage;
        }
    }

    /// <summary>The row of tab headers, docked at the top of the MDI client area; the active child's tab is the selected one.</summary>
    internal class MdiTabStrip : Control
    {
        const int CloseSize = 14;
        readonly XtraTabbedMdiManager manager;

        internal MdiTabStrip(XtraTabbedMdiManager manager)
        {
            this.manager = manager;
            Dock = DockStyle.Top;
            DoubleBuffered = true;
            ResizeRedraw = true;
            Height = Font.Height + 10;
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Height = Font.Height + 10;
        }

        /// <summary>Each page with the bounds of its header, left to right.</summary>
        IEnumerable<(XtraMdiTabPage Page, Rectangle Bounds)> Headers()
        {
            int x = 2;
            foreach (var page in manager.Pages)
            {
                int width = TextRenderer.MeasureText(page.MdiChild.Text, Font).Width + 16 + (manager.ShowsCloseButton(page) ? CloseSize + 4 : 0);
                yield return (page, new Rectangle(x, 4, width, Height - 4));
                x += width + 2;
            }
        }

        static Rectangle CloseBox(Rectangle header) =>
            new Rectangle(header.Right - CloseSize - 4, header.Top + (header.Height - CloseSize) / 2, CloseSize, CloseSize);

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
            var selected = manager.SelectedPage;
            foreach (var (page, bounds) in Headers())
            {
                g.FillRectangle(page == selected ? SystemBrushes.Window : SystemBrushes.Control, bounds);
                g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width, bounds.Height - (page == selected ? 0 : 1));
                var color = page.Appearance.Header.ForeColor.IsEmpty ? SystemColors.ControlText : page.Appearance.Header.ForeColor;
                var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;
                bool close = manager.ShowsCloseButton(page);
                var text = new Rectangle(bounds.X + 8, bounds.Y, bounds.Width - 8 - (close ? CloseSize + 4 : 0), bounds.Height);
                TextRenderer.DrawText(g, page.MdiChild.Text, Font, text, color, flags);
                if (close) TextRenderer.DrawText(g, "×", Font, CloseBox(bounds), SystemColors.GrayText, flags | TextFormatFlags.HorizontalCenter);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            foreach (var (page, bounds) in Headers().ToList())
            {
                if (!bounds.Contains(e.Location)) continue;
                if (manager.ShowsCloseButton(page) && CloseBox(bounds).Contains(e.Location)) page.MdiChild.Close();
                else manager.Activate(page);
                return;
            }
        }
    }
}
