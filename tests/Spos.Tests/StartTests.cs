using System.Linq;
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
    }
}
