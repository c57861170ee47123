/*
 * Drives the main form's menu bar, toolbar, guide lists and shutdown commands through the TestHost
 * fixture. Each test first seeds the local or headquarters SQLite file, then calls ShowMainForm.
 * It then clicks bar items by caption, or raises private handlers by reflection, and checks which
 * MDI child became active. Channel options in the local store decide which buttons show and which
 * module opens first, and the user ID passed to Settings decides the rights. Confirmation boxes
 * are answered from Answer and recorded in Dialogs, so a test sets Answer before the click that
 * raises a box.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Dorvitec.Generic;
using Xunit;

namespace Spos.Tests
{
    public class MenuTests : TestHost
    {
        /// <summary>
        /// Selects the first item with this text and raises the protected Control.OnDoubleClick
        /// through reflection, because ListView has no public way to fire DoubleClick. First throws
        /// if no item matches. The 300 ms pump lets the handler open its window before the caller
        /// reads ActiveMdiChild.
        /// </summary>
        private static void DoubleClick(ListView list, string text)
        {
            list.Items.Cast<ListViewItem>().First(i => i.Text == text).Selected = true;
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
            DoEvents(300);
        }

        /// <summary>
        /// Column 0 reads the item's own text, since SubItems[0] is the item itself; higher columns
        /// read the later subitems.
        /// </summary>
        private static string[] Texts(ListView list, int column = 0)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        /// <summary>
        /// Both the cash register and the check-order window are PosForm children, told apart only
        /// by the CreateObjectInfo in Tag. Counting them shows whether a click reused a window or
        /// added one.
        /// </summary>
        private Form[] PosForms
        {
            get { return Form.MdiChildren.Where(f => f is Torvoza.Pos.PosForm).ToArray(); }
        }

        [Fact]
        public void PosOpensOnceCheckOrderBesideItAndPosEventUpdatesCount()
        {
            // The option row is written before ShowMainForm, so it is already in the store when
            // the form starts.
            LocalSql("INSERT INTO ChannelOptions VALUES ('S001', 'Cust_CheckOrderTopNavigation', '1')");
            ShowMainForm();
            Form pos = Assert.Single(PosForms);

            // The caption's surrounding spaces are part of the item text, and BarItem compares
            // Text exactly.
            ClickBarItem("  收银  ");
            // A second click on the cash register must reuse the open window rather than add one.
            Assert.Same(pos, Assert.Single(PosForms));
            ClickBarItem("核销订单");
            // Single over the other POS forms proves the check-order click added exactly one
            // window.
            Assert.Equal("CheckOrder", ((CreateObjectInfo)PosForms.Single(f => f != pos).Tag).TypeAlias);

            // One check row with no dealed flag is added, and the form's private
            // UpdateNotDealBillCount handler is then called directly. This avoids waiting for
            // whatever normally raises it, and the status caption must then show a count of 1.
            LocalSql("INSERT INTO PosCheck (CheckID, ShopID, Manual_ID, Customer_ID) VALUES ('C1', 'S001', 'M1', '9001')");
            ((EventHandler)typeof(Torvoza.Pos.PosForm).GetField("UpdateNotDealBillCount", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pos))(pos, EventArgs.Empty);
            Assert.Equal("未上传核销单数:1", Get<BarItem>(Form, "barStaticUnUploadQty").Caption);
        }

        [Fact]
        public void ShopTypeOneHidesPosAndStartsWithCheckOrder()
        {
            LocalSql("INSERT INTO ChannelOptions VALUES ('S001', 'Cust_Type', '1')");
            ShowMainForm();

            // Available is the ToolStripItem flag, so this checks the item is hidden rather than
            // merely disabled.
            Assert.False(BarItem("  收银  ").Available);
            Assert.True(BarItem("核销订单").Available);
            Assert.Equal("CheckOrder", ((CreateObjectInfo)Assert.Single(PosForms).Tag).TypeAlias);
        }

        [Fact]
        public void ButtonsWithoutRightAreHidden()
        {
            // User 9002 is seeded with fewer module rights than the default user 9001.
            ShowMainForm(Settings("9002"));

            // The caption is passed as the assertion message, so a failure names the button.
            foreach (string caption in new[] { "核销订单", "智能补货", "店长看板", "驾驶舱" })
                Assert.False(BarItem(caption).Available, caption);
            Assert.True(BarItem("  收银  ").Available);
        }

        [Fact]
        public void GuideListsTheNodeModulesAndOpensTheDoubleClickedOne()
        {
            ShowMainForm();

            ClickBarItem("终端物流");
            // The guide viewer holds exactly one ListView. The same list object is read again
            // after the next click, so the viewer must refill it in place.
            ListView guide = Assert.IsType<Dorvitec.Main.FormGuideViewer>(Form.ActiveMdiChild).Controls.OfType<ListView>().Single();
            Assert.Contains("渠道收货", Texts(guide));
            DoubleClick(guide, "渠道收货");
            Assert.IsType<Torvoza.Eip.ShopReceiveForm>(Form.ActiveMdiChild);

            ClickBarItem("辅助模块");
            Assert.Contains("订金单列表", Texts(guide));
            // The auxiliary node lists only its own modules, not the retail order or POS entries
            // reachable elsewhere.
            Assert.DoesNotContain("智能补货", Texts(guide));
            Assert.DoesNotContain("POS", Texts(guide));
        }

        [Fact]
        public void RetailOrderButtonOpensRetailOrder()
        {
            ShowMainForm();

            ClickBarItem("智能补货");

            Assert.IsType<Dorvitec.PosOne.FormRetailOrder>(Form.ActiveMdiChild);
        }

        [Fact]
        public void CockpitListsUnpostedBillsAndOpensTheirModule()
        {
            // 总部没有采购收货的类型列时导航树里没有该模块，查找会经过外部程序的节点
            ServerSql("DROP TABLE ShopTin");
            // Bill CS0001 is dated today so the cockpit lists it. QS0001 is not inserted here, so
            // it comes from the server's seed data.
            ServerSql("INSERT INTO Bill VALUES ('CS0001', '渠道采购收货', 'S001', date('now', 'localtime'), date('now', 'localtime'), 0, 0)");
            // BesideExe registers the file for deletion in Dispose. /bin/true gives the
            // external-program node a command that exits without doing anything.
            System.IO.File.WriteAllText(BesideExe("OtherExeList.xml"), "<OtherExeList><Exe><FileFullName>/bin/true</FileFullName><Alias>外部程序</Alias></Exe></OtherExeList>");
            ShowMainForm();

            ClickBarItem("驾驶舱");
            Form center = Form.ActiveMdiChild;
            ListView bills = Assert.IsType<Torvoza.Eip.BusinessCenterForm>(center).Controls.OfType<ListView>().Single();
            // CS0001 is listed before QS0001.
            Assert.Equal(new[] { "CS0001", "QS0001" }, Texts(bills));
            DoubleClick(bills, "CS0001");
            // CS0001's module is absent from the tree because ShopTin was dropped, so the
            // double-click leaves the cockpit active.
            Assert.Same(center, Form.ActiveMdiChild);
            DoubleClick(bills, "QS0001");
            Assert.IsType<Torvoza.Eip.ShopReceiveForm>(Form.ActiveMdiChild);
        }

        [Fact]
        public void WebLinksOpenBrowserWithComputedAddress()
        {
            // "right" is quoted because RIGHT is an SQLite keyword.
            LocalSql("INSERT INTO \"right\" VALUES ('9001', 'pw')");
            System.IO.File.Copy(System.IO.Path.Combine(Folder, "Torvoza.WebBrowser.dll"), BesideExe("Torvoza.WebBrowser.dll"), true);
            ShowMainForm();
            // The expected password is computed with the same encryption call the program uses, so
            // the test holds no cipher text of its own.
            string password = GenericObject.EncryptEx("pw", "ENCRYPT_KEY_PLACEHOLDER");

            ClickBarItem("店长看板");
            Assert.Equal("http://localhost/board/auth/logon?u=9001&p=" + password, Form.ActiveMdiChild.Controls.OfType<TextBox>().Single().Text);

            ToolStripDropDownItem links = (ToolStripDropDownItem)BarItem("网页浏览器(&I)");
            // The drop-down holds exactly these two links, in this order; index 1 below is the
            // second link.
            Assert.Equal(new[] { "店长看板", "公司主页" }, links.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            links.DropDownItems[1].PerformClick();
            DoEvents(300);
            Assert.Equal("http://localhost/home", Form.ActiveMdiChild.Controls.OfType<TextBox>().Single().Text);
            Assert.Equal("公司主页", Form.ActiveMdiChild.Text);
        }

        [Fact]
        public void WebLinksAreHiddenOffline()
        {
            ShowMainForm();
            StopServer();
            Invoke(Form, "CheckOffline");

            Invoke(Form, "SetIEList");

            // Never, not just Hidden, is expected once the form has seen the server go away.
            Assert.Equal(BarItemVisibility.Never, Get<BarItem>(Form, "barSubItemIElist").Visibility);
        }

        [Fact]
        public void ToolbarTogglesGuideShowsAboutAndClosesWindow()
        {
            ShowMainForm();
            DevExpress.XtraBars.Docking.DockPanel panel = Get<DevExpress.XtraBars.Docking.DockPanel>(Form, "dockPanelGuid");

            // The handler ignores its sender and arguments, so two nulls suffice. Each call
            // toggles the guide panel.
            Invoke(Form, "barButtonBrowse_ItemClick", null, null);
            Assert.Equal(DevExpress.XtraBars.Docking.DockVisibility.Visible, panel.Visibility);
            Invoke(Form, "barButtonBrowse_ItemClick", null, null);
            Assert.Equal(DevExpress.XtraBars.Docking.DockVisibility.Hidden, panel.Visibility);

            ClickBarItem("关于(&H)");
            // The about box has no msgbox_text field, so the dialog timer records its form name.
            Assert.Equal(new[] { "FormAboutPos" }, Dialogs);

            bool closing = false;
            // The handler cancels the close so the form survives until Dispose, and the flag
            // proves the exit click reached FormClosing.
            Form.FormClosing += (s, e) => { closing = true; e.Cancel = true; };
            Answer = DialogResult.No;
            // A day-balance row for today is put on the server before the exit click, and any
            // confirmation that click raises is answered No.
            ServerSql("INSERT INTO PosDayBalance VALUES ('S001', @p0, 0, @p0)", DateTime.Today.ToString("yyyy-MM-dd"));
            ClickBarItem("退出(&X)");
            Assert.True(closing);
        }

        [Fact]
        public void RestartAndShutdownAskFirst()
        {
            ServerSql("UPDATE Options SET Value = '1' WHERE Name = 'ShutdownWhenCloseApp'");
            System.Collections.Specialized.NameValueCollection settings = Settings();
            // MiteNixMode is changed only for this form, on a copy of the default settings.
            settings["MiteNixMode"] = "1";
            ShowMainForm(settings);
            Answer = DialogResult.No;

            ClickBarItem("重新登录(&R)");
            ClickBarItem("退出(&X)");

            // Both prompts are recorded in order, and answering No to each leaves the form
            // visible.
            Assert.Equal(new[] { "确定重新登录吗？", "确定退出系统并关闭计算机吗？" }, Dialogs);
            Assert.True(Form.Visible);
        }
    }
}
