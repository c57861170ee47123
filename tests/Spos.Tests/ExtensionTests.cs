/*
 * xUnit tests that drive the program's main window through the TestHost base. Each test first
 * prepares data: head-office rows with ServerSql, local rows with LocalSql, files beside the exe,
 * or plugin assemblies built by Compile. It then shows or creates the main form and acts on it
 * through bar items, tree nodes, private members reached by reflection, and the event managers.
 * Finally it checks the forms, dialogs, captions and database rows that result. In every test that
 * uses Compile, it runs before ShowMainForm.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Dorvitec.Generic;
using Microsoft.CSharp;
using Torvoza.Common;
using Xunit;

namespace Spos.Tests
{
    public class ExtensionTests : TestHost
    {
        /// <summary>
        /// C# source for one plugin assembly. StockForm (ModuleID cpos) is expected in the tree,
        /// while SecretForm (NoSuchRight) is expected to be left out. ReceiveForm and
        /// Enhancement.PosForm name the module they replace in ReplaceModule. AddIn hides POS, adds
        /// a bar button and marks the form, and StatusListener copies EventValue into Form.Tag.
        /// Doubled quotes are verbatim-string escapes for a single quote.
        /// </summary>
        private const string Plugins = @"
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
namespace Torvoza.Plugin
{
    public class StockForm : Torvoza.Controls.Form, PluginManager.IPlugin
    {
        public StockForm() { Text = ""插件模块""; }
        public string ReplaceModule { get { return """"; } }
        public string ModuleID { get { return ""cpos""; } }
    }
    public class SecretForm : Torvoza.Controls.Form, PluginManager.IPlugin
    {
        public SecretForm() { Text = ""无权插件""; }
        public string ReplaceModule { get { return """"; } }
        public string ModuleID { get { return ""NoSuchRight""; } }
    }
    public class ReceiveForm : Torvoza.Controls.Form, PluginManager.IPlugin
    {
        public ReceiveForm() { Text = ""插件收货""; }
        public string ReplaceModule { get { return ""Torvoza.Eip.ShopReceiveForm""; } }
        public string ModuleID { get { return """"; } }
    }
}
namespace Enhancement
{
    public class PosForm : Torvoza.Controls.Form, PluginManager.IPlugin
    {
        public PosForm() { }
        public PosForm(Dorvitec.Main.SposMainForm mainForm, bool isCheckOrder) { }
        public string ReplaceModule { get { return ""Torvoza.Pos.PosForm""; } }
        public string ModuleID { get { return """"; } }
    }
    public class BusinessCenterForm : Torvoza.Eip.BusinessCenterForm { }
    public class AddIn : Torvoza.Eip.Interfaces.IAddBarItem
    {
        public void AddBarItem(Form form, Bar bar) { bar.AddItem(new BarButtonItem() { Caption = ""插件按钮"" }); }
        public void IsShowPOS(ref bool show) { show = false; }
        public void ExecAddIn(Form form) { form.AccessibleDescription = ""AddIn""; }
    }
    public class StatusListener : Torvoza.Eip.Interfaces.IMainFormStatusChanged
    {
        public void MainFormStatusChanged(Form form, BarManager barManager, Dictionary<string, object> values) { form.Tag = values[""EventValue""]; }
    }
}";

        /// <summary>
        /// Builds the source into a new Test&lt;guid&gt;.dll in folder, creating the folder if it
        /// is absent. It references Spos.exe and DevExpress.dll from the test Folder so the source
        /// can use the program's types. The GUID keeps repeated compiles into one folder from
        /// overwriting each other. Any compiler error fails the assertion with all errors joined by
        /// newlines. Returns the dll's full path.
        /// </summary>
        private static string Compile(string folder, string source)
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Test" + Guid.NewGuid().ToString("N") + ".dll");
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll",
                Path.Combine(Folder, "Spos.exe"), Path.Combine(Folder, "DevExpress.dll") }, file);
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            Assert.False(results.Errors.HasErrors, string.Join("\n", results.Errors.Cast<CompilerError>()));
            return file;
        }

        /// <summary>
        /// Display texts of the direct children of the first node, at any depth, whose ModuleName
        /// reads as moduleName. If no node matches, FindNodeByFieldValue gives null and the call
        /// throws instead of returning an empty array.
        /// </summary>
        private string[] Children(string moduleName)
        {
            return Tree.FindNodeByFieldValue("ModuleName", moduleName).Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetDisplayText("ModuleName")).ToArray();
        }

        [Fact]
        public void MessagesAreCountedRemindedReadAndSent()
        {
            ShowMainForm();
            object messageCenter = Get<object>(Form, "_MessageCenter");

            // Called by reflection so the unread count and the reminder are checked at once rather
            // than waited for.
            Invoke(messageCenter, "CheckMessage");
            Assert.Equal("发送消息(1)", BarItem("发送消息(1)").Text);
            Assert.Equal("您有1条新消息，请查收！", ((MessageManager.ReminderForm)Application.OpenForms["ReminderForm"]).Message);

            // Drives the message dialog when it opens: it selects the first message, presses
            // panel[0], puts recipient 9002 and the text into panel[2] and panel[3], and presses
            // panel[4]. The two row checks below expect the first press to have marked the message
            // read and the second to have sent it.
            OnDialog = form =>
            {
                ListView list = form.Controls.OfType<ListView>().Single();
                list.Items[0].Selected = true;
                Control[] panel = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.Cast<Control>().ToArray();
                ((Button)panel[0]).PerformClick();
                panel[2].Text = "9002";
                panel[3].Text = "收到";
                ((Button)panel[4]).PerformClick();
            };
            ClickBarItem("发送消息(1)");

            // Dialogs keeps the order seen: the message form's name first, then the confirmation
            // text. After sending, the caption loses its "(1)".
            Assert.Equal(new[] { "FormMessage", "消息已发送。" }, Dialogs);
            Assert.Equal("发送消息", Get<BarItem>(Form, "barButtonMessage").Caption);
            Assert.Equal(1, ServerQuery("SELECT 1 FROM Message WHERE ToUser = '9001' AND IsRead = 1").Rows.Count);
            Assert.Equal(1, ServerQuery("SELECT 1 FROM Message WHERE FromUser = '9001' AND ToUser = '9002' AND Content = '收到'").Rows.Count);
        }

        [Fact]
        public void MessageButtonIsHiddenWithoutRight()
        {
            // Without the UseMessage right, user 9002 gets neither the button nor a message center
            // object.
            ServerSql("DELETE FROM Rights WHERE UserID = '9002' AND ModuleID = 'UseMessage'");
            ShowMainForm(Settings("9002"));

            Assert.False(BarItem("发送消息").Available);
            Assert.Null(Get<object>(Form, "_MessageCenter"));
        }

        [Fact]
        public void ClosingAsksForDayBalanceOnlineAndOffline()
        {
            ShowMainForm();
            Answer = DialogResult.No;
            // Simulates a user closing the window by calling the private FormClosing handler, and
            // returns whether the close was cancelled. Answer No declines any question asked.
            Func<bool> close = () =>
            {
                FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.UserClosing, false);
                Invoke(Form, "FormMdiParent_FormClosing", Form, e);
                return e.Cancel;
            };

            // With MDI children still open, the close is not cancelled and no question is
            // recorded; Dialogs holds only one entry at the next check.
            Assert.False(close());
            foreach (Form child in Form.MdiChildren)
                child.Close();
            // Gives the closed children time to go before the next close attempt.
            DoEvents(300);
            // With no children left and no balance row for today, the day-balance question is
            // asked and No cancels the close.
            Assert.True(close());
            Assert.Equal(new[] { "当前渠道没做日结，是否选择退出？" }, Dialogs);
            // A server balance row for S001 dated today stops the question.
            ServerSql("INSERT INTO PosDayBalance VALUES ('S001', @p0, 0, @p0)", DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.False(close());

            // After the server stops and CheckOffline runs, the check is expected to use the local
            // PosDayBalance table, which takes a fifth value. One more question is asked offline
            // and none once the local row exists, giving two dialogs in all.
            StopServer();
            Invoke(Form, "CheckOffline");
            Assert.True(close());
            LocalSql("INSERT INTO PosDayBalance VALUES ('S001', @p0, 0, @p0, 1)", DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.False(close());
            Assert.Equal(2, Dialogs.Count);
        }

        [Fact]
        public void PluginFormsJoinTreeByRightAndReplaceModules()
        {
            // The assembly goes into the Plugins folder beside the exe.
            Compile(BesideExe("Plugins"), Plugins);
            ShowMainForm();

            Assert.Contains("插件模块", Children("辅助模块"));
            Assert.DoesNotContain("无权插件", Children("辅助模块"));
            Assert.Equal("Torvoza.Plugin.StockForm", OpenNode("插件模块").GetType().FullName);
            // Opening a plugin module is expected to colour the selected tab header blue.
            Assert.Equal(System.Drawing.Color.Blue, Get<DevExpress.XtraTabbedMdi.XtraTabbedMdiManager>(Form, "xtraTabbedMdiManager1").SelectedPage.Appearance.Header.ForeColor);
            // Opening 渠道收货 gives ReceiveForm, because its ReplaceModule names ShopReceiveForm.
            Assert.Equal("Torvoza.Plugin.ReceiveForm", OpenNode("渠道收货").GetType().FullName);
        }

        [Fact]
        public void AddInsExtendMenuPosCockpitAndStatus()
        {
            Compile(BesideExe("Plugins"), Plugins);
            ShowMainForm();

            Assert.True(BarItem("插件按钮").Available);
            // The caption with surrounding spaces is the POS button, which AddIn hides by setting
            // show to false.
            Assert.False(BarItem("  收银  ").Available);
            Assert.Equal("AddIn", Form.AccessibleDescription);
            CustomEventManager.OnMainFormStatusChanged(this, "状态改变");
            Assert.Equal("状态改变", Form.Tag);

            // The POS click handler and the cockpit item are expected to open the Enhancement
            // subclasses instead of the built-in forms.
            Invoke(Form, "barButtonPOS_ItemClick", null, null);
            Assert.Equal("Enhancement.PosForm", Form.ActiveMdiChild.GetType().FullName);
            ClickBarItem("驾驶舱");
            Assert.Equal("Enhancement.BusinessCenterForm", Form.ActiveMdiChild.GetType().FullName);
        }

        [Fact]
        public void ServerListedReportsInRangeOpenInReportForm()
        {
            // Compiled into Folder itself; only the file name is stored in the UIModule rows.
            string report = Path.GetFileName(Compile(Folder, "namespace Reports { public class SalesReport : Torvoza.Report.Core.BaseReport { } }"));
            // All three rows share the same file and type, and user 9001 gets the rights to all
            // three. Only 250001 is expected under 智能分析: 150001 differs in its ID and 250002 in
            // its last value, W instead of S.
            ServerSql("INSERT INTO UIModule VALUES (250001, 'SalesReport', '销售报表', @p0, 'Reports.SalesReport', 'S'), (150001, 'OldReport', '旧报表', @p0, 'Reports.SalesReport', 'S'), "
                + "(250002, 'WebReport', '网页报表', @p0, 'Reports.SalesReport', 'W')", report);
            ServerSql("INSERT INTO Rights VALUES ('9001', 'SalesReport'), ('9001', 'OldReport'), ('9001', 'WebReport')");
            ShowMainForm();

            Assert.Equal(new[] { "销售报表" }, Children("智能分析"));
            // A listed report opens wrapped in a FormReport whose title is the module name.
            Torvoza.Report.Core.FormReport form = Assert.IsType<Torvoza.Report.Core.FormReport>(OpenNode("销售报表"));
            Assert.Equal("Reports.SalesReport", form.Report.GetType().FullName);
            Assert.Equal("销售报表", form.Text);
        }

        [Fact]
        public void ExternalProgramsJoinTreeAndStart()
        {
            string marker;
            string script = MakeScript(out marker);
            // OtherExeList.xml lists one program by full path and alias. The alias is expected to
            // become a tree node, and opening it should run the script, which the test sees as the
            // marker file appearing.
            File.WriteAllText(BesideExe("OtherExeList.xml"), "<OtherExeList><Exe><FileFullName>" + script + "</FileFullName><Alias>外部程序</Alias></Exe></OtherExeList>");
            ShowMainForm();

            OpenNode("外部程序");

            Assert.True(WaitFor(() => File.Exists(marker)));
        }

        [Fact]
        public void EventsFromOtherModulesReachTheMainWindow()
        {
            ShowMainForm();
            // Children are closed first so that ActiveMdiChild afterwards is the form the events
            // open.
            foreach (Form child in Form.MdiChildren)
                child.Close();

            // The status event should set the ready caption and show the updating picture, which
            // are checked after DoEvents(300).
            EventManager.OnUpdateStatusBar(this, "正在下载", true);
            DoEvents(300);
            Assert.Equal("正在下载", Get<BarItem>(Form, "barStaticReady").Caption);
            Assert.True(Get<Label>(Form, "lblPicUpdaing").Visible);
            EventManager.OnOpenFormByTreeNodeText(this, "渠道收货", false);
            Assert.IsType<Torvoza.Eip.ShopReceiveForm>(Form.ActiveMdiChild);
            Form.OpenPosForm();
            Assert.IsType<Torvoza.Pos.PosForm>(Form.ActiveMdiChild);
        }

        [Fact]
        public void TerminalModeHidesFrameAndChildNodesAndShowsPad()
        {
            System.Collections.Specialized.NameValueCollection settings = Settings();
            // MiteNixMode=1 is expected to remove the frame and control box and hide VIP资料 while
            // 渠道收货 stays. It should also open FormInputWindows owned by the main form.
            settings["MiteNixMode"] = "1";
            ShowMainForm(settings);

            Assert.Equal(FormBorderStyle.None, Form.FormBorderStyle);
            Assert.False(Form.ControlBox);
            Assert.False(Tree.FindNodeByFieldValue("ModuleName", "VIP资料").Visible);
            Assert.True(Tree.FindNodeByFieldValue("ModuleName", "渠道收货").Visible);
            Assert.Same(Form, Application.OpenForms["FormInputWindows"].Owner);
        }

        [Fact]
        public void EveryLicenceKindRefuses()
        {
            CreateMainForm();

            // Each DogTypeEnum value is tried, and CheckDog must refuse for every one of them.
            foreach (DogTypeEnum dogType in Enum.GetValues(typeof(DogTypeEnum)))
            {
                GlobalObject.DogType = dogType;
                Assert.False(Dog.CheckDog("S001", "旗舰店", "9001", "张三"));
            }
        }

        [Fact]
        public void DongleWorkerReportsRefusalThatEndsTheProgram()
        {
            CreateMainForm();
            BackgroundWorker worker = Get<BackgroundWorker>(Form, "_BackWorderCheckDog");
            // A delegate built for the same form and method compares equal to the registered
            // handler, so -= detaches the form's own handler. That leaves only the recorder, so
            // the reported refusal is only captured.
            worker.ProgressChanged -= (ProgressChangedEventHandler)Delegate.CreateDelegate(typeof(ProgressChangedEventHandler), Form, "_BackWorderCheckDog_ProgressChanged");
            ProgressChangedEventArgs reported = null;
            worker.ProgressChanged += (s, e) => reported = e;
            GlobalObject.DogType = DogTypeEnum.DieCone;

            worker.RunWorkerAsync();

            Assert.True(WaitFor(() => reported != null));
            // Progress -1 signals the refusal. The expected text is what
            // CheckDogServerWrap.GetResourceString returns for any key other than MSG_KEEPTIMES.
            Assert.Equal(-1, reported.ProgressPercentage);
            Assert.Equal("未找到有效的加密狗授权，系统将退出。", reported.UserState);
        }
    }
}
