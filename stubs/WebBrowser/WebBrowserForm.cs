// 网页浏览器的替代品（stand-in）：不渲染网页，只显示交给它的网址。
using System.Windows.Forms;

namespace Torvoza.Eip.Controls
{
    public class WebBrowserForm : Torvoza.Controls.Form
    {
        public WebBrowserForm(string url)
        {
            Controls.Add(new Label() { Dock = DockStyle.Fill, Text = "网页浏览器替代品，不显示网页内容。" });
            Controls.Add(new TextBox() { Dock = DockStyle.Top, ReadOnly = true, Text = url });
        }
    }
}
