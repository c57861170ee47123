// DevExpress 的替代品（replacement），基于 Windows Forms：XtraForm、XtraMessageBox、边框样式、外观设置与等待对话框。
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.Utils
{
    /// <summary>Font and text colour of a part of a control; <see cref="Changed"/> lets the owner repaint.</summary>
    public class AppearanceObject
    {
        Color foreColor;
        Font font;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        internal event Action Changed;

        public Color ForeColor { get => foreColor; set { foreColor = value; Changed?.Invoke(); } }
        public Font Font { get => font; set { font = value; Changed?.Invoke(); } }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
    }

    /// <summary>A small topmost window showing <see cref="Caption"/>; it appears at once and stays until Close().</summary>
    public class WaitDialogForm : Form
    {
        readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, BorderStyle = BorderStyle.FixedSingle };

        public WaitDialogForm() : this("") { }

        public WaitDialogForm(string caption)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ClientSize = new Size(260, 60);
            Controls.Add(label);
            Caption = caption;
            Show();
            Refresh();
        }

        public string Caption
        {
            get => label.Text;
            set { label.Text = value; Refresh(); }
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        /// <summary>
        /// Nothing in this stub applies this appearance to the form, unlike DevExpress, where it
        /// sets the form's colours and font.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Shows the standard Windows message box, not DevExpress's skinned one.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) =>
            MessageBox.Show(text, caption, buttons, icon, defaultButton);
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
}
