/*
 * Checks startup: the globals and the navigation tree that follow from the server data and the
 * user's rights, the message shown when the server cannot be reached, and how tree nodes open
 * their modules. Opening goes through OpenNode, which double-clicks a tree node and returns the
 * active MDI child.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Dorvitec.Generic;
using Xunit;

namespace Spos.Tests
{
    public class StartTests : TestHost
    {
        [Fact]
        public void StartFillsGlobalsFromServerAndTreeFromRights()
        {
            // User 9002 has the POS right but not the receiving right, so the receiving node is
            // absent from the tree.
            ShowMainForm(Settings("9002"));

            GlobalDorvitec global = GlobalDorvitec.GlobalDorvitecObject;
            Assert.Equal("李四", global.UserName);
            Assert.True(global.RightListObject.IsHaveModuleRight("cpos"));
            Assert.False(global.RightListObject.IsHaveModuleRight("Crecive"));
            DevExpress.XtraTreeList.TreeList tree = Get<DevExpress.XtraTreeList.TreeList>(Form, "treeList1");
            Assert.Null(tree.FindNodeByFieldValue("ModuleName", "渠道收货"));
            Assert.NotNull(tree.FindNodeByFieldValue("ModuleName", "VIP资料"));
            Assert.Contains("渠道POS系统   (示例服饰有限公司)", Form.Text);
        }
    
        [Fact]
        public void StartEndsWithMessageWhenServerCannotBeReached()
        {
            StopServer();

            // When the server is down, CreateMainForm returns null and the only dialog is the
            // connection message.
            Assert.Null(CreateMainForm());
            Assert.Equal(new[] { "无法连接服务器，请检查网络或服务器地址。" }, Dialogs);
        }

        [Fact]
        public void TreeNodeOpensItsModuleOnceAndAgainAfterItsTabCloses()
        {
            ShowMainForm();

            Form first = OpenNode("渠道收货");
            Assert.IsType<Torvoza.Eip.ShopReceiveForm>(first);
            // A second double-click on the same node returns the window that is already open.
            Assert.Same(first, OpenNode("渠道收货"));
            first.Close();
            // The pump lets the closed window leave the MDI list before the node is opened again.
            DoEvents(300);
            Form second = OpenNode("渠道收货");
            Assert.IsType<Torvoza.Eip.ShopReceiveForm>(second);
            Assert.NotSame(first, second);
        }

        [Fact]
        public void WorkAreaModuleOpensInMainConsole()
        {
            ShowMainForm();

            Dorvitec.Windows.MainConsole console = Assert.IsType<Dorvitec.Windows.MainConsole>(OpenNode("退仓单"));
            // A work-area module is hosted inside a MainConsole, and the hosted form points back
            // at that console.
            Assert.IsType<Torvoza.Pos.FormScBackstore>(console.GetAreaWork);
            Assert.Same(console.GetAreaWork.MainConsole, console);
            Assert.Same(console, OpenNode("退仓单"));
            console.Close();
            DoEvents(300);
            Assert.NotSame(console, OpenNode("退仓单"));
        }

        [Fact]
        public void DialogModuleIsShownModal()
        {
            ShowMainForm();
            int children = Form.MdiChildren.Length;

            OpenNode("VIP修改密码");

            Assert.Contains("FormVipModifyPassword", Dialogs);
            // A modal module is recorded by name in Dialogs and adds no MDI child.
            Assert.Equal(children, Form.MdiChildren.Length);
        }
    }
}
