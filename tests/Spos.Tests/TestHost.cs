/*
 * Gives every test a fresh environment. xUnit builds one instance per test and disposes it
 * afterwards. The constructor makes a temporary work folder, picks a free loopback port, starts
 * HqServer.exe under mono on its own hq.db, and builds local.db from LocalStore.sql. A WinForms
 * timer records each modal form and answers it from Answer. Tests then create the main form
 * through the program's own start path and reach its private members by reflection. Dispose stops
 * the form's background work, clears static event subscriptions and offline flags, stops the
 * server, and deletes the folder and any files placed beside the executable. Parallel runs are
 * disabled because the tests share static state, the open-form list and files beside the
 * executable.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Dorvitec.Main;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Spos.Tests
{
    /// <summary>
    /// 为每个测试启动总部替代服务器（新数据文件）并准备新的本地库
    /// </summary>
    public abstract class TestHost : IDisposable
    {
        /// <summary>
        /// The test output folder, which holds HqServer.exe, LocalStore.sql and the other files
        /// tests copy from.
        /// </summary>
        protected static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A GUID in the name keeps each test's databases apart.
        /// </summary>
        private readonly string _Work = Path.Combine(Path.GetTempPath(), "spos-test-" + Guid.NewGuid().ToString("N"));
        private readonly int _Port;
        private Process _Server;
        /// <summary>
        /// A WinForms timer, so its ticks run on the UI thread while tests pump messages with
        /// DoEvents.
        /// </summary>
        private readonly Timer _DialogTimer = new Timer() { Interval = 100 };
        /// <summary>
        /// Remembers forms already handled, so a form whose answer is still pending is not recorded
        /// twice.
        /// </summary>
        private readonly HashSet<Form> _Answered = new HashSet<Form>();
        protected SposMainForm Form;

        /// <summary>
        /// 模态窗体出现时的处理：记录消息框的文字（其他窗体记名称），按 Answer 回答后关闭
        /// </summary>
        protected readonly List<string> Dialogs = new List<string>();
        protected DialogResult Answer = DialogResult.OK;
        /// <summary>
        /// Called for modal forms that are not message boxes, before their DialogResult is set.
        /// </summary>
        protected Action<Form> OnDialog;

        protected TestHost()
        {
            Directory.CreateDirectory(_Work);
            // Port 0 lets the system choose a free port. The listener is closed straight away so
            // the server can bind to that port.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            StartServer();
            LocalSql(File.ReadAllText(Path.Combine(Folder, "LocalStore.sql")));
            _DialogTimer.Tick += (s, e) =>
            {
                // The list is copied first because answering closes forms and changes OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !_Answered.Contains(f)).ToArray())
                {
                    _Answered.Add(form);
                    // Only message boxes have this private field, so its presence decides between
                    // recording the text and recording the form name.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Dialogs.Add(text != null ? (string)text.GetValue(form) : form.Name);
                    // 在定时器事件之外处理，窗体里再弹出的消息框也能被回答
                    form.BeginInvoke((Action)(() =>
                    {
                        if (text == null)
                            OnDialog?.Invoke(form);
                        // Setting DialogResult on a modal form ends its ShowDialog.
                        form.DialogResult = Answer;
                    }));
                }
            };
            _DialogTimer.Start();
        }

        protected string ServerUrl { get { return "http://127.0.0.1:" + _Port + "/"; } }

        protected void StartServer()
        {
            // The server takes the port and the database path. A restart reuses the same hq.db, so
            // data written before StopServer is still there afterwards.
            _Server = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\"", Path.Combine(Folder, "HqServer.exe"), _Port, Path.Combine(_Work, "hq.db")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the server prints its first line, so no request is sent before it is
            // listening.
            Assert.StartsWith("HqServer listening", _Server.StandardOutput.ReadLine());
        }

        protected void StopServer()
        {
            // The HasExited check lets Dispose stop a server that a test already stopped.
            if (!_Server.HasExited)
                _Server.Kill();
            _Server.WaitForExit();
        }

        /// <summary>
        /// 直接修改总部替代服务器的数据
        /// </summary>
        protected void ServerSql(string sql, params object[] args)
        {
            Sql(Path.Combine(_Work, "hq.db"), sql, args);
        }

        protected DataTable ServerQuery(string sql, params object[] args)
        {
            return Sql(Path.Combine(_Work, "hq.db"), sql, args);
        }

        /// <summary>
        /// 直接读写本地脱机库
        /// </summary>
        protected DataTable LocalSql(string sql, params object[] args)
        {
            return Sql(Path.Combine(_Work, "local.db"), sql, args);
        }

        private static DataTable Sql(string file, string sql, object[] args)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + file))
            {
                conn.Open();
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                DataTable dt = new DataTable();
                new SqliteDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 终端设置：渠道 S001、用户 9001
        /// </summary>
        protected NameValueCollection Settings(string userID = "9001")
        {
            return new NameValueCollection()
            {
                { "ServerUrl", ServerUrl }, { "LocalDatabase", Path.Combine(_Work, "local.db") }, { "ShopID", "S001" },
                { "ShopName", "旗舰店" }, { "Machine", "01" }, { "UserShift", "早班" }, { "LanguageID", "zh-CN" },
                { "UserID", userID }, { "MiteNixMode", "0" }, { "VipMode", "1" }
            };
        }

        /// <summary>
        /// 按程序自己的启动过程创建主窗体；测试在授权检查之后开始：授权方式设为没有分支处理的值
        /// </summary>
        protected SposMainForm CreateMainForm(NameValueCollection settings = null)
        {
            Form = Program.CreateMainForm(settings ?? Settings());
            // Set after the form is created, so start-up runs normally and later checks meet a
            // value they do not branch on.
            Torvoza.Common.GlobalObject.DogType = (Torvoza.Common.DogTypeEnum)99;
            return Form;
        }

        /// <summary>
        /// 显示主窗体并运行它的 Shown 过程
        /// </summary>
        protected SposMainForm ShowMainForm(NameValueCollection settings = null)
        {
            CreateMainForm(settings);
            Form.Show();
            // The 2 s pump lets the form's Shown work finish before the test looks at it.
            DoEvents(2000);
            return Form;
        }

        private readonly List<string> _BesideExe = new List<string>();

        /// <summary>
        /// 程序目录（Application.StartupPath，测试时为测试宿主的目录）下的文件或文件夹，测试结束时删除
        /// </summary>
        protected string BesideExe(string name)
        {
            // The path is recorded so Dispose deletes it, whether it ends up a file or a folder.
            _BesideExe.Add(Path.Combine(Application.StartupPath, name));
            return _BesideExe.Last();
        }

        /// <summary>
        /// 写一个可执行的脚本，运行时创建 marker 文件
        /// </summary>
        protected static string MakeScript(out string marker)
        {
            marker = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            File.WriteAllText(marker + ".sh", "#!/bin/sh\ntouch " + marker + "\n");
            // The script is made executable before it is returned, so the program can start it
            // directly.
            Process.Start("chmod", "+x " + marker + ".sh").WaitForExit();
            return marker + ".sh";
        }

        protected static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 150 times with a 100 ms pump, about 15 s, then checks once more so the
            // result reflects the final state.
            for (int i = 0; i < 150 && !condition(); i++)
                DoEvents(100);
            return condition();
        }

        protected DevExpress.XtraTreeList.TreeList Tree
        {
            get { return Get<DevExpress.XtraTreeList.TreeList>(Form, "treeList1"); }
        }

        /// <summary>
        /// 在导航树上双击模块，返回当前的子窗体
        /// </summary>
        protected Form OpenNode(string moduleName)
        {
            // If no node has this module name, FindNodeByFieldValue gives null and the tree is
            // left without a focused node.
            Tree.FocusedNode = Tree.FindNodeByFieldValue("ModuleName", moduleName);
            Invoke(Form, "treeList1_DoubleClick", Tree, EventArgs.Empty);
            DoEvents(300);
            return Form.ActiveMdiChild;
        }

        /// <summary>
        /// 菜单栏、工具栏或状态栏上按标题找到的项目
        /// </summary>
        protected ToolStripItem BarItem(string caption)
        {
            // Searches only the top-level item lists of the form's ToolStrips; First throws when
            // no caption matches.
            return Form.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Text == caption);
        }

        protected void ClickBarItem(string caption)
        {
            BarItem(caption).PerformClick();
            DoEvents(300);
        }

        protected static void DoEvents(int milliseconds)
        {
            // Pumps messages until the time is up, sleeping 10 ms between passes so the loop does
            // not spin.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// 调用对象的非公开方法
        /// </summary>
        protected static void Invoke(object target, string method, params object[] args)
        {
            // Matches by name and argument count only, so with several such overloads the first
            // one returned is used.
            MethodInfo mi = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                mi.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the handler's own exception so an assertion failure inside it reaches
                // the test unwrapped.
                throw ex.InnerException;
            }
        }

        protected static T Get<T>(object target, string field)
        {
            // Looks only at the object's runtime type; a private field declared on a base class is
            // not found.
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public void Dispose()
        {
            // The dialog timer stops first, so no further answers are queued while the forms are
            // torn down.
            _DialogTimer.Dispose();
            if (Form != null)
            {
                // 停止主窗体的后台工作与消息中心的定时查询
                foreach (FieldInfo fi in typeof(SposMainForm).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(System.ComponentModel.BackgroundWorker)))
                {
                    System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)fi.GetValue(Form);
                    worker.WorkerSupportsCancellation = true;
                    worker.CancelAsync();
                }
                object messageCenter = Get<object>(Form, "_MessageCenter");
                if (messageCenter != null)
                    Get<Timer>(messageCenter, "_Timer").Dispose();
            }
            // 主窗体在静态事件上的订阅不随窗体释放，测试之间清除
            foreach (Type type in new Type[] { typeof(Dorvitec.Generic.GenericObject), typeof(Dorvitec.Generic.EventManager), typeof(Torvoza.Common.CustomEventManager) })
                foreach (FieldInfo fi in type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                    fi.SetValue(null, null);
            // Every open form is disposed, including dialogs and windows not owned by the main
            // form, before the main form itself.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            Form?.Dispose();
            Form = null;
            // These static flags outlive the form and are reset to the values the next test starts
            // from.
            Dorvitec.Generic.GenericObject.IsHasTimestampColumn = true;
            Dorvitec.Generic.GenericObject.IsOffline = false;
            StopServer();
            Directory.Delete(_Work, true);
            foreach (string path in _BesideExe)
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
                // File.Delete raises no error when the path is missing, so it is safe to call
                // after a folder was removed.
                File.Delete(path);
            }
        }
    }
}
