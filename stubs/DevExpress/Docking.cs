// DevExpress 的替代品（replacement），基于 Windows Forms：DockManager 把 DockPanel（带标题、可拖宽的面板）停靠在窗体边上。
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    /// <summary>Values match System.Windows.Forms.DockStyle (Float = None).</summary>
    public enum DockingStyle { Float = 0, Top = 1, Bottom = 2, Left = 3, Right = 4, Fill = 5 }
    /// <summary>
    /// DevExpress also has AutoHide; this stub has only Visible and Hidden.
    /// </summary>
    public enum DockVisibility { Visible, Hidden }

    /// <summary>Puts its panels on <see cref="Form"/> when EndInit runs.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container) { container?.Add(this); }

        public Control Form { get; set; }
        public List<DockPanel> HiddenPanels { get; } = new List<DockPanel>();
        public BarManager MenuManager { get; set; }
        public List<string> TopZIndexControls { get; } = new List<string>();

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            foreach (var panel in HiddenPanels)
            {
                panel.Manager = this;
                panel.Attach();
            }
        }
    }

    /// <summary>
    /// A panel docked at an edge of the form under a small header showing its Text; docked left, its right edge
    /// can be dragged to resize it. <see cref="Visibility"/> shows or hides it.
    /// </summary>
    public class DockPanel : Panel
    {
        const int Edge = 4;
        DockVisibility visibility;
        bool resizing;

        public DockPanel()
        {
            Dock = DockingStyle.Left;
            ResizeRedraw = true;
            Padding = new Padding(0, HeaderHeight, Edge, 0);
        }

        public new DockingStyle Dock { get => (DockingStyle)base.Dock; set => base.Dock = (DockStyle)value; }
        public Guid ID { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }

        public DockVisibility Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                Visible = value == DockVisibility.Visible;
                Attach();
            }
        }

        internal DockManager Manager { get; set; }

        int HeaderHeight => Font.Height + 6;

        internal void Attach()
        {
            var form = Manager?.Form;
            if (form == null || Parent == form) return;
            form.Controls.Add(this);
            FormDock.Arrange(form);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            Padding = new Padding(0, HeaderHeight, Edge, 0);
            base.OnFontChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var header = new Rectangle(0, 0, Width - Edge, HeaderHeight);
            e.Graphics.FillRectangle(SystemBrushes.InactiveCaption, header);
            TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Inflate(header, -4, 0), SystemColors.InactiveCaptionText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Graphics.FillRectangle(SystemBrushes.ControlDark, Width - 1, 0, 1, Height);
        }

        /// <summary>
        /// Only a left-docked panel can be resized here, by its right edge; DevExpress lets docked
        /// panels on any side be resized.
        /// </summary>
        bool OnEdge(Point p) => Dock == DockingStyle.Left && p.X >= Width - Edge;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            resizing = e.Button == MouseButtons.Left && OnEdge(e.Location);
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (resizing) Width = Math.Max(Edge * 4, e.X + Edge / 2);
            Cursor = resizing || OnEdge(e.Location) ? Cursors.SizeWE : Cursors.Default;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            resizing = false;
            base.OnMouseUp(e);
        }
    }

    public class DockPanelOptions
    {
        /// <summary>
        /// Setting this draws no close button in this stub, whereas DevExpress shows one in the
        /// panel caption when it is true.
        /// </summary>
        public bool ShowCloseButton { get; set; }
    }

    /// <summary>The panel's client area: it fills its DockPanel below the header.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer() { Dock = DockStyle.Fill; }
    }
}
