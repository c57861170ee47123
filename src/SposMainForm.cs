/*
 * Runs the main window of the POS client, an MDI host that opens every working form as a tabbed
 * child. After Shown it loads captions and rights, builds a navigation tree whose nodes each carry
 * a CreateObjectInfo recipe (type, constructor types, constructor values), and starts the
 * background work: a dog-check worker, a clock, a status-bar info worker, and timers that probe
 * the connection and push locally saved checks to the server. OpenForm and its caption overload
 * turn a recipe into a form by reflection. Single-instance forms are kept in _OpenedFormList,
 * keyed by type name or TypeAlias, and the key is dropped again when the tab closes. CheckOffline
 * writes the shared IsOffline flags that IsCanOpen, Upload, SetIEList and the dog worker read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using PluginManager;
using Dorvitec.Generic;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Torvoza.Pos;
using Dorvitec.LocalBusiness;
using Dorvitec.Common;
using Torvoza.Eip.Interfaces;
using Dorvitec.PosOne;
using Torvoza.Kingshop.OrdersProcess;

namespace Dorvitec.Main
{
    public partial class SposMainForm : Dorvitec.Windows.FormDialogDorvitec
    {
        #region 变量

        /// <summary>
        /// 定义<see cref="BackgroundWorker">BackgroundWorker</see> 对象，用于后台检查加密狗状态
        /// </summary>
        private BackgroundWorker _BackWorderCheckDog = new BackgroundWorker();

        /// <summary>
        /// 定义<see cref="BackgroundWorker">BackgroundWorker</see> 对象，用于后台显示时间
        /// </summary>
        private BackgroundWorker _BackWorderShowTime = new BackgroundWorker();

        /// <summary>
        /// 定义<see cref="System.Timers.Timer">Timer</see> 对象,用于执行脱机上下级别文件任务
        /// </summary>
        private System.Timers.Timer timerOfflineExcuteFile = new System.Timers.Timer();

        /// <summary>
        /// 更新预警信息模块的后台模块
        /// </summary>
        private BackgroundWorker _BackWorderUpdateStaticBar = new BackgroundWorker();

        /// <summary>
        /// Created in FormMdiParent_Shown only when the user has the "UseMessage" right. Otherwise
        /// barButtonMessage is hidden, which is the only thing that keeps its click handler from
        /// reaching a null reference.
        /// </summary>
        private MessageManager.MessageCenter _MessageCenter = null;
        /// <summary>
        /// Handshake between the dog worker thread and the UI thread.
        /// _BackWorderCheckDog_ProgressChanged sets it after ShowMessage returns, and the worker
        /// waits for it before starting its three-minute countdown to exit.
        /// </summary>
        private bool _IsWaitingMessageClose = false;
        /// <summary>
        /// Stops Upload from running twice at once when a timer tick starts a new thread while the
        /// previous upload is still working. It is set after the offline check and cleared in
        /// Upload's finally block.
        /// </summary>
        private bool _IsRuningUpload = false;
        private bool _IsRuningDownload = false;
        /// <summary>
        /// Makes CheckOffline return at once if a previous probe is still running. Each
        /// timerCheckOffline tick starts its own thread, so slow probes could otherwise overlap.
        /// </summary>
        private bool _IsRuningCheckOffline = false;
        #endregion

        /// <summary>
        /// Shared with every FormGuideViewer instance. The form pushes the chosen tree node to the
        /// viewer through OnFocusedNodeChanged, and the viewer reports double-clicks back through
        /// ListviewDoubleClick, which opens the matching node.
        /// </summary>
        private MyEventObject _EventObj = new MyEventObject();

        /// <summary>
        /// Assigned from outside before the form is shown. Almost every step reads options,
        /// connectivity (CanConnected) and ReturnID from it, so it must not be null by the time
        /// FormMdiParent_Shown runs.
        /// </summary>
        public WebServiceDorvitecGeneric DorvitecGeneric;
        /// <summary>
        /// Session data (shop, user, shop date, language, rights) supplied by the caller. Tree
        /// building, captions and uploads all read it, so it too must be set before the form is
        /// shown.
        /// </summary>
        public GlobalDorvitec GlobalDorvitecObject;
        /// <summary>
        /// Used for the unposted bill list in IsHaveAlertDate and for the server-side duplicate
        /// checks on manual IDs in Upload.
        /// </summary>
        private WebServiceDorvitecModule DorvitecModule = new WebServiceDorvitecModule();

        /// <summary>
        /// Registry of single-instance children. The key is the form type's Name, or the TypeAlias
        /// when one is set (for example "CheckOrder", which lets a second PosForm live beside the
        /// plain one). The value is the form itself or its MainConsole host.
        /// xtraTabbedMdiManager1_PageRemoved removes entries when a tab closes.
        /// </summary>
        private Hashtable _OpenedFormList = new Hashtable();

        CheckBusiness _LocalCheck = new CheckBusiness();
        GenericBusiness _LocalGeneric = new GenericBusiness();
        PosDayBalanceBusiness _LocalPosDayBalance = new PosDayBalanceBusiness();
        /// <summary>
        /// Tree node ID of the "POS" entry, assigned in InitTreeview. It stays 0 when the shop's
        /// Cust_Type is "1" and that node is never added; OpenPosForm then opens nothing unless the
        /// node with ID 0 carries a recipe.
        /// </summary>
        int _POSNodeID = 0;

        FormGuideViewer _FormGuid = null;

        #region 界面事件

        public SposMainForm()
        {
            // This must run first, because the handlers wired below (timerUpLoad.Tick, for
            // example) reference controls that the designer code creates.
            InitializeComponent();

            // In MiteNixMode the window becomes borderless and maximized. FormMdiParent_Shown
            // later also removes the control box and switches the tree's image list for this mode.
            if (Dorvitec.Generic.GlobalDorvitec.MiteNixMode)
            {
                this.FormBorderStyle = FormBorderStyle.None;
                this.WindowState = FormWindowState.Maximized;
            }

            _EventObj.ListviewDoubleClick += new EventHandler<MyEventObject.ListItemClickEventArgs>(_EventObj_ListviewDoubleClick);
            EventManager.UpdateStatusBarEvent += new EventHandler<UpdateStatusBarEventArgs>(_EventManager_UpdateStatusBarEvent);
            EventManager.OpenFormByTreeNodeTextEvent += new EventHandler<OpenFormByTreeNodeTextEventArgs>(EventManager_OpenFormByTreeNodeTextEvent);
            EventManager.PosDayBalanceCloseEvent += new EventHandler<EventArgs>(EventManager_PosDayBalanceCloseEvent);

            // The dog worker must support cancellation, because GlobalDorvitec_ConnectStatusChange
            // cancels it and restarts it with a fresh online flag. Progress reports are how it
            // shows messages and asks for exit on the UI thread.
            _BackWorderCheckDog.DoWork += new DoWorkEventHandler(_BackWorderCheckDog_DoWork);
            _BackWorderCheckDog.WorkerSupportsCancellation = true;
            _BackWorderCheckDog.WorkerReportsProgress = true;
            _BackWorderCheckDog.ProgressChanged += new ProgressChangedEventHandler(_BackWorderCheckDog_ProgressChanged);

            // The clock worker reports progress once per second, so that the caption change
            // happens in ProgressChanged on the UI thread rather than on the worker thread.
            _BackWorderShowTime.WorkerReportsProgress = true;
            _BackWorderShowTime.DoWork += new DoWorkEventHandler(_BackWorderShowTime_DoWork);
            _BackWorderShowTime.ProgressChanged += new ProgressChangedEventHandler(_BackWorderShowTime_ProgressChanged);

            GenericObject.ConnectStatusChanged += new EventHandler<ObjectEventArgs>(GlobalDorvitec_ConnectStatusChange);
            // This is a System.Timers.Timer, so Elapsed fires on a thread-pool thread, not the UI
            // thread. SetTimer sets its interval and starts it.
            timerOfflineExcuteFile.Elapsed += new System.Timers.ElapsedEventHandler(timerOfflineExcuteFile_Elapsed);
            // The upload tick is wired here rather than in the designer. The designer already
            // enables timerUpLoad with a 20-second interval, so ticks can arrive before SetTimer
            // replaces that interval with the configured one.
            timerUpLoad.Tick += new EventHandler(timerUpLoad_Tick);

            _BackWorderUpdateStaticBar.WorkerReportsProgress = true;
            _BackWorderUpdateStaticBar.DoWork += new DoWorkEventHandler(_BackWorderUpdateStaticBar_DoWork);
            _BackWorderUpdateStaticBar.ProgressChanged += new ProgressChangedEventHandler(_BackWorderUpdateStaticBar_ProgressChanged);

            Torvoza.Common.CustomEventManager.MainFormStatusChanged += new EventHandler<Torvoza.Common.CommonEventArgs>(CustomEventManager_MainFormStatusChanged);
        }

        /// <summary>
        /// Raised when the day balance is closed. It releases the dog session the same way the
        /// close and restart paths do.
        /// </summary>
        private void EventManager_PosDayBalanceCloseEvent(object sender, EventArgs e)
        {
            Dog.LogoutDog();
        }

        /// <summary>
        /// Loops until cancelled and reports progress every 1000 ms. The report carries no data;
        /// ProgressChanged simply reads DateTime.Now on the UI thread.
        /// </summary>
        private void _BackWorderShowTime_DoWork(object sender, DoWorkEventArgs e)
        {
            while (!_BackWorderShowTime.CancellationPending)
            {
                _BackWorderShowTime.ReportProgress(0);
                System.Threading.Thread.Sleep(1000);
            }
        }

        private void _BackWorderShowTime_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            barStaticTimer.Caption = DateTime.Now.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Handles a connection state change. It re-probes the link, runs the configured offline
        /// program when offline, downloads newer promotion data when online, and finally restarts
        /// the dog worker so it logs in again with the new state.
        /// </summary>
        private void GlobalDorvitec_ConnectStatusChange(object sender, ObjectEventArgs e)
        {

            // Without the timestamp column the client is not allowed to continue offline, so it
            // reports that the server cannot be reached and asks the application to exit.
            // Application.Exit returns to this method, so the rest of the method still runs.
            if (!GenericObject.IsHasTimestampColumn && GenericObject.IsOffline)
            {
                string str = LanguageManager.GetLanguage("Common", "CannotConnectServer", this.Language);
                MessageBox.Show(str, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();

            }
            // Runs synchronously on whichever thread raised the event. CheckOffline updates both
            // IsOffline flags and marshals its status-bar work to the UI thread itself.
            CheckOffline();
            // When offline, the external program runs immediately instead of waiting for the next
            // timerOfflineExcuteFile tick.
            if (GenericObject.IsOffline)
                timerOfflineExcuteFile_Elapsed(null, null);

            bool isOnline = false;
            if (!GenericObject.IsOffline)
                isOnline = true;

            if (isOnline)
            {
                // Uses the largest promotion timestamp stored locally as a watermark. The server
                // is asked only for rows newer than it; for example, with a local maximum of 500,
                // only rows past 500 are downloaded and written.
                long timestamp = LocalBusiness.SPromoEx.GetMaxSPromoExTimestamp(this.GlobalDorvitecObject.ShopID);
                if (Torvoza.Fgs.Agent.SPromoEx.ExistsNewDataForOffline(this.GlobalDorvitecObject.ShopID, timestamp))
                {
                    // The wait dialog is closed in finally, so a failed download or write still
                    // removes it. The exception itself propagates to whoever raised the event.
                    DevExpress.Utils.WaitDialogForm dlg = null;
                    try
                    {
                        dlg = new DevExpress.Utils.WaitDialogForm();
                        dlg.TopMost = false;
                        dlg.Caption = "正在下载促销";
                        DataSet ds = Torvoza.Com.Agent.SPromoEx.NewDataForOffline(this.GlobalDorvitecObject.ShopID, timestamp);
                        Dorvitec.LocalBusiness.SPromoEx.WriteSPromoEx(ds);
                    }
                    finally
                    {
                        if (dlg != null) dlg.Close();
                    }
                }
            }


            // Stops the running check loop before restarting it. Application.DoEvents keeps the UI
            // message loop turning while waiting, because the worker's ProgressChanged callbacks
            // need the UI thread to complete.
            _BackWorderCheckDog.WorkerSupportsCancellation = true;
            _BackWorderCheckDog.CancelAsync();
            while (_BackWorderCheckDog.IsBusy)
            {
                Application.DoEvents();
            }

            if (!_BackWorderCheckDog.IsBusy)
            {
                // Passes isOnline as the argument. Inside DoWork it becomes loginIfOnline, so a
                // switch back to online triggers one fresh login before the periodic checks
                // resume.
                _BackWorderCheckDog.RunWorkerAsync(isOnline);
            }
        }

        private void _BackWorderCheckDog_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread. The DogType setting chooses one of three check loops; each
            // ends on cancellation, on an unrecoverable check (exit), or by returning early.
            // Failures are routed to DogException, which warns the user and exits after three
            // minutes.
            try
            {
                // No dog checks are made while offline. The worker simply ends and is restarted
                // when the connection state changes.
                if (GenericObject.IsOffline)
                    return;

                // FormMdiParent_Shown starts the worker with no argument;
                // GlobalDorvitec_ConnectStatusChange passes its isOnline flag.
                bool loginIfOnline = Dorvitec.Generic.GenericObject.ConvertToBoolean(e.Argument);

                switch (Torvoza.Common.GlobalObject.DogType)
                {
                    case Torvoza.Common.DogTypeEnum.CyberCno:
                        // CyberCno loop. On a reconnect it re-registers the cloud-server login
                        // once, then keeps confirming that the process's login record still exists
                        // and refreshes it, sleeping between checks.
                        while (!_BackWorderCheckDog.CancellationPending)
                        {
                            // While the server cannot be reached the loop goes straight to the
                            // next pass, so no check interval is waited out until a connection
                            // succeeds.
                            if (!DorvitecGeneric.CanConnected())
                            {
                                continue;
                            }
                            if (loginIfOnline)
                            {
                                loginIfOnline = false;
                                // The process's old session is logged out before CloudServerLogin
                                // is attempted. If the login fails, the session is logged out
                                // again and the process exits with code 0.
                                Torvoza.Fgs.Agent.SysManager.LogOutSys(Torvoza.Common.GlobalObject.ProcessID);


                                if (!Torvoza.Eip.BusinessCommon.CloudServerLogin(2, GlobalDorvitecObject.UserID, GlobalDorvitecObject.UserName))
                                {
                                    Torvoza.Fgs.Agent.SysManager.LogOutSys(Torvoza.Common.GlobalObject.ProcessID);
                                    Environment.Exit(0);
                                    return;
                                }
                            }

                            // A missing login record means the session was ended on the server
                            // side. The user is told, given 120000 ms (two minutes) to save, and
                            // then the process exits.
                            if (!Torvoza.Fgs.Agent.SysManager.CheckExistLoginInfo(Torvoza.Common.GlobalObject.ProcessID))
                            {
                                Torvoza.Eip.BusinessCommon.ShowBagroupMessageBox(Torvoza.Eip.LanguageManager.GetLanguage("", "", "您已被管理员终止或服务已重启，请及时保存数据，系统将在2分钟后退出!"));

                                System.Threading.Thread.Sleep(120000);

                                Environment.Exit(0);
                                return;
                            }
                            Torvoza.Fgs.Agent.SysManager.RefreashLoginInfo(Torvoza.Common.GlobalObject.ProcessID);


                            // CloudSys_CheckInterval is read in minutes, default "10". For
                            // example, "10" × 60 gives 600 one-second sleeps, about ten minutes.
                            // Checking CancellationPending every second lets a restart from
                            // GlobalDorvitec_ConnectStatusChange take effect within about a
                            // second.
                            int interval = Dorvitec.Generic.GenericObject.ConvertToInt(Torvoza.Eip.CacheManager.GetOption("CloudSys_CheckInterval", "10")) * 60;
                            for (int i = 1; i <= interval; i++)
                            {
                                if (_BackWorderCheckDog.CancellationPending)
                                    return;
                                System.Threading.Thread.Sleep(1000);
                            }
                        }
                        break;
                    case Torvoza.Common.DogTypeEnum.DieCone:
                        // DieCone path. Without a CheckDogServerWrap instance the process exits
                        // immediately. Unlike the CyberCno loop, a failed CanConnected here ends
                        // the worker instead of retrying.
                        Torvoza.Pos.CheckDogServerWrap checkDog = Torvoza.Pos.CheckDogServerWrap.Instance;
                        if (checkDog == null)
                        {
                            Environment.Exit(0);
                            return;
                        }
                        while (!_BackWorderCheckDog.CancellationPending)
                        {
                            if (!DorvitecGeneric.CanConnected())
                                return;

                            if (loginIfOnline)
                            {
                                loginIfOnline = false;
                                // Runs once after a reconnect. If Dog.CheckDog fails, the wrapper
                                // session is logged out and the process exits.
                                if (!Dog.CheckDog(GlobalDorvitecObject.ShopID, GlobalDorvitecObject.ShopName, GlobalDorvitecObject.UserID, GlobalDorvitecObject.UserName))
                                {
                                    Torvoza.Pos.CheckDogServerWrap.Instance.Logout();
                                    Environment.Exit(0);
                                    return;
                                }
                            }

                            string s = "";
                            // Check fills s with a message text. The status decides what happens
                            // next: a timed warning then exit, an immediate exit, or a wait until
                            // the next check.
                            Torvoza.Pos.CheckDogServerWrap.AuthStatus status = checkDog.Check(ref s);
                            switch (status)
                            {
                                case Torvoza.Pos.CheckDogServerWrap.AuthStatus.Checking:
                                case Torvoza.Pos.CheckDogServerWrap.AuthStatus.Error:
                                    // The message carries a [TIMES] token, replaced here with the
                                    // three-minute grace period that the 180000 ms sleep below
                                    // implements.
                                    string msg = s.Replace("[TIMES]", "3分钟");
                                    // Progress 0 shows the message without exiting. The worker
                                    // waits until the UI has shown it, waits 180000 ms (three
                                    // minutes), then reports -1, which makes ProgressChanged log
                                    // out and exit.
                                    _BackWorderCheckDog.ReportProgress(0, msg);
                                    while (!_IsWaitingMessageClose)
                                    {
                                    }
                                    System.Threading.Thread.Sleep(180000);
                                    _BackWorderCheckDog.ReportProgress(-1, checkDog.GetResourceString("MSG_KEEPTIMES"));
                                    return;
                                case Torvoza.Pos.CheckDogServerWrap.AuthStatus.Stop:
                                default:
                                    // A Stop status, or any status not listed, reports -1 at once,
                                    // so the process exits right after the message.
                                    _BackWorderCheckDog.ReportProgress(-1, s);
                                    return;
                                case Torvoza.Pos.CheckDogServerWrap.AuthStatus.Success:
                                    // GetCheckInterval is in minutes. For example, 5 gives 300
                                    // one-second sleeps, with a cancellation check between each.
                                    int interval = checkDog.GetCheckInterval() * 60;
                                    for (int i = 1; i <= interval; i++)
                                    {
                                        if (_BackWorderCheckDog.CancellationPending)
                                        {
                                            return;
                                        }
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    break;
                            }
                        }
                        break;
                    case Torvoza.Common.DogTypeEnum.BitAnswerUsbCow:
                        // BitAnswerUsbCow path. After the optional login on reconnect it calls
                        // Check once every 60 one-second sleeps. A failed Check is expected to
                        // throw BitAnswerException, which the first catch below turns into a
                        // message.
                        while (!_BackWorderCheckDog.CancellationPending)
                        {
                            if (!DorvitecGeneric.CanConnected())
                                return;

                            if (loginIfOnline)
                            {
                                loginIfOnline = false;
                                if (!Dog.CheckDog(GlobalDorvitecObject.ShopID, GlobalDorvitecObject.ShopName, GlobalDorvitecObject.UserID, GlobalDorvitecObject.UserName))
                                {
                                    Torvoza.BitAnswer.BitAnswerPackage.Instance.Logout();
                                    Environment.Exit(0);
                                    return;
                                }
                            }

                            for (int i = 1; i <= 60; i++)
                            {
                                if (_BackWorderCheckDog.CancellationPending)
                                    return;
                                System.Threading.Thread.Sleep(1000);
                            }
                            Torvoza.BitAnswer.BitAnswerPackage.Instance.Check();
                        }
                        break;
                    default:
                        break;
                }

            }
            catch (Torvoza.BitAnswer.BitAnswerException ex)
            {
                // The exception's error code is mapped to a readable text. Any other exception
                // below falls back to a fixed server-connection message; both end in DogException.
                string message = Torvoza.BitAnswer.BitAnswerPackage.GetErrorMessage(ex.ErrorCode);
                DogException(ex, message);
            }
            catch (Exception ex)
            {
                DogException(ex, "无法连接加密狗服务器。");
            }
        }

        /// <summary>
        /// Still running on the worker thread. It reports the message with a three-minute warning
        /// (progress 0), waits for the UI to show it, sleeps 180000 ms, logs the exception, and
        /// then reports -1. ReportProgress only posts to the UI thread, so the log write finishes
        /// before the exit request is handled.
        /// </summary>
        private void DogException(Exception ex, string message)
        {
            _BackWorderCheckDog.ReportProgress(0, string.Format("{0}\r\n\r\n{1}", message, "请及时保存数据，系统将在 3 分钟后自动退出！"));
            while (!_IsWaitingMessageClose)
            {
            }
            System.Threading.Thread.Sleep(180000);
            Torvoza.Common.GenericCommon.WriteTextLog(ex.ToString());
            _BackWorderCheckDog.ReportProgress(-1, "时间已到，按确定后退出系统!");
        }

        private void _BackWorderCheckDog_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. The wait flag is set only after ShowMessage returns, which is
            // what the worker's wait loop depends on. Progress -1 means the grace time is over:
            // the dog session is released and the process ends.
            string message = Dorvitec.Generic.GenericObject.ConvertToString(e.UserState);
            Torvoza.Eip.BusinessCommon.ShowMessage(message, "");
            _IsWaitingMessageClose = true;
            if (e.ProgressPercentage == -1)
            {
                Dog.LogoutDog();
                System.Environment.Exit(0);
            }
        }

        #endregion

        /// <summary>
        /// 推送窗体入口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EventManager_OpenFormByTreeNodeTextEvent(object sender, OpenFormByTreeNodeTextEventArgs e)
        {
            // Lets any module open a tree entry by its displayed text, through the static
            // EventManager, without holding a reference to this form.
            OpenFormByTreeNodeText(e.ModuleText, e.IsOpenNewForm);
        }

        private void _EventObj_ListviewDoubleClick(object sender, MyEventObject.ListItemClickEventArgs e)
        {
            // The clicked guide item's Tag must hold the tree node's int ID. The cast fails for
            // any other value. A node that cannot be found becomes null, and OpenForm then does
            // nothing.
            TreeListNode node = treeList1.FindNodeByID((int)e.ListItem.Tag);
            treeList1.FocusedNode = node;
            OpenForm(node, false);
        }

        private void _EventManager_UpdateStatusBarEvent(object sender, UpdateStatusBarEventArgs e)
        {
            // Safe to raise from any thread in the sense that UpdateStatusBar posts the real work
            // to the UI thread with BeginInvoke.
            UpdateStatusBar(e.StatusText, e.IsShowImage);
        }




        private void barButtonBrowse_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Toggles the hidden navigation dock panel between visible and hidden.
            if (dockPanelGuid.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
            {
                dockPanelGuid.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            }
            else
            {
                dockPanelGuid.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            }
        }

        private void barButtonExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // In MiteNixMode with option ShutdownWhenCloseApp set to "1", Exit asks whether to
            // power off the machine, with No as the default button, and never calls Close. In
            // every other case Close runs FormMdiParent_FormClosing and its day-balance prompt.
            if (Dorvitec.Generic.GlobalDorvitec.MiteNixMode && DorvitecGeneric.GetOptions("ShutdownWhenCloseApp").Trim() == "1")
            {
                if (XtraMessageBox.Show(GetCaption("ExitApplicationAndShutdown"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    Dorvitec.PosOne.ServerRoot.PowerOff();
                }
            }
            else
            {
                this.Close();
            }
        }

        #region 初始化主窗体，包括用户信息、日期信息、界面信息、权限信息

        private void SetFormCaptions()
        {
            // Each caption is looked up by the control's name through GetCaption, after
            // LoadCaptionsProperty("FormMdiParent") in Shown has loaded the texts for the current
            // language.
            this.Text = GetCaption("FormMdiParent");

            barButtonAbout.Caption = GetCaption("barButtonAbout");
            barButtonExit.Caption = GetCaption("barButtonExit");
            barButtonBrowse.Caption = GetCaption("barButtonBrowse");

            barSubItemIElist.Caption = GetCaption("barSubItemIElist");

            dockPanelGuid.Text = GetCaption("dockPanelGuid");

            barButtonAlert.Caption = GetCaption("barButtonAlert");

            barStaticReady.Caption = GetCaption("BeReady");

            barButtonMessage.Caption = GetCaption("barButtonMessage");
            barButtonRestar.Caption = GetCaption("barButtonRestar");

            // The plain localized caption is kept in Tag so that the unread-count suffix "(n)" can
            // be added and removed later without losing the base text.
            barButtonMessage.Tag = barButtonMessage.Caption;
        }

        private void SetIEList()
        {
            // Web links come from the server, so offline the browser submenu is hidden and nothing
            // is loaded.
            if (GenericObject.IsOffline)
            {
                this.barSubItemIElist.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                return;
            }

            //初始化链接
            DataSet ds = DorvitecGeneric.GetWebAddress();
            // A negative ReturnID from GetWebAddress means the call failed. Its message is shown
            // and the submenu keeps its designer visibility.
            if (DorvitecGeneric.ReturnID < 0)
            {
                MessageBox.Show(DorvitecGeneric.ReturnMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                DevExpress.XtraBars.BarButtonItem bbi = null;
                // Each row becomes a button whose Tag holds the URL that bbi_ItemClick opens. The
                // items are appended on every call, so this is meant to run once per session.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string url = GenericObject.ConvertToString(dr["URL"]);
                    string caption = GenericObject.ConvertToString(dr["Name"]);
                    // For the shop-manager board row, the URL is a format string: {0} gets the
                    // URL-encoded user ID and {1} the encrypted local password.
                    // barShopManagerBoard_ItemClick builds the same two values.
                    if (caption == "店长看板")
                    {
                        string pwd = "";
                        // The user ID is placed inside a quoted SQL literal, so each single quote
                        // is doubled; a null ID becomes an empty string. If no row is found the
                        // password stays empty and is still encrypted.
                        DataTable dt = GenericBusiness.GetTableData("right", "password", string.Format(" AND userno = '{0}'", (Torvoza.Common.GlobalObject.UserID ?? "").Replace("'", "''")));
                        if (GenericObject.IsHasRow(dt))
                            pwd = GenericObject.ConvertToString(dt.Rows[0]["password"]);
                        string encrptPwd = GenericObject.EncryptEx(pwd, "ENCRYPT_KEY_PLACEHOLDER");
                        // HttpUtility.UrlEncode turns, for example, a space into "+", so an ID
                        // such as "a b" arrives as "a+b" in the u parameter.
                        url = string.Format(url, System.Web.HttpUtility.UrlEncode(Torvoza.Common.GlobalObject.UserID), encrptPwd);
                    }
                    bbi = new DevExpress.XtraBars.BarButtonItem();
                    bbi.Caption = caption;
                    bbi.Tag = url;
                    bbi.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(bbi_ItemClick);

                    this.barSubItemIElist.AddItem(bbi);

                }
                // The submenu is shown only when the server returned at least one link.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.barSubItemIElist.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

                }
                else
                {
                    this.barSubItemIElist.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        private void bbi_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            try
            {
                // The URL stored in the clicked item's Tag by SetIEList is opened in a web-browser
                // form loaded by reflection from Torvoza.WebBrowser.dll in the startup folder. If
                // that file is missing, the click does nothing.
                string url = GenericObject.ConvertToString(e.Item.Tag);
                Torvoza.Controls.Form webBrowser;

                Assembly asm = null;
                string dllName = "Torvoza.WebBrowser.dll";
                string pathFile = System.Windows.Forms.Application.StartupPath + "\\" + dllName;
                if (System.IO.File.Exists(pathFile))
                {
                    asm = Assembly.LoadFile(pathFile);
                    // CreateInstance matches the type name ignoring case and passes the URL as the
                    // only constructor argument. If the type cannot be found it returns null, and
                    // the NullReferenceException on the next line ends up in the catch below.
                    webBrowser = (Torvoza.Controls.Form)asm.CreateInstance("Torvoza.Eip.Controls.WebBrowserForm", true, BindingFlags.Default, null, new object[] { url }, null, null);
                    webBrowser.Text = e.Item.Caption;
                    webBrowser.MdiParent = this;
                    webBrowser.Show();
                }

            }
            catch (Exception ex)
            {
                Torvoza.Eip.ExceptionManager.ShowMessage(ex.Message, "错误", ex.ToString());
            }
        }

        private void SetAccessRight()
        {
            // Each toolbar button is shown only when the user holds its module right. Some buttons
            // add shop settings: the board also needs a non-empty ShopManagerBoardURL option.
            this.barButtonOrder.Visibility = GlobalDorvitecObject.RightListObject.IsHaveModuleRight("SortToRepair") ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            Torvoza.Eip.AccessRightManager.SetCompatibleIDList("ShopManagerBoard");
            this.barShopManagerBoard.Visibility = (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopManagerBoard") && !string.IsNullOrEmpty(DorvitecGeneric.GetOptions("ShopManagerBoardURL"))) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonAlert2.Visibility = GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopBusinessInformation") ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            // The check-order button needs the CheckOrder right plus either
            // Cust_CheckOrderTopNavigation or Cust_Type set to "1". The POS button below requires
            // Cust_Type not equal to "1", so such shops get check-order in place of POS.
            this.barButtonCheckOrder.Visibility = ((ChannelOptions.GetCustomerValue(Torvoza.Common.GlobalObject.ShopID, "Cust_CheckOrderTopNavigation") == "1" || ChannelOptions.GetCustomerValue(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, "Cust_Type") == "1") && GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CheckOrder")) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonPOS.Visibility = (Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.RightListObject.IsHaveModuleRight("cpos") && Dorvitec.LocalBusiness.ChannelOptions.GetCustomerValue(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, "Cust_Type") != "1") ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            object obj = pManager.GetPluginFunction(typeof(IAddBarItem).Name);
            if (obj != null)
            {
                // When an IAddBarItem plugin exists, it gets the last word on POS visibility
                // through the ref flag it receives.
                bool show = barButtonPOS.Visibility == DevExpress.XtraBars.BarItemVisibility.Never;
                ((IAddBarItem)obj).IsShowPOS(ref show);
                this.barButtonPOS.Visibility = show ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }


        private void FormMdiParent_Load(object sender, EventArgs e)
        {
            // Runs at Load, before Shown, so items a plugin adds to barMenu exist before
            // SetAccessRight and the rest of the startup sequence run.
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            object obj = pManager.GetPluginFunction(typeof(IAddBarItem).Name);
            if (obj != null)
            {
                ((IAddBarItem)obj).AddBarItem(this, barMenu);
            }
        }

        /// <summary>
        /// 判断是否有预警信息
        /// </summary>
        /// <returns></returns>
        private bool IsHaveAlertDate()
        {
            // The server queries run in order and stop at the first non-empty result, so a true
            // answer costs as few calls as possible. The first two get the shop date and a range
            // of 3 along with the shop ID.
            DateTime date = Convert.ToDateTime(GlobalDorvitecObject.ShopDate);
            int dateRange = 3;
            DataSet ds = DorvitecGeneric.GetUnaffectedPriceAdjust(GlobalDorvitecObject.ShopID, date, dateRange);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            ds = DorvitecGeneric.GetUnaffectedPromo(GlobalDorvitecObject.ShopID, date, dateRange);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            ds = DorvitecGeneric.GetUnreceiptedShoptout(GlobalDorvitecObject.ShopID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            ds = DorvitecGeneric.GetUnreceiptedDelivery(GlobalDorvitecObject.ShopID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            ds = DorvitecGeneric.GetExceptionStock(GlobalDorvitecObject.ShopID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            ds = DorvitecGeneric.GetUnfinishedRenotice(GlobalDorvitecObject.ShopID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            ds = DorvitecGeneric.GetUnfinishedShopApplyout(GlobalDorvitecObject.ShopID);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;
            // Finally looks for unposted bills, limited to the bill types the user holds rights
            // for. With no such rights the type table is empty and is passed unchanged to
            // GetBillList.
            DataSet billTypes = GetBillType();
            Dorvitec.Generic.WsDorvitecModule.BillFilter filter = new Dorvitec.Generic.WsDorvitecModule.BillFilter() { UnPosted = true, Posted = false };
            ds = this.DorvitecModule.GetBillList(GlobalDorvitecObject.UserID, billTypes, null, null, null, filter);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
                return true;

            return false;
        }

        private DataSet GetBillType()
        {
            // Builds a one-column "type" table with one row per bill type the user may handle. For
            // example, holding only Crecive and CMoveOut gives two rows, "渠道收货" and "渠道调出".
            DataTable dt = new DataTable();
            dt.Columns.Add("type", typeof(string));
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);

            DataRow row;
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("Crecive"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道收货";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CShopRtn"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道退货";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CMoveIn"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道调入";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CMoveOut"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道调出";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("PosReNewOrder"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道订货";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("Renotice"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道退货通知";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopReceiveBySupply"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道采购收货";
            }
            if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopReturnBySupply"))
            {
                row = dt.NewRow();
                dt.Rows.Add(row);
                row["type"] = "渠道采购退货";
            }

            return ds;
        }

        /// <summary>
        /// 打开Pos主窗体
        /// </summary>
        public void OpenPosForm()
        {
            // Opens the node remembered in _POSNodeID as a single instance. OpenForm ignores a
            // missing node or one without a recipe.
            TreeListNode node = treeList1.FindNodeByID(_POSNodeID);
            treeList1.FocusedNode = node;
            OpenForm(node, false);
        }

        /// <summary>
        /// 按树节点文本打开窗体
        /// </summary>
        /// <param name="treeNodeText"></param>
        /// <param name="isOpenNewForm"></param>
        public void OpenFormByTreeNodeText(string treeNodeText, bool isOpenNewForm)
        {
            // Matches the displayed ModuleName, which is usually the localized caption, so callers
            // must pass the text exactly as shown. The first matching node wins.
            TreeListNode node = treeList1.FindNodeByFieldValue("ModuleName", treeNodeText);
            treeList1.FocusedNode = node;
            OpenForm(node, isOpenNewForm);
        }

        /// <summary>
        /// Indexes into the image list assigned to treeList1.SelectImageList: imageList1 normally,
        /// imageList2 in MiteNixMode, which hold different key names at these indexes.
        /// </summary>
        private enum ImageEnum
        {
            ParentNormal = 8,
            ParentSelect = 7,
            ChildNormal = 2,
            ChildSelect = 3
        }

        private void InitTreeview()
        {
            // Builds the whole navigation tree, one root per area. A child node is added only when
            // its right (and sometimes a shop setting or schema check) allows it, and each child's
            // Tag carries the CreateObjectInfo that OpenForm uses later. Root nodes get no Tag, so
            // OpenForm ignores them. Plugin and external-program entries are appended under the
            // retail root at the end.
            try
            {

                // BeginUpdate stops repaints during the build. The matching EndUpdate is in
                // finally, so an exception part way through still leaves a usable, partly filled
                // tree.
                treeList1.BeginUpdate();
                treeList1.Nodes.Clear();


                #region 渠道营业

                TreeListNode node = treeList1.AppendNode(new object[] { GetCaption("Business") }, null);
                node.ImageIndex = (int)ImageEnum.ParentNormal;
                node.SelectImageIndex = (int)ImageEnum.ParentSelect;

                string moduleID = "Crecive";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    // An empty Type[] selects the parameterless constructor, and the empty value
                    // array is what gets passed to it.
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopReceiveForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道收货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                moduleID = "CShopRtn";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopDealereturnForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道退货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                moduleID = "CMoveIn";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopLoadInForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道调入") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                moduleID = "CMoveOut";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopLoadOutForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道调出") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                moduleID = "ShopReceiveBySupply";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    // Besides the right, this entry needs column "Type" to exist in table
                    // "ShopTin"; the next entry checks the same column in "Dealereturn".
                    if (DorvitecGeneric.IsExistColumn("ShopTin", "Type"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopReceiveBySupplyForm), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道采购收货") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                }
                moduleID = "ShopReturnBySupply";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    if (DorvitecGeneric.IsExistColumn("Dealereturn", "Type"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopReturnBySupplyForm), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道采购退货") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ReNewOrder"))
                {
                    // OrdersForm is built through its (string, string) constructor with "" and
                    // "ReNewOrder".
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.OrdersForm), new Type[] { typeof(string), typeof(string) }, new object[] { "", "ReNewOrder" });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("补货订单") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                moduleID = "CPdStock";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopPdStockForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道盘点") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("Renotice"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.RenoticeForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("退货通知") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                moduleID = "ShopApplyOut";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopApplyOutForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道调出通知") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CBalance"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopBalanceForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道损益") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CStockCalc"))
                {
                    // The declared MainConsole parameter holds null. OpenForm swaps in a real
                    // MainConsole only when the type derives directly from AreaWorkBase; otherwise
                    // null is what the constructor receives.
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.FormCustomerRecalculation), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道结存重算") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("MergeShopTin"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopReceiveMergeForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道合并收货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                // SetCompatibleIDList is called before the right check for the same ID, the same
                // pairing used for the board in SetAccessRight.
                Torvoza.Eip.AccessRightManager.SetCompatibleIDList("MergeShopTinByBox");
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("MergeShopTinByBox"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopReceiveMergeBoxForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道按箱合并收货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                Torvoza.Eip.AccessRightManager.SetCompatibleIDList("KS2_Delivery");
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("KS2_Delivery"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.PresellDeliveryForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("预售自提收货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                Torvoza.Eip.AccessRightManager.SetCompatibleIDList("KS2_RetailOrderSend");
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("KS2_RetailOrderSend"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.DeliveryForRetailOrderForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("线上订单发货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                moduleID = "KS_ReturnByOffLine";
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight(moduleID))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(frmCustomerReceiveReturn), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("电商线下退货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                //渠道采购到货通知
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopArrivalBySupply"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopArrivalForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道采购到货通知") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                //渠道采购退货通知
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopRenoticeBySupply"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ShopPuRenoticeForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道采购退货通知") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopCheck1"))//渠道核销一
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Pos.Check1Form), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道核销一") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ShopCheck2"))//渠道核销二
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Pos.Check2Form), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道核销二") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                #endregion

                #region 客户服务
                node = treeList1.AppendNode(new object[] { GetCaption("CustomerService") }, null);
                node.ImageIndex = (int)ImageEnum.ParentNormal;
                node.SelectImageIndex = (int)ImageEnum.ParentSelect;
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ScBackStore"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(FormScBackstore), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormScBackstore") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ScBackstoreApply"))//退仓申请单
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Pos.FormScBackstoreApply), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormScBackstoreApply") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                #endregion

                node = treeList1.AppendNode(new object[] { GetCaption("RetailParentNode") }, null);
                node.ImageIndex = (int)ImageEnum.ParentNormal;
                node.SelectImageIndex = (int)ImageEnum.ParentSelect;
                // The POS entry exists only when Cust_Type is not "1". IsShowInGuide false keeps
                // it out of the guide, and its ID is saved for OpenPosForm.
                if (Dorvitec.LocalBusiness.ChannelOptions.GetCustomerValue(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, "Cust_Type") != "1")
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Pos.PosForm), new Type[] { typeof(SposMainForm), typeof(bool) }, new object[] { this, false });
                    sfo.IsShowInGuide = false;
                    TreeListNode node1 = treeList1.AppendNode(new object[] { "POS" }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    _POSNodeID = node1.Id;
                }
                if (Dorvitec.LocalBusiness.ChannelOptions.GetCustomerValue(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, "Cust_Type") != "2")
                {
                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CheckOrder"))
                    {
                        // A second PosForm recipe, with constructor flag true and TypeAlias
                        // "CheckOrder". The alias gives it its own key in _OpenedFormList, and
                        // OpenForm sends this node to barButtonCheckOrder_ItemClick so plugin
                        // replacements apply.
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Pos.PosForm), new Type[] { typeof(SposMainForm), typeof(bool) }, new object[] { this, true });
                        sfo.TypeAlias = "CheckOrder";
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("CheckOrder") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CheckOrder"))
                {
                    // The deposit list also depends only on the CheckOrder right, whatever the
                    // Cust_Type value.
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.FormDepositList), new Type[] { typeof(GlobalDorvitec), typeof(bool) }, new object[] { GlobalDorvitecObject, true });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormDepositList") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("PosQuickSpeakFor"))
                {
                    // This MainConsole is created once, while the tree is built, and stored in the
                    // recipe. Every later open of this node passes that same console instance.
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosQuickSpeakFor.PosQuickSpeakFor), new Type[] { typeof(Dorvitec.Windows.MainConsole), typeof(SposMainForm) }, new object[] { new Dorvitec.Windows.MainConsole(GlobalDorvitecObject, DorvitecGeneric), this });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("PosQuickSpeakFor") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("Mod_Option"))
                {
                    // Shop ID and user ID are captured when the tree is built. If the session
                    // changes later, rebuild the tree so the recipe gets fresh values.
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.FindOption), new Type[] { typeof(string), typeof(string), typeof(GlobalDorvitec) }, new object[] { GlobalDorvitecObject.ShopID, GlobalDorvitecObject.UserID, GlobalDorvitecObject });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FindOption") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("SortToRepair"))//新增补单
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.FormRetailOrder), new Type[] { typeof(GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
                    sfo.IsShowInGuide = false;
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormRetailOrder") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CheckWork"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.PosCheckWork), new Type[] { typeof(GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("PosCheckWork") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("BusManFingerprint"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(BuisnessManFingerprint.FormBusManFingerprint), new Type[] { typeof(GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormBusManFingerprint") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ABuisnessMan"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.BuisnessManForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormBuisnessMan") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CEmulant"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosTwo.FormEmulant), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormEmulant") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CMExplain"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosTwo.FormMarketPlaceExplain), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormMarketPlaceExplain") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CMOrder"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosTwo.FormMarketPlaceOrder), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormMarketPlaceOrder") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CChargesEx"))//渠道收支其他款
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.ChargesExForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormRetailCharge") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CPayment"))//渠道付款单
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.PaymentForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormFund") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("SendMobileMessage"))//发送手机短信
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.FormMessageSend), new Type[] { typeof(GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormMessageSend") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VIPIntegralExchange"))//VIP积分换购
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.VipIntegralExchangeForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("积分换购") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("TokenCoil"))//活动优惠券领用
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.TokenCoilForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormTokenCoilNew") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("MarketActivity"))//市场活动
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.PosTwo.FormMarketActivity), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormMarketActivity") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("SalesPlan"))//销售计划
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.FormSalesPlan), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormSalesPlan") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                // The SalesPlan right controls two entries: the plan form above and this template
                // form.
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("SalesPlan"))//销售计划模板
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.FormSalesPlanTemplet), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormSalesPlanTemplet") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("CustomerPerformanceGuide"))//渠道指标设定
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.CustomerTargetForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("渠道指标设定") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("UnPostApply"))
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Fgs.FormUnPostApply), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormUnPostApply") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("SerialCodeAdjustment"))//串码调整
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Pos.SerialCodeAdjustmentForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("串码调整") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }
                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("UseVerification"))//使用核销
                {
                    CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.UseVerificationForm), new Type[0], new object[0]);
                    TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("扫码购提货") }, node, sfo);
                    node1.ImageIndex = (int)ImageEnum.ChildNormal;
                    node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                }

                // Remembers the retail root so that plugin forms and external programs can be
                // appended under it after the VIP and report sections are built.
                TreeListNode rtNode = node;
                #region 会员(VIP)
                node = treeList1.AppendNode(new object[] { "VIP" }, null);
                node.ImageIndex = (int)ImageEnum.ParentNormal;
                node.SelectImageIndex = (int)ImageEnum.ParentSelect;
                if (Dorvitec.Generic.GlobalDorvitec.VipMode)
                {
                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VIP"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.UserVIPForm), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormUserVIP") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("PosVipReturnCall"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.Vip.FormRecallbar), new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormRecallbar") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VIPPasswords"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.Vip.FormVipModifyPassword), new Type[] { typeof(Dorvitec.Generic.GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
                        // IsShowDialog makes OpenForm show this form modally and skip the
                        // reuse-existing-instance branch.
                        sfo.IsShowDialog = true;
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormVipModifyPassword") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VIPForgetPWD"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.Vip.FormForgetPassword), new Type[] { typeof(Dorvitec.Generic.GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
                        sfo.IsShowDialog = true;
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormForgetPassword") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }

                    // The stored-value entries appear only when the global IsHaveStoreValue flag
                    // is on, in addition to their own rights.
                    if (Torvoza.Common.GlobalObject.IsHaveStoreValue)
                    {
                        if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VipAddValue"))
                        {
                            CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.AddValueForm), new Type[0], new object[0]);
                            TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormVipAddValue") }, node, sfo);
                            node1.ImageIndex = (int)ImageEnum.ChildNormal;
                            node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                        }

                        if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("RechargeTurnCard"))
                        {
                            CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.RechargeTurnCardForm), new Type[0], new object[0]);
                            TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormRechargeTurnCard") }, node, sfo);
                            node1.ImageIndex = (int)ImageEnum.ChildNormal;
                            node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                        }
                    }

                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VipAddIntegral"))//积分充值
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.Vip.FormVIPAddIntegral), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("积分充值") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }

                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("IntegralTurnCard"))//积分充值转卡
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.IntegralTurnCardForm), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormIntegralTurnCard") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }


                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VipPicture"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Dorvitec.Vip.FormVipPicture), new Type[] { typeof(GlobalDorvitec), typeof(VipPictureType) }, new object[] { GlobalDorvitecObject, VipPictureType.View });
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormVipPicture") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }

                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("ServiceCard"))//服务卡管理
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.UseCardForm), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { "服务卡管理" }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }

                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("IntegralExchangeTicket"))//积分兑换券(市场活动)
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Eip.FormIntegralExchangeTicket), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("积分兑换券") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                }
                else
                {
                    // Without VipMode the VIP root gets at most the member-list entry.
                    if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("VIP"))
                    {
                        CreateObjectInfo sfo = new CreateObjectInfo(typeof(Torvoza.Vip.UserVIPForm), new Type[0], new object[0]);
                        TreeListNode node1 = treeList1.AppendNode(new object[] { GetCaption("FormUserVIP") }, node, sfo);
                        node1.ImageIndex = (int)ImageEnum.ChildNormal;
                        node1.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                }
                #endregion
                // Hides the VIP children only in MiteNixMode; the root itself stays visible.
                SetNodeVisible(node);

                #region 智能分析
                node = treeList1.AppendNode(new object[] { GetCaption("ReportParentNode") }, null);
                node.ImageIndex = (int)ImageEnum.ParentNormal;
                node.SelectImageIndex = (int)ImageEnum.ParentSelect;

                // Scratch values only. InitReportNode receives them by value, so nothing it
                // assigns comes back through them.
                TreeListNode node3 = null;
                CreateObjectInfo sfo2 = null;
                InitReportNode(node, node3, sfo2);
                SetNodeVisible(node);
                #endregion

                // Switches back to the retail root so the following plugin and external-program
                // nodes land under it.
                node = rtNode;

                #region 插件窗体
                PluginManager.PluginManager pManager = new PluginManager.PluginManager();
                PluginManager.PluginInfo[] pluginTypeList = pManager.GetPluginTypeList();
                if (pluginTypeList != null && pluginTypeList.Length > 0)
                {
                    // Plugins without a right are skipped. One with ReplaceModule swaps the recipe
                    // of the matching system node and gets no node of its own. If no node matches,
                    // it is added below with its own text.
                    foreach (PluginInfo pi in pluginTypeList)
                    {
                        if (pi == null)
                            continue;
                        if (!pi.IsHaveRight)
                            continue;
                        string replaceModule = pi.ReplaceModule;
                        if (!string.IsNullOrEmpty(replaceModule))
                        {
                            string pType = pi.ObjectType.FullName;
                            // POS replacements are not patched into the tree;
                            // barButtonPOS_ItemClick and barButtonCheckOrder_ItemClick choose the
                            // plugin type each time they open.
                            if (pType.Contains("Enhancement.PosForm") || pType.Contains("Torvoza.Plugin.PosForm"))
                                continue;
                            if (PluginReplaceModule(pi.ObjectType, replaceModule, null))
                                continue;
                        }
                        string text = pi.Text;

                        sfo2 = new CreateObjectInfo(pi.ObjectType, new Type[0], new object[0]);
                        node3 = treeList1.AppendNode(new object[] { text }, node, sfo2);
                        node3.ImageIndex = (int)ImageEnum.ChildNormal;
                        node3.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                }
                SetNodeVisible(node);

                #endregion

                #region 外部(第三方)程序
                // External programs come from OtherExeList.xml in the startup folder. Each row
                // supplies FileFullName and Alias. The recipe has no type, only IsExe and ExePath,
                // which OpenForm checks before it touches ObjectType.
                DataSet ds = new DataSet();
                string fileName = Application.StartupPath + "\\OtherExeList.xml";
                if (System.IO.File.Exists(fileName))
                {
                    ds.ReadXml(fileName);

                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            sfo2 = new CreateObjectInfo(null, null, null);
                            sfo2.IsExe = true;
                            sfo2.ExePath = GenericObject.ConvertToString(dr["FileFullName"]);
                            node3 = treeList1.AppendNode(new object[] { GenericObject.ConvertToString(dr["Alias"]) }, node, sfo2);
                            node3.ImageIndex = (int)ImageEnum.ChildNormal;
                            node3.SelectImageIndex = (int)ImageEnum.ChildSelect;
                        }
                    }
                }
                SetNodeVisible(node);
                #endregion

                treeList1.BestFitColumns();

            }
            catch (Exception ex)
            {
                Torvoza.Eip.ExceptionManager.ShowMessage(ex.Message, "错误", ex.ToString());
            }
            finally
            {
                treeList1.EndUpdate();
            }
        }

        private void InitReportNode(TreeListNode parentNode, TreeListNode node, CreateObjectInfo sfo)
        {
            // Report entries come from the server, so offline this section stays empty.
            if (Torvoza.Common.GlobalObject.IsOffline)
                return;

            DataTable dt = Torvoza.Com.Agent.Right.GetUIModuleNetByRight(Torvoza.Common.GlobalObject.UserID, Torvoza.Eip.AccessRightManager.IsCompatibleMode).Tables[0];
            // SetVersion is applied to the module table with "S,V,U" before filtering. Only rows
            // whose ID lies strictly between 200000 and 300000 are treated as reports.
            Torvoza.Eip.AccessRightManager.SetVersion(dt, "S,V,U");

            var rows = from r in dt.AsEnumerable() where r.Field<int>("ID") > 200000 && r.Field<int>("ID") < 300000 select r;

            Type reportType = null;
            string fileName = string.Empty;

            // The deferred query runs twice: once in ToArray for the count check and again in
            // ToList for the loop.
            if (rows.ToArray().Length > 0)
            {
                rows.ToList().ForEach(r =>
                {
                    // Modules whose ID starts with "_" are skipped, as are those the user has no
                    // right for.
                    if (!r.Field<string>("ModuleID").StartsWith("_") && GlobalDorvitecObject.RightListObject.IsHaveModuleRight(r.Field<string>("ModuleID")))
                    {
                        fileName = r.Field<string>("FileName").Trim();
                        if (fileName.EndsWith(".dll"))
                        {
                            // FileName is turned into an assembly name for Assembly.Load; for
                            // example, "Reports.Sales.dll" becomes "Reports.Sales". FullTypeName
                            // then picks the report class inside that assembly.
                            fileName = fileName.Substring(0, fileName.Length - 4);
                        }

                        reportType = Assembly.Load(fileName).GetType(r.Field<string>("FullTypeName").Trim());


                        sfo = new CreateObjectInfo(reportType, new Type[0], new object[0]);

                        node = treeList1.AppendNode(new object[] { r.Field<string>("ModuleName") }, parentNode, sfo);

                        node.ImageIndex = (int)ImageEnum.ChildNormal;
                        node.SelectImageIndex = (int)ImageEnum.ChildSelect;
                    }
                });
            }
        }

        /// <summary>
        /// 用插件类型替换树中对应的系统模块，如 BuildInStock 改为 BuildInStockPlugin
        /// </summary>
        private bool PluginReplaceModule(Type pluginType, string systemMoldue, TreeListNodes nodes)
        {
            // Depth-first search in which children are tried before their parent. Only the first
            // node whose recipe type's FullName equals systemMoldue is changed. Its new recipe
            // uses the parameterless constructor, so the old constructor values, TypeAlias and
            // IsShowDialog are dropped.
            if (nodes == null) nodes = treeList1.Nodes;
            foreach (TreeListNode node in nodes)
            {
                if (PluginReplaceModule(pluginType, systemMoldue, node.Nodes))
                    return true;

                if (node.Tag == null)
                    continue;
                CreateObjectInfo info = (CreateObjectInfo)node.Tag;
                if (info.ObjectType == null)
                    continue;
                if (info.ObjectType.FullName == systemMoldue)
                {
                    info = new CreateObjectInfo(pluginType, new Type[0], new object[0]);
                    node.Tag = info;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 特定终端模式下隐藏树形菜单的子节点
        /// </summary>
        private void SetNodeVisible(TreeListNode parentNode)
        {
            // Hides only the direct children of the given node, and only in MiteNixMode.
            if (!Dorvitec.Generic.GlobalDorvitec.MiteNixMode)
            {
                return;
            }
            foreach (TreeListNode node in parentNode.Nodes)
            {
                node.Visible = false;
            }
        }

        /// <summary>
        /// 判断窗体是否涉及网络
        /// </summary>
        /// <returns></returns>
        private bool IsCanOpen(CreateObjectInfo sfo)
        {
            // Online, every form may open. Offline, only the POS forms, the listed plugin forms,
            // and the stock-count form (and that one only when the timestamp column exists) are
            // allowed; anything else shows a message and returns false.
            bool isCanOpen = false;
            if (!GenericObject.IsOffline)
            {
                isCanOpen = true;
            }
            else
            {
                // && binds tighter than ||, so the timestamp-column condition applies to
                // ShopPdStockForm alone.
                if (sfo.ObjectType.Equals(typeof(Torvoza.Pos.PosForm)) ||
                    sfo.ObjectType.FullName.Contains("Enhancement.OrdersForm") ||
                    sfo.ObjectType.FullName.Contains("Enhancement.PosForm") ||
                    sfo.ObjectType.FullName.Contains("Torvoza.Plugin.PosForm") ||
                    sfo.ObjectType.Equals(typeof(Torvoza.Eip.ShopPdStockForm)) && GenericObject.IsHasTimestampColumn ||
                    sfo.ObjectType.FullName.Contains("Torvoza.Plugin.LocalStockByCustomerForm"))
                {
                    isCanOpen = true;
                }
                else
                {
                    MessageBox.Show("该模块不能在离线状态下使用。", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    isCanOpen = false;
                }
            }
            return isCanOpen;
        }

        /// <summary>
        /// 判断某个窗体是否被打开
        /// </summary>
        /// <param name="formName">窗体类名</param>
        /// <returns>已打开的窗体，或者null</returns>
        private DevExpress.XtraEditors.XtraForm GetTheFormOpened(string formName)
        {
            // Returns the registered instance for the key, or null, which tells OpenForm to create
            // a new one.
            if (_OpenedFormList.Contains(formName))
            {
                return (DevExpress.XtraEditors.XtraForm)_OpenedFormList[formName];
            }
            else
            {
                return null;
            }
        }

        #endregion

        private void treeList1_DoubleClick(object sender, EventArgs e)
        {
            OpenForm(treeList1.FocusedNode, false);
        }

        /// <summary>
        /// 打开子窗体
        /// </summary>
        /// <param name="openFormNode"></param>
        /// <param name="isOpenNewForm">
        /// 是否打开新窗体，如果该值为True，则表示
        /// 打开一个窗体的新实例,否则采用单例方式
        /// </param>
        private void OpenForm(TreeListNode openFormNode, bool isOpenNewForm)
        {
            try
            {
                // Turns a tree node's recipe into a shown form. It handles external programs,
                // reuses an open single instance, checks offline permission, and builds the form
                // by reflection. It picks one of three hosting styles: AreaWorkBase types inside a
                // MainConsole, BaseReport types inside a FormReport, and any other type as an
                // XtraForm.
                Cursor = Cursors.WaitCursor;

                // Root nodes and an empty search result both end here, without an error.
                if (openFormNode == null || openFormNode.Tag == null)
                {
                    return;
                }


                XtraForm xf = null;
                ConstructorInfo ci = null;

                CreateObjectInfo sfo = (CreateObjectInfo)openFormNode.Tag;


                #region 标准的打开收银窗体
                if (sfo.ObjectType != null && sfo.ObjectType.Equals(typeof(Torvoza.Pos.PosForm)))
                {
                    // The check-order node is redirected to the toolbar handler, which may
                    // substitute a plugin type. The plain POS node continues down the normal path.
                    if (sfo.TypeAlias == "CheckOrder")
                    {
                        barButtonCheckOrder_ItemClick(null, null);
                        return;
                    }
                }
                #endregion

                if (sfo.IsExe)//打开第三方程序
                {
                    if (System.IO.File.Exists(sfo.ExePath))
                    {
                        Process.Start(sfo.ExePath);
                    }
                    return;
                }
                // Registry key: the type's Name, overridden by TypeAlias when one is set.
                string objectType = sfo.ObjectType.Name;

                if (!string.IsNullOrEmpty(sfo.TypeAlias))
                {
                    objectType = sfo.TypeAlias;
                }

                xf = GetTheFormOpened(objectType);
                // An open single instance is reused unless a new instance was asked for or the
                // recipe is a dialog. Permission is checked again first: an open network form is
                // closed if the client has gone offline since it was opened.
                if (xf != null && !isOpenNewForm && !sfo.IsShowDialog)
                {
                    if (IsCanOpen(sfo))
                    {
                        xf.Activate();
                    }
                    else
                    {
                        xf.Close();
                    }
                }
                else
                {
                    ci = sfo.ObjectType.GetConstructor(sfo.ParameterType);
                    object[] po = sfo.ParameterValue;

                    if (IsCanOpen(sfo))
                    {
                        //判断打开窗体的类型
                        if (sfo.ObjectType.BaseType.Equals(typeof(Dorvitec.Windows.AreaWorkBase)))
                        {
                            // A work area declared without constructor arguments is switched to
                            // its (MainConsole) constructor, so that slot 0 can carry the host.
                            // This changes the node's stored recipe, so later opens use the new
                            // signature directly.
                            if (sfo.ParameterType.Length == 0)
                            {
                                sfo.ParameterType = new Type[] { typeof(Dorvitec.Windows.MainConsole) };
                                sfo.ParameterValue = new object[] { null };
                                ci = sfo.ObjectType.GetConstructor(sfo.ParameterType);
                                po = sfo.ParameterValue;
                            }

                            //打开作业区的窗体
                            Dorvitec.Windows.MainConsole mc = new Dorvitec.Windows.MainConsole(GlobalDorvitecObject, DorvitecGeneric);
                            mc.Text = openFormNode.GetDisplayText("ModuleName");
                            // po is the recipe's own ParameterValue array, so the new console also
                            // stays stored in the node's recipe after this call.
                            po[0] = mc;
                            Dorvitec.Windows.AreaWorkBase awb = (Dorvitec.Windows.AreaWorkBase)ci.Invoke(po);
                            mc.OpenWork(awb);
                            awb.ClearWorkToolsEx();
                            mc.MdiParent = this;
                            mc.Show();
                            mc.ActiveControl = awb.ActiveCtrl();
                            // The console is registered under the type or alias key. PageRemoved
                            // later removes it using the work area's Name, so the entry is cleared
                            // only when that Name equals this key.
                            if (!isOpenNewForm)
                            {
                                if (!_OpenedFormList.Contains(objectType))
                                {
                                    _OpenedFormList.Add(objectType, mc);
                                }
                            }
                        }
                        else if (sfo.ObjectType.BaseType.Equals(typeof(Torvoza.Report.Core.BaseReport)))
                        {
                            // Reports are never registered, so every open builds a new FormReport
                            // around a new report instance.
                            Type t = sfo.ObjectType;
                            Torvoza.Report.Core.BaseReport baseReport = (Torvoza.Report.Core.BaseReport)Activator.CreateInstance(t, po);
                            string text = openFormNode.GetDisplayText("ModuleName");//打开报表窗体
                            Torvoza.Report.Core.FormReport formReport = new Torvoza.Report.Core.FormReport() { Report = baseReport, Text = text, MdiParent = this };
                            formReport.Show();
                        }
                        else
                        {
                            XtraForm objf = (XtraForm)ci.Invoke(po);
                            objf.Text = openFormNode.GetDisplayText("ModuleName");

                            if (!sfo.IsShowDialog)
                            {
                                objf.MdiParent = this;
                                objf.Show();
                            }
                            else
                            {
                                // ShowDialog blocks until the dialog closes. Registration below
                                // still runs afterwards, but dialog recipes always skip the reuse
                                // branch, so such an entry is never activated.
                                objf.ShowDialog();
                            }
                            if (!isOpenNewForm)
                            {
                                if (!_OpenedFormList.Contains(objectType))
                                {
                                    // Tag keeps the recipe so that PageRemoved can recover the
                                    // TypeAlias key when the tab closes.
                                    objf.Tag = sfo;
                                    _OpenedFormList.Add(objectType, objf);

                                }
                            }
                        }

                        // Forms that implement PluginManager.IPlugin get a blue tab header,
                        // applied to the page just selected by Show.
                        if (sfo.ObjectType.GetInterface("PluginManager.IPlugin") != null)
                            SetSelectedPageStyle();

                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void SetSelectedPageStyle()
        {
            this.xtraTabbedMdiManager1.SelectedPage.Appearance.Header.ForeColor = System.Drawing.Color.Blue;
        }

        private void SetNoUpBillCount(object sender, EventArgs e)
        {
            // Counts locally saved checks still waiting for upload. For example, 3 pending gives
            // the "UnUploadQty" caption followed by "3" and shows the icon; 0 shows the text only.
            // It is called through Invoke from CheckOffline and as PosForm's
            // UpdateNotDealBillCount handler.
            int count = _LocalCheck.GetToDealCheckListCount(GlobalDorvitecObject.ShopID);
            barStaticUnUploadQty.Caption = GetCaption("UnUploadQty") + count.ToString();
            if (count > 0)
            {
                barStaticUnUploadQty.Links[0].UserPaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            }
            else
            {
                barStaticUnUploadQty.Links[0].UserPaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            }
        }

        private void treeList1_Click(object sender, EventArgs e)
        {
            // A click on the tree opens the guide viewer only when none is alive, then sends it
            // the focused node. While a viewer exists, further clicks do nothing here.
            if (_FormGuid == null || _FormGuid.IsDisposed)
            {

                _FormGuid = new FormGuideViewer(_EventObj);
                _FormGuid.MdiParent = this;
                _FormGuid.Show();
                _EventObj.OnFocusedNodeChanged(treeList1.FocusedNode);
            }
        }

        #region 退出系统，并及时保存相应的系统数据

        private void FormMdiParent_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Skips the prompt when another handler has already cancelled, or when the close comes
            // from Application.Exit (as in the cannot-connect path), so those closes are never
            // blocked.
            if (e.Cancel)
            {
                return;
            }

            if (e.CloseReason == CloseReason.ApplicationExitCall)
            {
                return;
            }

            // The unfinished-day-balance prompt appears only when no plain POS form is registered
            // under the "PosForm" key.
            if (!_OpenedFormList.Contains(typeof(Torvoza.Pos.PosForm).Name))
            {
                //离线没有日结记录
                if (!GenericObject.IsOffline)
                {
                    // Online, the server decides whether the shop date is balanced; the question
                    // is asked only when it is not, and No cancels the close.
                    if (!e.Cancel && !Torvoza.Fgs.Agent.PosDayBalance.IsPosBalance(Torvoza.Common.GlobalObject.ShopID.Trim(), Torvoza.Common.GlobalObject.ShopDate))
                    {
                        if (DialogResult.No == DevExpress.XtraEditors.XtraMessageBox.Show(GetCaption("当前渠道没做日结，是否选择退出？"),
                            LanguageManager.GetLanguage("Common", "Message"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            e.Cancel = true;
                        }
                    }
                }
                else
                {
                    PosDayBalanceBusiness localPosDayBalance = new PosDayBalanceBusiness();
                    // Offline, the last locally recorded balance date is used. A shop date later
                    // than it, for example shop day 10 against balance day 9, counts as unbalanced
                    // and triggers the same prompt.
                    DateTime manualDate = localPosDayBalance.GetPosDayBalanceDate(Torvoza.Common.GlobalObject.ShopID.Trim());
                    if (Torvoza.Common.GlobalObject.ShopDate > manualDate)
                    {
                        if (!e.Cancel && DialogResult.No == DevExpress.XtraEditors.XtraMessageBox.Show(GetCaption("当前渠道没做日结，是否选择退出？"),
                            LanguageManager.GetLanguage("Common", "Message"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        #endregion

        #region 定时显示预警信息

        private void SetTimer()
        {
            // All settings are in minutes except LoginIntervalTime, which is in seconds. Empty
            // values fall back to 2, 10, 60 and 1; the last two also replace values of zero or
            // less.
            string downLoadTime = DorvitecGeneric.GetOptions("DownloadGoodsDataTime");
            string upLoadTime = DorvitecGeneric.GetOptions("UploadCheckDataTime");
            string loginIntervalTime = DorvitecGeneric.GetOptions("LoginIntervalTime");
            string ofExcuteProInterval = DorvitecGeneric.GetOptions("OfflineExcuteProgramInterval");

            if (downLoadTime.Trim() == "")
            {
                downLoadTime = "2";
            }
            if (upLoadTime.Trim() == "")
            {
                upLoadTime = "10";
            }
            if (loginIntervalTime.Trim() == "" || GenericObject.ConvertToInt(loginIntervalTime) <= 0)
            {
                loginIntervalTime = "60";
            }
            if (ofExcuteProInterval.Trim() == "" || GenericObject.ConvertToInt(ofExcuteProInterval) <= 0)
            {
                ofExcuteProInterval = "1";
            }

            // Minutes become milliseconds; for example, UploadCheckDataTime "5" gives 5 × 60 ×
            // 1000 = 300000 ms.
            timerDownload.Interval = System.Convert.ToInt32(downLoadTime) * 60 * 1000;
            timerUpLoad.Interval = System.Convert.ToInt32(upLoadTime) * 60 * 1000;
            // Seconds become milliseconds; the default "60" gives a probe every 60000 ms.
            timerCheckOffline.Interval = System.Convert.ToInt32(loginIntervalTime) * 1000;
            timerOfflineExcuteFile.Interval = System.Convert.ToInt32(ofExcuteProInterval) * 60 * 1000;
            // Only the offline-program timer is started here. timerUpLoad and timerCheckOffline
            // are already enabled by the designer and just take their new intervals.
            timerOfflineExcuteFile.Start();
        }

        private void CheckOffline()
        {
            try
            {
                // Runs on timer threads and from the UI. The flag makes a probe that starts while
                // another is still running return immediately.
                if (_IsRuningCheckOffline)
                    return;

                _IsRuningCheckOffline = true;

                DateTime begin = DateTime.Now;
                // The probe is timed so that a slow answer can count as offline.
                bool offline = !this.DorvitecGeneric.CanConnected();
                DateTime end = DateTime.Now;

                GenericObject.IsOffline = offline;
                Torvoza.Common.GlobalObject.IsOffline = offline;

                int pingTimeOutValue = GenericObject.ConvertToInt(DorvitecGeneric.GetOptions("AutoOfflineTimeoutValue"));//单位秒
                // A positive AutoOfflineTimeoutValue, in seconds, forces offline when the probe
                // was slower. For example, a value of 5 with a probe of 7.2 s sets both flags to
                // offline even though the server answered.
                if (pingTimeOutValue > 0 && (end - begin).TotalSeconds > pingTimeOutValue)
                {
                    GenericObject.IsOffline = true;
                    Torvoza.Common.GlobalObject.IsOffline = true;
                }

                System.Threading.Thread.Sleep(0);

                EventHandler eventForm = new EventHandler(SetNoUpBillCount);
                // Invoke is synchronous and runs SetNoUpBillCount on the UI thread, because this
                // method is usually called from a background thread.
                this.Invoke(eventForm, new object[] { null, null });

                if (offline)
                {
                    string text = LanguageManager.GetLanguage("Common", "Offline", this.Language);
                    UpdateStatusBarOffLine(text);
                }
                else
                {
                    string text = LanguageManager.GetLanguage("Common", "Online", this.Language);
                    UpdateStatusBarOffLine(text);
                }
            }
            catch (Exception ex)
            {
                // Once the form is disposed, errors such as a failed Invoke during shutdown are
                // dropped without a message.
                if (this.IsDisposed)
                    return;
                Torvoza.Eip.ExceptionManager.ShowMessage("检测联接状态出错", "错误", ex.ToString());
            }
            finally
            {
                _IsRuningCheckOffline = false;
            }
        }

        /// <summary>
        /// 上传数据至服务器
        /// </summary>
        /// <param name="curLocalCheckID"></param>
        public void Upload(object curLocalCheckID)
        {

            // Runs on its own thread, started by timerUpLoad_Tick with "" or by a caller with one
            // check ID. It first syncs day-balance dates in both directions, then uploads checks
            // one by one. The batch stops at the first upload failure or lock, so later checks
            // wait for the next run.
            if (_IsRuningUpload)
                return;

            if (GenericObject.IsOffline)
            {
                return;
            }

            _IsRuningUpload = true;

            try
            {
                UpdateStatusBar(GetCaption("SynchroData"), true);

                DataTable dtPosDay = _LocalPosDayBalance.GetPosDayBalanceDateDataTable(GlobalDorvitecObject.ShopID);
                DataRow curRow = null;
                // Each locally stored balance date that is not yet dealt is written to the server
                // and deleted locally when ReturnID is not negative. Dates already dealt are just
                // deleted.
                for (int i = 0; i < dtPosDay.Rows.Count; i++)
                {
                    curRow = dtPosDay.Rows[i];
                    if (!_LocalPosDayBalance.IsDealed(GlobalDorvitecObject.ShopID, Convert.ToDateTime(curRow["BalanceDate"])))
                    {
                        Torvoza.Fgs.Agent.PosDayBalance.WritePosBalanceDate(
                            this.GlobalDorvitecObject.ShopID,
                            Convert.ToDateTime(curRow["BalanceDate"]),
                            GenericObject.ConvertToDecimal(curRow["ReserveMoney"]),
                            Convert.ToDateTime(curRow["Input_Date"]));

                        if (DorvitecGeneric.ReturnID >= 0)
                        {
                            _LocalPosDayBalance.DeletePosDayBalanceDate(GlobalDorvitecObject.ShopID, Convert.ToDateTime(curRow["BalanceDate"]));
                        }
                    }
                    else
                    {
                        _LocalPosDayBalance.DeletePosDayBalanceDate(GlobalDorvitecObject.ShopID, Convert.ToDateTime(curRow["BalanceDate"]));
                    }
                }

                // Copies the server's latest balance date back into the local store.
                // DateTime.MinValue is treated as no date and skipped.
                DateTime serverPosDayBalaceDate = DorvitecGeneric.GetPosBalaceDate(GlobalDorvitecObject.ShopID);
                if (DorvitecGeneric.ReturnID >= 0)
                {
                    if (!serverPosDayBalaceDate.Equals(DateTime.MinValue))
                    {
                        _LocalPosDayBalance.WritePosDayBalanceDate(GlobalDorvitecObject.ShopID, serverPosDayBalaceDate);
                        _LocalPosDayBalance.DealPosDayBalance(GlobalDorvitecObject.ShopID, serverPosDayBalaceDate);
                    }
                }

                DataTable dt;
                // An empty argument selects all pending checks; otherwise only the check with that
                // local ID is loaded.
                if (curLocalCheckID.ToString() == "")
                {
                    dt = _LocalCheck.GetToDealCheckList(GlobalDorvitecObject.ShopID);
                }
                else
                {
                    dt = _LocalCheck.GetCheck(curLocalCheckID.ToString());
                }

                string localCheckID = "";
                bool isDuplication = true;
                if (dt.Rows.Count > 0)
                {
                    DataTable dtCheckDetail;
                    DataTable dtPayment;
                    DataTable dtTokenCoil;
                    DataTable dtVipAmount;
                    DataTable dtCheckScale;
                    DataTable dtDepositCardUse;
                    DataTable dtCheckSPromoEx;
                    DataTable dtGoodsLabelBill;
                    DataTable bankTranDt;
                    foreach (DataRow dr in dt.Rows)
                    {
                        string manualID = dr["Manual_ID"].ToString();
                        localCheckID = dr["CheckID"].ToString();
                        dtCheckDetail = _LocalCheck.GetCheckDetail(localCheckID);
                        dtPayment = _LocalCheck.GetPayment(localCheckID);
                        dtTokenCoil = _LocalCheck.GetCheckTokenCoil(localCheckID);
                        dtVipAmount = _LocalCheck.GetCheckVipAmount(localCheckID);
                        dtCheckScale = _LocalCheck.GetCheckScale(localCheckID);
                        dtDepositCardUse = _LocalCheck.GetDepositCardUse(localCheckID);
                        dtCheckSPromoEx = _LocalCheck.GetCheckSPromoEx(localCheckID);
                        dtGoodsLabelBill = _LocalCheck.GetGoodsLabelBill(localCheckID);
                        bankTranDt = _LocalCheck.GetCheckBankCardTran(localCheckID);
                        if (dtCheckDetail.Rows.Count == 0)
                        {
                            GenericObject.WriteTextLog("dtCheckDetail table 没有记录");
                        }
                        // With IsSaveToTempTable set to "1", duplicates are checked with the Ex
                        // variant. The manual ID and customer ID identify a sale already on the
                        // server.
                        if (DorvitecGeneric.GetOptions("IsSaveToTempTable").Trim() == "1")
                        {
                            isDuplication = DorvitecModule.IsExistsShopSalesByManualId2Ex(manualID, dr["Customer_ID"].ToString());
                        }
                        else
                        {
                            isDuplication = DorvitecModule.IsExistsShopSalesByManualId2(manualID, dr["Customer_ID"].ToString());
                        }
                        // A sale already on the server is marked dealt locally and skipped, so it
                        // is never sent twice.
                        if (isDuplication)
                        {
                            GenericObject.WriteTextLog("手工单号重复.   ManualID:" + localCheckID);
                            _LocalCheck.DealCheck(localCheckID);
                            continue;
                        }
                        else
                        {
                            if ((dr["dealed"]) == System.DBNull.Value || dr["dealed"].ToString().Trim() != "1")
                            {
                                // Upload is allowed in temp-table mode, or, in normal mode, only
                                // while the server's "Check" lock is free; otherwise the batch
                                // stops with a busy log entry.
                                if (DorvitecGeneric.GetOptions("IsSaveToTempTable").Trim() == "1"
                                    || (DorvitecGeneric.GetOptions("IsSaveToTempTable").Trim() != "1" && !DorvitecGeneric.IsLocked("Check")))
                                {
                                    string returnValue = Dorvitec.PosOne.ShopSales.Business2(dtCheckDetail, dtPayment, dr, dtTokenCoil, dtVipAmount,
                                        dtCheckScale, dtDepositCardUse, dtCheckSPromoEx, dtGoodsLabelBill, bankTranDt, null);
                                    // These two return texts mean the upload failed. The batch
                                    // stops, and this check stays pending for the next tick.
                                    if (returnValue == "不成功" || returnValue == "无法连接")
                                    {
                                        GenericObject.WriteTextLog(Dorvitec.PosOne.ShopSales.ReturnMessage + "   ManualID:" + localCheckID);
                                        break;
                                    }
                                    else
                                    {
                                        if (DorvitecGeneric.GetOptions("IsSaveToTempTable").Trim() == "1")
                                        {
                                            isDuplication = DorvitecModule.IsExistsShopSalesByManualId2Ex(manualID, dr["Customer_ID"].ToString());
                                        }
                                        else
                                        {
                                            isDuplication = DorvitecModule.IsExistsShopSalesByManualId2(manualID, dr["Customer_ID"].ToString());
                                        }
                                        //进行重复验证然后设置标记
                                        if (isDuplication)
                                        {
                                            // The check is marked dealt only after the server
                                            // confirms the sale. An upload that returned success
                                            // but cannot be found stays pending and is retried
                                            // later.
                                            _LocalCheck.DealCheck(localCheckID);
                                        }
                                    }
                                }
                                else
                                {
                                    GenericObject.WriteTextLog("服务器忙" + "   ManualID:" + localCheckID);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GenericObject.WriteTextLog(ex.ToString());
            }
            finally
            {
                // The flag and the status text are reset in finally, so a thrown exception cannot
                // block future uploads.
                _IsRuningUpload = false;

                UpdateStatusBar(GetCaption("BeReady"), false);
            }
        }

        private void timerCheckOffline_Tick(object sender, EventArgs e)
        {
            // Each tick probes on a new thread so the UI never waits for the network. Overlapping
            // probes are turned away by _IsRuningCheckOffline.
            System.Threading.Thread checkServStatus = new System.Threading.Thread(new System.Threading.ThreadStart(CheckOffline));
            checkServStatus.Start();
        }

        private void timerUpLoad_Tick(object sender, EventArgs e)
        {
            // "" tells Upload to take every pending check.
            System.Threading.Thread upload = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Upload));
            upload.Start("");
        }

        public delegate void InitOpenMessageFormDelegate(int unReadCount);

        private delegate void UpdateStatusBarDelegate(string statusText, bool isShowImage);

        /// <summary>
        /// 更新状态栏
        /// </summary>
        /// <param name="statusText"></param>
        /// <param name="isShowImage"></param>
        public void UpdateStatusBar(string statusText, bool isShowImage)
        {
            // BeginInvoke queues the change for the UI thread and returns at once, so any thread
            // may call this, provided the window handle exists.
            UpdateStatusBarDelegate uDelegate = new UpdateStatusBarDelegate(this.DoUpdateStatusBar);
            this.BeginInvoke(uDelegate, new object[] { statusText, isShowImage });
        }

        public void DoUpdateStatusBar(string statusText, bool isShowImage)
        {
            // The hidden lblPicUpdaing image is shown while a sync runs (Upload passes true) and
            // hidden again when it finishes.
            barStaticReady.Caption = statusText;
            lblPicUpdaing.Visible = isShowImage;
            barStaticReady.Refresh();
            lblPicUpdaing.Refresh();
        }

        private void UpdateStatusBarOffLine(string statusText)
        {
            // Posted to the UI thread because CheckOffline usually runs on a timer thread.
            this.BeginInvoke(new MethodInvoker(delegate { barStaticOffline.Caption = statusText; }));
        }

        #endregion

        #region 退出窗体子视图，更新全局的窗体视图列表

        private void xtraTabbedMdiManager1_PageRemoved(object sender, DevExpress.XtraTabbedMdi.MdiTabPageEventArgs e)
        {
            // Builds the same key OpenForm used when it registered the form. A MainConsole is
            // keyed by its work area's Name; other forms by their Name, or by the TypeAlias in
            // their CreateObjectInfo Tag. Without this cleanup, a closed single-instance form
            // would stay in the registry and be activated again.
            string key = "";
            if (e.Page.MdiChild.GetType().Equals(typeof(Dorvitec.Windows.MainConsole)))
            {
                Dorvitec.Windows.MainConsole mc = (Dorvitec.Windows.MainConsole)e.Page.MdiChild;
                key = mc.GetAreaWork.Name;
            }
            else
            {
                XtraForm form = (XtraForm)e.Page.MdiChild;
                key = form.Name;
                if (form.Tag != null && !string.IsNullOrEmpty(((CreateObjectInfo)form.Tag).TypeAlias))
                {
                    key = ((CreateObjectInfo)form.Tag).TypeAlias;
                }
            }
            if (_OpenedFormList.Contains(key))
            {
                _OpenedFormList.Remove(key);
            }
        }

        private void FormMdiParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The logout is logged on the server only when online. Dog.LogoutDog then releases
                // the dog session, and the process kills itself, so nothing registered after this
                // handler runs. Any exception is swallowed.
                if (!GenericObject.IsOffline)
                    Torvoza.Eip.BusinessCommon.RecordOperateLogData(0, "SylaVel.dll",
                   "LogOut", "Spos退出", GlobalDorvitecObject.ShopID, "");
                Dog.LogoutDog();//cyberCno 退出时停止通讯
                Process.GetCurrentProcess().Kill();
            }
            catch
            {

            }

        }

        #endregion

        private void barButtonAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The about box is modal and disposed as soon as it closes.
            FormAboutPos frm = new FormAboutPos();
            frm.ShowDialog();
            frm.Dispose();
        }

        private void treeList1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter on the tree opens the focused node, like a double-click.
                OpenForm(treeList1.FocusedNode, false);
            }
        }

        void timerOfflineExcuteFile_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread each interval, and once directly when the client goes
            // offline. While the local OfflineExcuteProgram flag is true and the configured file
            // exists, every call starts another copy of that program.
            bool isAutoExcute = GenericObject.ConvertToBoolean(_LocalGeneric.GetValue("OfflineExcuteProgram", false));
            if (isAutoExcute)
            {
                string fileName = GenericObject.ConvertToString(_LocalGeneric.GetValue("OfflineExcuteProgramFileName", ""));
                if (System.IO.File.Exists(fileName))
                {
                    Process.Start(fileName);
                }
            }
        }


        private void barButtonAlert_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (GenericObject.IsOffline)
                return;
        }

        /// <summary>
        /// Set in Shown's finally. It stops the waiting-form thread and also marks startup as
        /// finished for barButtonPOS_ItemClick, which skips its lock check before that because
        /// Shown's finally performs the same check itself.
        /// </summary>
        private bool _StopShowWaitingForm = false;

        private void FormMdiParent_Shown(object sender, EventArgs e)
        {
            System.Threading.Thread showWaitingForm = null;
            try
            {
                // The waiting form runs on its own thread and keeps refreshing until
                // _StopShowWaitingForm is set in the finally block below.
                showWaitingForm = new System.Threading.Thread(new System.Threading.ThreadStart(ShowWaitingForm));
                showWaitingForm.Start();
                // The language must be set before LoadCaptionsProperty, SetFormCaptions and every
                // later GetCaption call, since all of them read it.
                this.Language = GlobalDorvitecObject.LanguageID;
                LoadCaptionsProperty("FormMdiParent");
                Dorvitec.Generic.GlobalDorvitec.VersionMode = Dorvitec.Generic.VersionMode.SimpleVersion;
                Torvoza.Common.GlobalObject.VersionMode = Torvoza.Common.VersionMode.SimpleVersion;
                barButtonAlert.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                SetIEList();

                SetFormCaptions();

                // SetAccessRight must come before the automatic POS or check-order opening further
                // down, which reads the visibility it sets.
                SetAccessRight();

                barStaticOperator.Caption = GetCaption("Operator") + ":" + GlobalDorvitecObject.UserID + "(" + GlobalDorvitecObject.UserName + ")";

                barStaticCustomer.Caption = "渠道：" + GlobalDorvitecObject.ShopID + " " + GlobalDorvitecObject.ShopName;
                barStaticShopDate.Caption = "日期：" + GlobalDorvitecObject.ShopDate;
                barStaticCashier.Caption = "收银员：" + GlobalDorvitecObject.UserName;
                barStaticBanChe.Caption = "班次：" + GlobalDorvitecObject.UserShift;
                barStaticMachineCode.Caption = "机器号：" + GlobalDorvitecObject.Machine;
                barStaticVersion.Caption = "版本：" + Application.ProductVersion;

                // The banner image is read from image\SposMain.jpg in the startup folder, or
                // SposMain.png if that is missing. The folder is created when absent.
                string imageFolder = string.Format("{0}\\image", Application.StartupPath);
                if (!System.IO.Directory.Exists(imageFolder))
                    System.IO.Directory.CreateDirectory(imageFolder);
                string fileName = string.Format("{0}\\SposMain.jpg", imageFolder);
                if (System.IO.File.Exists(fileName))
                    barStaticItem2.Glyph = Bitmap.FromFile(fileName);
                else
                {
                    fileName = string.Format("{0}\\SposMain.png", imageFolder);
                    if (System.IO.File.Exists(fileName))
                        barStaticItem2.Glyph = Bitmap.FromFile(fileName);
                }

                // Started without an argument, so no reconnect login is done at first;
                // GlobalDorvitec_ConnectStatusChange restarts it with one.
                if (!_BackWorderCheckDog.IsBusy)
                {
                    _BackWorderCheckDog.RunWorkerAsync();
                }

                //显示时钟
                if (!_BackWorderShowTime.IsBusy)
                {
                    _BackWorderShowTime.RunWorkerAsync();
                }

                if (!_BackWorderUpdateStaticBar.IsBusy)
                {
                    _BackWorderUpdateStaticBar.RunWorkerAsync();
                }

                if (Dorvitec.Generic.GlobalDorvitec.MiteNixMode)
                {
                    Dorvitec.Pos.FormInputWindows fTrackPad = Dorvitec.Pos.FormInputWindows.GetInstance(0);
                    fTrackPad.SetParentForm(this, 0);
                    fTrackPad.Show();
                }

                if (Dorvitec.Generic.GlobalDorvitec.MiteNixMode)
                {
                    this.ControlBox = false;
                    treeList1.SelectImageList = this.imageList2;
                }
                this.Text = this.Text + "   (" + DorvitecGeneric.GetOptions("CompanyName") + ")";

                // The tree must exist before CheckOffline and the automatic openings, and before
                // any guide button or event tries to find nodes in it.
                InitTreeview();
                SetTimer();
                CheckOffline();

                // POS opens automatically when its button is visible; only when it is not does the
                // check-order form open instead.
                if (this.barButtonPOS.Visibility != DevExpress.XtraBars.BarItemVisibility.Never)
                {
                    barButtonPOS_ItemClick(null, null);
                }
                else if (this.barButtonCheckOrder.Visibility != DevExpress.XtraBars.BarItemVisibility.Never)
                {
                    barButtonCheckOrder_ItemClick(null, null);
                }

                if (GenericObject.ConvertToInt(DorvitecGeneric.GetOptions("PosLoginAutoPopupBusinessCenterForm")) == 1)
                    barButtonAlert2_ItemClick(null, null);

                if (DorvitecGeneric.GetOptions("AutoShowAlert").Trim() == "1" && !GenericObject.IsOffline)
                {
                    bool isHaveAlertData = IsHaveAlertDate();

                    // The alert button is enabled only when alert data exists and the user has the
                    // "UnPosted" right. The icon is shown only when it is enabled.
                    barButtonAlert.Enabled = isHaveAlertData && GlobalDorvitecObject.RightListObject.IsHaveModuleRight("UnPosted");
                    if (barButtonAlert.Enabled)
                    {
                        barButtonAlert.Links[0].UserPaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                    }
                    else
                    {
                        barButtonAlert.Links[0].UserPaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
                    }

                }


                if (GlobalDorvitecObject.RightListObject.IsHaveModuleRight("UseMessage"))
                {
                    // MessageInterval is read as an int and passed on to
                    // MessageManager.MessageCenter along with the user ID and name.
                    int intervalTime = GenericObject.ConvertToInt(DorvitecGeneric.GetOptions("MessageInterval"));
                    this._MessageCenter = new MessageManager.MessageCenter(GlobalDorvitecObject.UserID, intervalTime, GlobalDorvitecObject.UserName);
                    this._MessageCenter.ParentForm = this;
                    this._MessageCenter.ShopReminderForm = false;
                    this._MessageCenter.NewMessageComming += new EventHandler<MessageManager.MessageEventArgs>(_MessageCenter_NewMessageComming);
                    this._MessageCenter.ReadMessage += new EventHandler<MessageManager.MessageEventArgs>(_MessageCenter_ReadMessage);
                }
                else
                {
                    barButtonMessage.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }

            }
            finally
            {
                _StopShowWaitingForm = true;
                // Join waits until the waiting form is closed, so the lock-check message below is
                // not hidden behind it.
                showWaitingForm.Join();
                Cursor = Cursors.Default;
                // A positive Cust_LockSystemBillExceptionCycle enables the check. For example, "7"
                // passes 7 to ExistCustomerException; an empty, zero or non-numeric value skips
                // it. When exceptions exist, any PosForm opened during startup is disposed.
                string mqpResult = Dorvitec.LocalBusiness.ChannelOptions.GetCustomerValue(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, "Cust_LockSystemBillExceptionCycle");
                int mqpInterval;
                bool bMQPOperation = Int32.TryParse(mqpResult, out mqpInterval);
                if (bMQPOperation && mqpInterval > 0)
                {
                    bool bLockPOS = Torvoza.Com.Agent.Warning.ExistCustomerException(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, mqpInterval);
                    if (bLockPOS)
                    {
                        MessageBox.Show("有未处理单据需处理，门店不能进行销售", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        foreach (Form frm in this.MdiChildren)
                        {
                            if (frm is Torvoza.Pos.PosForm)
                            {
                                frm.Dispose();
                            }
                        }
                    }
                }
            }


            #region 插件初始化
            // ExecAddIn runs last, after the whole startup sequence, so the plugin sees the
            // finished tree, toolbar and forms.
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            object obj = pManager.GetPluginFunction(typeof(IAddBarItem).Name);
            if (obj != null)
            {
                ((IAddBarItem)obj).ExecAddIn(this);
            }
            #endregion

            // The report setup runs on a background worker so the window is usable while it
            // completes.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(InitApplicaData);
            worker.RunWorkerAsync();

            Torvoza.Common.GenericCommon.WriteTextLog("strar MDI END");

        }

        /// <summary>
        /// 显示加载窗体
        /// </summary>
        private void ShowWaitingForm()
        {
            Dorvitec.Common.WaitingForm waitingForm = null;
            try
            {
                // Skips creating a form when one named "WaitingForm" is already open. The loop
                // also ends when the global StopShowWaitingForm flag is set elsewhere.
                if (System.Windows.Forms.Application.OpenForms["WaitingForm"] == null)
                {
                    waitingForm = new Dorvitec.Common.WaitingForm();
                    waitingForm.ShowText = Torvoza.Eip.LanguageManager.GetLanguage("Logon", "Logoning");
                    waitingForm.TopMost = true;
                    waitingForm.Show();
                    waitingForm.Refresh();
                }
                while (!_StopShowWaitingForm && !Torvoza.Common.GlobalObject.StopShowWaitingForm)
                {
                    if (waitingForm != null) waitingForm.Refresh();
                }
                if (waitingForm != null) waitingForm.Close();
            }
            finally
            {
                if (waitingForm != null) waitingForm.Close();
            }
        }

        private void InitApplicaData(object sender, DoWorkEventArgs e)
        {
            // Caches the ShopSales print layout and sets static operator, locale and fixed web
            // credentials on the report helper. ResetBaseLocale is called last, after Locale has
            // been set.
            Dorvitec.Print.ModulePrint.CacheReport("ShopSales", "SizeVertical");
            //初始化报表设计器 
            Dorvitec.Report.Define.ReportHelper.Operator = GlobalDorvitecObject.UserID;
            Dorvitec.Report.Define.ReportHelper.Locale = GlobalDorvitecObject.LanguageID;
            Dorvitec.Report.Define.ReportHelper.WebUser = "001";
            Dorvitec.Report.Define.ReportHelper.WebPassword = "REPORT_PASSWORD_PLACEHOLDER";
            Dorvitec.Report.Generic.Util.ResetBaseLocale();
        }

        private void barButtonMessage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // _MessageCenter exists only when this button is visible. Opening the message form
            // also clears the unread suffix.
            this._MessageCenter.OpenMessageForm();
            barButtonMessage.Caption = GenericObject.ConvertToString(barButtonMessage.Tag);
        }

        public void InvokeOpenMessageForm(int unReadCount)
        {
            // Delegate.Invoke runs OpenMessageForm directly on the calling thread.
            InitOpenMessageFormDelegate del = new InitOpenMessageFormDelegate(OpenMessageForm);
            del.Invoke(unReadCount);
        }
        public void OpenMessageForm(int unReadCount)
        {
            // An open ReminderForm is found by its type name and brought forward. Otherwise a new
            // one, owned by this form, reports the unread count.
            MessageManager.ReminderForm frm = (MessageManager.ReminderForm)System.Windows.Forms.Application.OpenForms[typeof(MessageManager.ReminderForm).Name];
            if (frm != null)
            {
                frm.Activate();
            }
            else
            {
                frm = new MessageManager.ReminderForm();
                frm.Message = string.Format("您有{0}条新消息，请查收！", unReadCount.ToString());
                frm.Show(this);
            }
        }

        private void _MessageCenter_NewMessageComming(object sender, MessageManager.MessageEventArgs e)
        {
            // Appends the count to the base caption kept in Tag; for example, "Msg" with 3 unread
            // becomes "Msg(3)". A count of 0 restores the plain text.
            if (e.UnReadCount > 0)
                barButtonMessage.Caption = GenericObject.ConvertToString(barButtonMessage.Tag) + string.Format("({0})", e.UnReadCount.ToString());
            else
                barButtonMessage.Caption = GenericObject.ConvertToString(barButtonMessage.Tag);
        }

        private void _MessageCenter_ReadMessage(object sender, MessageManager.MessageEventArgs e)
        {
            // The suffix is cleared only when the reader reports the messages as handled.
            if (e.Handled)
            {
                barButtonMessage.Caption = GenericObject.ConvertToString(barButtonMessage.Tag);
            }
        }

        private void barButtonRestar_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // No is the default button. On Yes, the dog session is released and a new process is
            // started, the open PosForm saves its XML, and Environment.Exit ends this process even
            // if saving throws.
            if (MessageBox.Show(GetCaption("RestarApplication"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Dog.LogoutDog();
                System.Diagnostics.Process.Start(Application.ExecutablePath);
                Application.DoEvents();
                try
                {
                    Torvoza.Pos.PosForm pos = (Torvoza.Pos.PosForm)System.Windows.Forms.Application.OpenForms["PosForm"];
                    if (pos != null)
                        pos.SaveXml();
                }
                catch { }
                finally
                {
                    Environment.Exit(0);
                }
            }
        }

        private void OpenForm(CreateObjectInfo sfo, bool isOpenNewForm, string caption)
        {
            // Variant of OpenForm used by toolbar buttons and events, which have a recipe and
            // caption instead of a tree node. It differs in three ways: a work area is registered
            // under the work area's Name, a form named "PosForm" gets its pending-check event
            // wired, and plugin forms keep the default tab style.
            try
            {
                Cursor = Cursors.WaitCursor;
                if (sfo == null)
                {
                    return;
                }
                XtraForm xf = null;
                if (sfo.IsExe)//打开第三方程序
                {
                    if (System.IO.File.Exists(sfo.ExePath))
                    {
                        Process.Start(sfo.ExePath);
                    }
                    return;
                }
                ConstructorInfo ci = null;
                string objectType = sfo.ObjectType.Name;
                if (!string.IsNullOrEmpty(sfo.TypeAlias))
                {
                    objectType = sfo.TypeAlias;
                }
                xf = GetTheFormOpened(objectType);
                // Reusing an open instance keeps its old caption; the caption argument is used
                // only when a new form is built.
                if (xf != null && !isOpenNewForm && !sfo.IsShowDialog)
                {
                    if (IsCanOpen(sfo))
                    {
                        xf.Activate();
                    }
                    else
                    {
                        xf.Close();
                    }
                }
                else
                {
                    ci = sfo.ObjectType.GetConstructor(sfo.ParameterType);
                    object[] po = sfo.ParameterValue;

                    if (IsCanOpen(sfo))
                    {
                        //判断打开窗体的类型
                        if (sfo.ObjectType.BaseType.Equals(typeof(Dorvitec.Windows.AreaWorkBase)))
                        {
                            if (sfo.ParameterType.Length == 0)
                            {
                                sfo.ParameterType = new Type[] { typeof(Dorvitec.Windows.MainConsole) };
                                sfo.ParameterValue = new object[] { null };
                                ci = sfo.ObjectType.GetConstructor(sfo.ParameterType);
                                po = sfo.ParameterValue;
                            }

                            //打开作业区的窗体
                            Dorvitec.Windows.MainConsole mc = new Dorvitec.Windows.MainConsole(GlobalDorvitecObject, DorvitecGeneric);
                            mc.Text = caption;
                            po[0] = mc;
                            Dorvitec.Windows.AreaWorkBase awb = (Dorvitec.Windows.AreaWorkBase)ci.Invoke(po);
                            mc.OpenWork(awb);
                            awb.ClearWorkToolsEx();
                            mc.MdiParent = this;
                            mc.Show();
                            mc.ActiveControl = awb.ActiveCtrl();
                            if (!isOpenNewForm)
                            {
                                // The work area's Name is also the key PageRemoved uses, so this
                                // entry is always removed when the tab closes.
                                if (!_OpenedFormList.Contains(awb.Name))
                                {
                                    _OpenedFormList.Add(awb.Name, mc);
                                }
                            }
                        }
                        else if (sfo.ObjectType.BaseType.Equals(typeof(Torvoza.Report.Core.BaseReport)))
                        {
                            Type t = sfo.ObjectType;
                            Torvoza.Report.Core.BaseReport baseReport = (Torvoza.Report.Core.BaseReport)Activator.CreateInstance(t, po);
                            Torvoza.Report.Core.FormReport formReport = new Torvoza.Report.Core.FormReport() { Report = baseReport, Text = caption, MdiParent = this };
                            formReport.Show();
                        }
                        else
                        {
                            XtraForm objf = (XtraForm)ci.Invoke(po);
                            objf.Text = caption;
                            // The match is on the class name, so a plugin replacement also called
                            // PosForm gets the handler whenever it declares an
                            // UpdateNotDealBillCount event.
                            if (sfo.ObjectType.Name == "PosForm")
                            {
                                System.Reflection.EventInfo ei = sfo.ObjectType.GetEvent("UpdateNotDealBillCount");
                                if (ei != null)
                                {
                                    ei.AddEventHandler(objf, new EventHandler(this.SetNoUpBillCount));
                                }
                            }
                            if (!sfo.IsShowDialog)
                            {
                                objf.MdiParent = this;
                                objf.Show();
                            }
                            else
                            {
                                objf.ShowDialog();
                            }
                            if (!isOpenNewForm)
                            {
                                if (!_OpenedFormList.Contains(objectType))
                                {
                                    objf.Tag = sfo;
                                    _OpenedFormList.Add(objectType, objf);
                                }
                            }
                        }

                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void barButtonPOS_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Before startup is finished, Shown's finally performs this lock check itself.
            // Afterwards each click checks again and refuses to open POS while unhandled bills
            // exist.
            if (_StopShowWaitingForm)
            {
                string mqpResult = Dorvitec.LocalBusiness.ChannelOptions.GetCustomerValue(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, "Cust_LockSystemBillExceptionCycle");
                int mqpInterval;
                bool bMQPOperation = Int32.TryParse(mqpResult, out mqpInterval);
                if (bMQPOperation && mqpInterval > 0)
                {
                    bool bLockPOS = Torvoza.Com.Agent.Warning.ExistCustomerException(Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.ShopID, mqpInterval);
                    if (bLockPOS)
                    {
                        MessageBox.Show("有未处理单据需处理，门店不能进行销售", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            CreateObjectInfo sfo = null;
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            PluginInfo[] pluginTypeList = pManager.GetPluginTypeList();
            if (pluginTypeList != null)
            {
                foreach (PluginInfo pi in pluginTypeList)
                {

                    // The first plugin that replaces Torvoza.Pos.PosForm is opened instead of the
                    // standard form, with the same (SposMainForm, bool false) arguments. With no
                    // alias, its key is its own type Name.
                    if (pi.ReplaceModule == "Torvoza.Pos.PosForm")
                    {
                        sfo = new CreateObjectInfo(pi.ObjectType, new Type[] { typeof(SposMainForm), typeof(bool) }, new object[] { this, false });
                        OpenForm(sfo, false, GetCaption("POS"));
                        return;
                    }
                }
            }
            sfo = new CreateObjectInfo(typeof(Torvoza.Pos.PosForm), new Type[] { typeof(SposMainForm), typeof(bool) }, new object[] { this, false });
            OpenForm(sfo, false, GetCaption("POS"));
        }

        private void barButtonKPI_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        private void barButtonOrder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A plugin replacing FormRetailOrder is built with its parameterless constructor; the
            // standard form needs the GlobalDorvitec session object.
            CreateObjectInfo sfo = null;
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            PluginInfo[] pluginTypeList = pManager.GetPluginTypeList();
            if (pluginTypeList != null)
            {
                foreach (PluginInfo pi in pluginTypeList)
                {

                    if (pi.ReplaceModule == "Dorvitec.PosOne.FormRetailOrder")
                    {
                        sfo = new CreateObjectInfo(pi.ObjectType, new Type[0], new object[0]);
                        OpenForm(sfo, false, GetCaption("FormRetailOrder"));
                        return;
                    }
                }
            }
            sfo = new CreateObjectInfo(typeof(Dorvitec.PosOne.FormRetailOrder), new Type[] { typeof(Dorvitec.Generic.GlobalDorvitec) }, new object[] { GlobalDorvitecObject });
            OpenForm(sfo, false, GetCaption("FormRetailOrder"));
        }

        private void barButtonAlert2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CreateObjectInfo sfo = null;
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            // GetInstance creates an instance only to learn the plugin type; OpenForm then builds
            // the form that is actually shown.
            object businessCenterForm = pManager.GetInstance("Enhancement.BusinessCenterForm", null, null);
            if (businessCenterForm != null)
            {
                sfo = new CreateObjectInfo(businessCenterForm.GetType(), new Type[0], new object[0]);
                OpenForm(sfo, false, GetCaption("渠道驾驶舱"));

                Type type = businessCenterForm.GetType();
                EventInfo einfo = type.GetEvent("OpenFormByType");
                // The open form is looked up by the name "BusinessCenterForm", and its
                // OpenFormByType event is subscribed, so entries chosen there open through the
                // navigation tree.
                einfo.AddEventHandler(Application.OpenForms["BusinessCenterForm"], new EventHandler<Dorvitec.Generic.OpenFormByTypeEventArgs>(BusinessCenterForm_OpenFormByType));

            }
            else
            {
                sfo = new CreateObjectInfo(typeof(Torvoza.Eip.BusinessCenterForm), new Type[0], new object[0]);
                OpenForm(sfo, false, GetCaption("渠道驾驶舱"));

                Torvoza.Eip.BusinessCenterForm businessCenter = (Torvoza.Eip.BusinessCenterForm)Application.OpenForms["BusinessCenterForm"];
                if (businessCenter != null)
                    businessCenter.OpenFormByType += new EventHandler<Dorvitec.Generic.OpenFormByTypeEventArgs>(BusinessCenterForm_OpenFormByType);
            }
        }

        private void BusinessCenterForm_OpenFormByType(object sender, Dorvitec.Generic.OpenFormByTypeEventArgs e)
        {
            // The form type is looked up in the tree so that it opens with the node's full recipe
            // and caption. If no node has that type, nothing opens.
            TreeListNode node = GetNodeByType(e.FormType, treeList1.Nodes);
            OpenForm(node, false);
        }

        private void barButtonVip_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The VIP root is found by its literal text "VIP". The viewer is created if needed,
            // sent the node, brought forward and titled with the button caption. Report, business,
            // customer-service and extend buttons below follow the same pattern with their own
            // roots.
            TreeListNode node = treeList1.FindNodeByFieldValue("ModuleName", "VIP");
            if (_FormGuid == null || _FormGuid.IsDisposed)
            {
                _FormGuid = new FormGuideViewer(_EventObj);
                _FormGuid.MdiParent = this;
                _FormGuid.Show();
                _EventObj.OnFocusedNodeChanged(node);
            }
            _EventObj.OnFocusedNodeChanged(node);
            _FormGuid.Activate();
            _FormGuid.Text = barButtonVip.Caption;
        }

        private void barShopManagerBoard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The board URL is the configured base with the logon path appended, adding a "/" only
            // when the base lacks one. {0} and {1} then receive the encoded user ID and the
            // encrypted password, the same way SetIEList builds them.
            string url = DorvitecGeneric.GetOptions("ShopManagerBoardURL").Trim();
            url += url.EndsWith("/") ? "auth/logon?u={0}&p={1}" : "/auth/logon?u={0}&p={1}";
            string pwd = "";
            DataTable dt = GenericBusiness.GetTableData("right", "password", string.Format(" AND userno = '{0}'", (Torvoza.Common.GlobalObject.UserID ?? "").Replace("'", "''")));
            if (GenericObject.IsHasRow(dt))
                pwd = GenericObject.ConvertToString(dt.Rows[0]["password"]);
            string encrptPwd = GenericObject.EncryptEx(pwd, "ENCRYPT_KEY_PLACEHOLDER");
            url = string.Format(url, System.Web.HttpUtility.UrlEncode(Torvoza.Common.GlobalObject.UserID), encrptPwd);

            try
            {
                Assembly asm = null;
                string dllName = "Torvoza.WebBrowser.dll";
                string pathFile = System.Windows.Forms.Application.StartupPath + "\\" + dllName;
                if (System.IO.File.Exists(pathFile))
                {
                    asm = Assembly.LoadFile(pathFile);
                    Torvoza.Controls.Form webBrowser = (Torvoza.Controls.Form)asm.CreateInstance("Torvoza.Eip.Controls.WebBrowserForm", true, BindingFlags.Default, null, new object[] { url }, null, null);
                    webBrowser.Text = e.Item.Caption;
                    webBrowser.MdiParent = this;
                    webBrowser.Show();
                }
            }
            catch (Exception ex)
            {
                Torvoza.Eip.ExceptionManager.ShowMessage(ex.Message, "错误", ex.ToString());
            }
        }

        private void barButtonReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListNode node = treeList1.FindNodeByFieldValue("ModuleName", GetCaption("ReportParentNode"));
            if (_FormGuid == null || _FormGuid.IsDisposed)
            {
                _FormGuid = new FormGuideViewer(_EventObj);
                _FormGuid.MdiParent = this;
                _FormGuid.Show();
                _EventObj.OnFocusedNodeChanged(node);
            }
            _EventObj.OnFocusedNodeChanged(node);
            _FormGuid.Activate();
            _FormGuid.Text = barButtonReport.Caption;
        }

        private void barButtonBusiness_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListNode node = treeList1.FindNodeByFieldValue("ModuleName", GetCaption("Business"));
            if (_FormGuid == null || _FormGuid.IsDisposed)
            {
                _FormGuid = new FormGuideViewer(_EventObj);
                _FormGuid.MdiParent = this;
                _FormGuid.Show();
                _EventObj.OnFocusedNodeChanged(node);
            }
            _EventObj.OnFocusedNodeChanged(node);
            _FormGuid.Activate();
            _FormGuid.Text = barButtonBusiness.Caption;
        }

        private void BusinessGuideForm_OpenFormByType(object sender, Dorvitec.Generic.OpenFormByTypeEventArgs e)
        {
            TreeListNode node = GetNodeByType(e.FormType, treeList1.Nodes);
            OpenForm(node, false);
        }

        private void barButtonCustomerService_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListNode node = treeList1.FindNodeByFieldValue("ModuleName", GetCaption("CustomerService"));
            if (_FormGuid == null || _FormGuid.IsDisposed)
            {
                _FormGuid = new FormGuideViewer(_EventObj);
                _FormGuid.MdiParent = this;
                _FormGuid.Show();
                _EventObj.OnFocusedNodeChanged(node);
            }
            _EventObj.OnFocusedNodeChanged(node);
            _FormGuid.Activate();
            _FormGuid.Text = barButtonCustomerService.Caption;
        }

        private void CustomerService_OpenFormByType(object sender, Dorvitec.Generic.OpenFormByTypeEventArgs e)
        {
            CreateObjectInfo sfo = new CreateObjectInfo(e.FormType, new Type[] { typeof(Dorvitec.Windows.MainConsole) }, new object[] { null });

            OpenForm(sfo, false, e.Caption);
        }

        private TreeListNode GetNodeByType(Type type, TreeListNodes nodes)
        {
            // Depth-first search in which children are searched before their parent. It returns
            // the first node whose recipe type equals the given type exactly; a subclass does not
            // match.
            TreeListNode node = null;
            if (nodes == null) nodes = treeList1.Nodes;
            foreach (TreeListNode currentNode in nodes)
            {
                node = GetNodeByType(type, currentNode.Nodes);
                if (node != null)
                    return node;

                if (currentNode.Tag == null)
                    continue;
                CreateObjectInfo info = (CreateObjectInfo)currentNode.Tag;
                if (info.ObjectType != null && info.ObjectType.Equals(type))
                {
                    return currentNode;
                }
            }
            return null;
        }

        private void barButtonExtend_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListNode node = treeList1.FindNodeByFieldValue("ModuleName", GetCaption("RetailParentNode"));
            if (_FormGuid == null || _FormGuid.IsDisposed)
            {
                _FormGuid = new FormGuideViewer(_EventObj);
                _FormGuid.MdiParent = this;
                _FormGuid.Show();
                _EventObj.OnFocusedNodeChanged(node);
            }
            _EventObj.OnFocusedNodeChanged(node);
            _FormGuid.Activate();
            _FormGuid.Text = barButtonExtend.Caption;
        }

        private void ExtendGuideForm_OpenFormByType(object sender, Dorvitec.Generic.OpenFormByTypeEventArgs e)
        {
            TreeListNode node = GetNodeByType(e.FormType, treeList1.Nodes);
            OpenForm(node, false);
        }

        /// <summary>
        /// 更新预警信息模块
        /// </summary>
        /// <param name="e"></param>
        private void UpdateStaticBar(System.ComponentModel.ProgressChangedEventArgs e)
        {
            // UserState holds two rows: warning data, which may be null, and sales data. The
            // warning row is also kept in barStaticInfo1.Tag for the click handler. The sales text
            // alternates by the worker's counter: even values (0, 2, …) show day figures, odd ones
            // month figures, switching every minute.
            if (e.UserState != null && e.UserState.GetType().Equals(typeof(System.Data.DataRow[])))
            {
                System.Data.DataRow[] rows = (System.Data.DataRow[])e.UserState;
                System.Data.DataRow drWarning = rows[0];
                System.Data.DataRow drSales = rows[1];
                string s = "";
                if (drWarning != null)
                {
                    s = string.Format("{0}   涉及单据数量: {1}   涉及商品数量: {2}", drWarning["ItemName"], drWarning["BillCount"], drWarning["Quantity"]);
                    barStaticInfo1.Caption = s;
                    barStaticInfo1.Tag = drWarning;
                }
                if (drSales != null)
                {
                    if (e.ProgressPercentage % 2 == 0)
                    {
                        s = string.Format("本日生意额: {0}   本日销售目标: {1}   本日达标率: {2}", drSales["DayAmount"], drSales["DayTarget"], drSales["DayEfficiency"]);
                    }
                    else
                    {
                        s = string.Format("本月生意额: {0}   本月销售目标: {1}   本月达标率: {2}", drSales["MonthAmount"], drSales["MonthTarget"], drSales["MonthEfficiency"]);
                    }
                    barStaticInfo2.Caption = s;
                }
            }
        }

        private void StaticInfoLink()
        {
            // Clicking the warning text opens a find form for that warning's ItemKey, titled with
            // its ItemName.
            if (barStaticInfo1.Tag == null)
                return;
            DataRow dr = (DataRow)barStaticInfo1.Tag;
            string itemKey = GenericObject.ConvertToString(dr["ItemKey"]);
            Torvoza.Pos.FormFind find = new Torvoza.Pos.FormFind(itemKey, GlobalDorvitec.GlobalDorvitecObject, this);
            find.MdiParent = this;
            find.Text = Torvoza.Eip.LanguageManager.GetLanguage("", "", GenericObject.ConvertToString(dr["ItemName"]));
            find.Show();
        }

        /// <summary>
        /// 每分钟向服务器读取渠道的预警商品与本日、本月的生意额和目标
        /// </summary>
        private void _BackWorderUpdateStaticBar_DoWork(object sender, DoWorkEventArgs e)
        {
            // Queries the server once every 60000 ms, counting passes in i so that UpdateStaticBar
            // can alternate its text. A report is sent only when a "Sales" table came back, and
            // then the "Warning" table and a first sales row are expected as well. Only Shown
            // starts this worker, so an exception here ends it for the session.
            for (int i = 0; !_BackWorderUpdateStaticBar.CancellationPending; i++)
            {
                DataSet ds = DorvitecGeneric.GetWarningInfo(GlobalDorvitecObject.ShopID);
                if (ds.Tables.Contains("Sales"))
                {
                    DataRow drWarning = ds.Tables["Warning"].Rows.Count > 0 ? ds.Tables["Warning"].Rows[0] : null;
                    _BackWorderUpdateStaticBar.ReportProgress(i, new DataRow[] { drWarning, ds.Tables["Sales"].Rows[0] });
                }
                System.Threading.Thread.Sleep(60000);
            }
        }

        private void _BackWorderUpdateStaticBar_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateStaticBar(e);
        }

        private void barStaticInfo1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            StaticInfoLink();
        }

        private void barButtonCheckOrder_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the check-order flavour of the POS form: constructor flag true and TypeAlias
            // "CheckOrder", giving it its own registry key beside the plain POS form. A plugin
            // that replaces PosForm is used when present.
            CreateObjectInfo sfo = null;
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            PluginInfo[] pluginTypeList = pManager.GetPluginTypeList();
            if (pluginTypeList != null)
            {
                foreach (PluginInfo pi in pluginTypeList)
                {

                    if (pi.ReplaceModule == "Torvoza.Pos.PosForm")
                    {
                        sfo = new CreateObjectInfo(pi.ObjectType, new Type[] { typeof(SposMainForm), typeof(bool) }, new object[] { this, true });
                        sfo.TypeAlias = "CheckOrder";
                        OpenForm(sfo, false, GetCaption("CheckOrder"));
                        return;
                    }
                }
            }
            sfo = new CreateObjectInfo(typeof(Torvoza.Pos.PosForm), new Type[] { typeof(SposMainForm), typeof(bool) }, new object[] { this, true });
            sfo.TypeAlias = "CheckOrder";
            OpenForm(sfo, false, GetCaption("CheckOrder"));
        }

        private void CustomEventManager_MainFormStatusChanged(object sender, Torvoza.Common.CommonEventArgs e)
        {
            // Forwards main-form status changes to an IMainFormStatusChanged plugin, if one
            // exists, together with the bar manager and the event value under the key
            // "EventValue".
            PluginManager.PluginManager pManager = new PluginManager.PluginManager();
            object obj = pManager.GetPluginFunction(typeof(IMainFormStatusChanged).Name);
            if (obj != null)
            {
                ((IMainFormStatusChanged)obj).MainFormStatusChanged(this, barManager1, new Dictionary<string, object>() { { "EventValue", e.ObjectValue } });
            }


        }
    }
}
