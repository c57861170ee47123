/*
 * Collects small UI and report helpers: a centred waiting-message form, an on-screen numeric
 * keypad kept as one instance per index, a set of print formats registered for caching, report
 * designer login values, the base locale for reports, and a form that hosts one report control.
 * The keypad sends keystrokes to whatever has focus and does not take focus itself when shown.
 * FormReport swaps its hosted report in place. Util.ResetBaseLocale reads ReportHelper.Locale, so
 * it has to run after that value is set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Dorvitec.Common
{
    /// <summary>
    /// 加载中提示窗体
    /// </summary>
    public class WaitingForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fills the whole form; ShowText writes straight into this label.
        /// </summary>
        private readonly Label _Label = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public WaitingForm()
        {
            Name = "WaitingForm";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // With no control box and a fixed border, the user cannot close or resize the form
            // from its title bar.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(280, 80);
            Controls.Add(_Label);
        }

        public string ShowText
        {
            get { return _Label.Text; }
            set { _Label.Text = value; }
        }
    }
}

namespace Dorvitec.Pos
{
    /// <summary>
    /// 触摸终端的屏幕小键盘，属于设置的窗体
    /// </summary>
    public class FormInputWindows : Form
    {
        /// <summary>
        /// One keypad per index. A keypad that has been disposed, for example by being closed, is
        /// replaced on the next request.
        /// </summary>
        private static readonly Dictionary<int, FormInputWindows> _Instances = new Dictionary<int, FormInputWindows>();

        private FormInputWindows()
        {
            Name = "FormInputWindows";
            Text = "键盘";
            TopMost = true;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            FlowLayoutPanel panel = new FlowLayoutPanel() { Dock = DockStyle.Fill };
            // "{BACKSPACE}" and "{ENTER}" are SendKeys codes. Their captions drop the braces, and
            // these multi-character keys get 100-pixel buttons instead of 48.
            foreach (string key in new string[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "{BACKSPACE}", "{ENTER}" })
            {
                // TabStop false keeps the buttons out of the tab order.
                Button button = new Button() { Text = key.Trim('{', '}'), Size = new Size(key.Length > 1 ? 100 : 48, 40), Tag = key, TabStop = false };
                // SendKeys.Send types into the active window. Because the keypad shows without
                // activation, that is the input form underneath.
                button.Click += (s, e) => SendKeys.Send((string)((Button)s).Tag);
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
            ClientSize = new Size(170, 300);
        }

        /// <summary>
        /// Returning true keeps the keypad from taking focus when it appears, so the caret stays in
        /// the owner's input control.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public static FormInputWindows GetInstance(int index)
        {
            FormInputWindows form;
            if (!_Instances.TryGetValue(index, out form) || form.IsDisposed)
                _Instances[index] = form = new FormInputWindows();
            return form;
        }

        public void SetParentForm(Form form, int index)
        {
            Owner = form;
            StartPosition = FormStartPosition.Manual;
            // Places the keypad 20 pixels inside the owner's right edge and 60 pixels above its
            // bottom, using the keypad's current size.
            Location = new Point(form.Right - Width - 20, form.Bottom - Height - 60);
        }
    }
}

namespace Dorvitec.Print
{
    public static class ModulePrint
    {
        /// <summary>
        /// Entries are "module/format" strings, so registering the same pair twice stores it once.
        /// </summary>
        private static readonly HashSet<string> _CachedReports = new HashSet<string>();

        /// <summary>
        /// 登记需要预先缓存的打印格式
        /// </summary>
        public static void CacheReport(string module, string format)
        {
            // The lock keeps registrations from different threads from altering the set at the
            // same time.
            lock (_CachedReports)
                _CachedReports.Add(module + "/" + format);
        }
    }
}

namespace Dorvitec.Report.Define
{
    /// <summary>
    /// 报表设计器的登录信息
    /// </summary>
    public static class ReportHelper
    {
        public static string Operator;
        public static string Locale;
        public static string WebUser;
        public static string WebPassword;
    }
}

namespace Dorvitec.Report.Generic
{
    public static class Util
    {
        /// <summary>
        /// Starts as the current UI culture, captured when the type is first used.
        /// </summary>
        public static System.Globalization.CultureInfo BaseLocale { get; private set; } = System.Globalization.CultureInfo.CurrentUICulture;

        /// <summary>
        /// 按 ReportHelper.Locale 重设报表的基础语言
        /// </summary>
        public static void ResetBaseLocale()
        {
            // A null or empty Locale falls back to the current UI culture. A name that is not a
            // known culture throws CultureNotFoundException.
            BaseLocale = string.IsNullOrEmpty(Dorvitec.Report.Define.ReportHelper.Locale) ? System.Globalization.CultureInfo.CurrentUICulture
                : new System.Globalization.CultureInfo(Dorvitec.Report.Define.ReportHelper.Locale);
        }
    }
}

namespace Torvoza.Report.Core
{
    /// <summary>
    /// 报表基类，报表程序集中的报表直接继承它
    /// </summary>
    public class BaseReport : UserControl
    {
    }

    /// <summary>
    /// 显示报表的窗体
    /// </summary>
    public class FormReport : DevExpress.XtraEditors.XtraForm
    {
        private BaseReport _Report;

        public FormReport()
        {
            Name = "FormReport";
        }

        public BaseReport Report
        {
            get { return _Report; }
            set
            {
                // The previous report is detached before the new one is docked, so only one report
                // fills the form. The new value must not be null, because it is docked right away.
                if (_Report != null)
                    Controls.Remove(_Report);
                _Report = value;
                _Report.Dock = DockStyle.Fill;
                Controls.Add(_Report);
            }
        }
    }
}
