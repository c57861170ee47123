namespace Dorvitec.Main
{
    partial class SposMainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SposMainForm));
            this.xtraTabbedMdiManager1 = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barMenu = new DevExpress.XtraBars.Bar();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonAlert2 = new DevExpress.XtraBars.BarButtonItem();
            this.barShopManagerBoard = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPOS = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barButtonCheckOrder = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonBusiness = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonOrder = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonKPI = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonVip = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExtend = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonReport = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCustomerService = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticCustomer = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticCashier = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticShopDate = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticBanChe = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticMachineCode = new DevExpress.XtraBars.BarStaticItem();
            this.barStatus = new DevExpress.XtraBars.Bar();
            this.barStaticEmpty = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticReady = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticInfo1 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticInfo2 = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticOffline = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticUnUploadQty = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticOperator = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticTimer = new DevExpress.XtraBars.BarStaticItem();
            this.barStaticVersion = new DevExpress.XtraBars.BarStaticItem();
            this.barTool = new DevExpress.XtraBars.Bar();
            this.barButtonBrowse = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemIElist = new DevExpress.XtraBars.BarSubItem();
            this.barButtonMessage = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRestar = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonExit = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonEmpty = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAlert = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanelGuid = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.ModuleName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barMdiChildrenListItem1 = new DevExpress.XtraBars.BarMdiChildrenListItem();
            this.barToolbarsListItem1 = new DevExpress.XtraBars.BarToolbarsListItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem4 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.bar2 = new DevExpress.XtraBars.Bar();
            this.lblPicUpdaing = new System.Windows.Forms.Label();
            this.timerDownload = new System.Windows.Forms.Timer(this.components);
            this.timerUpLoad = new System.Windows.Forms.Timer(this.components);
            this.timerCheckOffline = new System.Windows.Forms.Timer(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerAlter = new System.ComponentModel.BackgroundWorker();
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.dockPanelGuid.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabbedMdiManager1
            // 
            this.xtraTabbedMdiManager1.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InAllTabPagesAndTabControlHeader;
            this.xtraTabbedMdiManager1.MdiParent = this;
            this.xtraTabbedMdiManager1.PageRemoved += new DevExpress.XtraTabbedMdi.MdiTabPageEventHandler(this.xtraTabbedMdiManager1_PageRemoved);
            // 
            // barManager1
            // 
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMenu,
            this.barStatus,
            this.barTool});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.DockManager = this.dockManager1;
            this.barManager1.Form = this;
            this.barManager1.Images = this.imageList1;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonBrowse,
            this.barButtonExit,
            this.barStaticEmpty,
            this.barStaticReady,
            this.barStaticOffline,
            this.barSubItem1,
            this.barStaticItem1,
            this.barButtonAbout,
            this.barMdiChildrenListItem1,
            this.barToolbarsListItem1,
            this.barSubItemIElist,
            this.barButtonItem1,
            this.barStaticOperator,
            this.barButtonAlert,
            this.barButtonEmpty,
            this.barStaticUnUploadQty,
            this.barButtonMessage,
            this.barButtonRestar,
            this.barStaticTimer,
            this.barStaticItem2,
            this.barButtonPOS,
            this.barButtonBusiness,
            this.barStaticItem3,
            this.barButtonOrder,
            this.barButtonKPI,
            this.barButtonAlert2,
            this.barButtonVip,
            this.barShopManagerBoard,
            this.barButtonReport,
            this.barButtonCustomerService,
            this.barStaticItem4,
            this.barStaticCustomer,
            this.barStaticCashier,
            this.barStaticShopDate,
            this.barButtonItem3,
            this.barStaticBanChe,
            this.barButtonExtend,
            this.barStaticInfo1,
            this.barStaticInfo2,
            this.barButtonCheckOrder,
            this.barStaticMachineCode,
            this.barStaticVersion});
            this.barManager1.MaxItemId = 48;
            this.barManager1.StatusBar = this.barStatus;
            // 
            // barMenu
            // 
            this.barMenu.BarName = "菜单";
            this.barMenu.DockCol = 0;
            this.barMenu.DockRow = 1;
            this.barMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticItem2, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonAlert2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barShopManagerBoard, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonPOS, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCheckOrder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonBusiness, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonOrder, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonKPI, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonVip, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonExtend, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonReport, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonCustomerService, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticCustomer, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticCashier, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticShopDate, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticBanChe, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticMachineCode, true)});
            this.barMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMenu.OptionsBar.DrawDragBorder = false;
            this.barMenu.OptionsBar.UseWholeRow = true;
            this.barMenu.Text = "菜单";
            // 
            // barStaticItem2
            // 
            this.barStaticItem2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem2.Glyph = ((System.Drawing.Image)(resources.GetObject("barStaticItem2.Glyph")));
            this.barStaticItem2.Id = 20;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticItem3
            // 
            this.barStaticItem3.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem3.Id = 23;
            this.barStaticItem3.Name = "barStaticItem3";
            this.barStaticItem3.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barButtonAlert2
            // 
            this.barButtonAlert2.Caption = "驾驶舱";
            this.barButtonAlert2.Id = 26;
            this.barButtonAlert2.Name = "barButtonAlert2";
            this.barButtonAlert2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAlert2_ItemClick);
            // 
            // barShopManagerBoard
            // 
            this.barShopManagerBoard.Caption = "店长看板";
            this.barShopManagerBoard.Id = 28;
            this.barShopManagerBoard.Name = "barShopManagerBoard";
            this.barShopManagerBoard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barShopManagerBoard_ItemClick);
            // 
            // barButtonPOS
            // 
            this.barButtonPOS.Caption = "  收银  ";
            this.barButtonPOS.Id = 21;
            this.barButtonPOS.Name = "barButtonPOS";
            this.barButtonPOS.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPOS_ItemClick);
            // 
            // barButtonCheckOrder
            // 
            this.barButtonCheckOrder.Caption = "核销订单";
            this.barButtonCheckOrder.Id = 45;
            this.barButtonCheckOrder.Name = "barButtonCheckOrder";
            this.barButtonCheckOrder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCheckOrder_ItemClick);
            // 
            // barButtonBusiness
            // 
            this.barButtonBusiness.Caption = "终端物流";
            this.barButtonBusiness.Id = 22;
            this.barButtonBusiness.Name = "barButtonBusiness";
            this.barButtonBusiness.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonBusiness_ItemClick);
            // 
            // barButtonOrder
            // 
            this.barButtonOrder.Caption = "智能补货";
            this.barButtonOrder.Id = 24;
            this.barButtonOrder.Name = "barButtonOrder";
            this.barButtonOrder.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonOrder_ItemClick);
            // 
            // barButtonKPI
            // 
            this.barButtonKPI.Caption = " KPI ";
            this.barButtonKPI.Id = 25;
            this.barButtonKPI.Name = "barButtonKPI";
            this.barButtonKPI.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonKPI.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonKPI_ItemClick);
            // 
            // barButtonVip
            // 
            this.barButtonVip.Caption = "会员管理";
            this.barButtonVip.Id = 27;
            this.barButtonVip.Name = "barButtonVip";
            this.barButtonVip.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonVip_ItemClick);
            // 
            // barButtonExtend
            // 
            this.barButtonExtend.Caption = "辅助模块";
            this.barButtonExtend.Id = 41;
            this.barButtonExtend.Name = "barButtonExtend";
            this.barButtonExtend.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExtend_ItemClick);
            // 
            // barButtonReport
            // 
            this.barButtonReport.Caption = "智能分析";
            this.barButtonReport.Id = 29;
            this.barButtonReport.Name = "barButtonReport";
            this.barButtonReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonReport_ItemClick);
            // 
            // barButtonCustomerService
            // 
            this.barButtonCustomerService.Caption = "客户服务";
            this.barButtonCustomerService.Id = 30;
            this.barButtonCustomerService.Name = "barButtonCustomerService";
            this.barButtonCustomerService.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCustomerService_ItemClick);
            // 
            // barStaticCustomer
            // 
            this.barStaticCustomer.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticCustomer.Caption = " ";
            this.barStaticCustomer.Id = 33;
            this.barStaticCustomer.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Gray;
            this.barStaticCustomer.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barStaticCustomer.Name = "barStaticCustomer";
            this.barStaticCustomer.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticCashier
            // 
            this.barStaticCashier.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticCashier.Caption = " ";
            this.barStaticCashier.Id = 35;
            this.barStaticCashier.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Gray;
            this.barStaticCashier.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barStaticCashier.Name = "barStaticCashier";
            this.barStaticCashier.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticShopDate
            // 
            this.barStaticShopDate.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticShopDate.Caption = " ";
            this.barStaticShopDate.Id = 37;
            this.barStaticShopDate.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Gray;
            this.barStaticShopDate.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barStaticShopDate.Name = "barStaticShopDate";
            this.barStaticShopDate.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticBanChe
            // 
            this.barStaticBanChe.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticBanChe.Caption = " ";
            this.barStaticBanChe.Id = 40;
            this.barStaticBanChe.ItemAppearance.Normal.ForeColor = System.Drawing.Color.Gray;
            this.barStaticBanChe.ItemAppearance.Normal.Options.UseForeColor = true;
            this.barStaticBanChe.Name = "barStaticBanChe";
            this.barStaticBanChe.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticMachineCode
            // 
            this.barStaticMachineCode.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticMachineCode.Id = 46;
            this.barStaticMachineCode.Name = "barStaticMachineCode";
            this.barStaticMachineCode.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStatus
            // 
            this.barStatus.BarName = "状态栏";
            this.barStatus.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatus.DockCol = 0;
            this.barStatus.DockRow = 0;
            this.barStatus.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatus.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticEmpty),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticReady, DevExpress.XtraBars.BarItemPaintStyle.Standard),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticInfo1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticInfo2, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticOffline, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticUnUploadQty, "", true, true, true, 0,  null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barStaticOperator, "", true, true, true, 0,  null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticTimer),
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticVersion, true)});
            this.barStatus.OptionsBar.AllowQuickCustomization = false;
            this.barStatus.OptionsBar.DrawDragBorder = false;
            this.barStatus.OptionsBar.UseWholeRow = true;
            this.barStatus.Text = "状态栏";
            // 
            // barStaticEmpty
            // 
            this.barStaticEmpty.Caption = " ";
            this.barStaticEmpty.Id = 2;
            this.barStaticEmpty.Name = "barStaticEmpty";
            this.barStaticEmpty.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticReady
            // 
            this.barStaticReady.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticReady.Caption = "就绪";
            this.barStaticReady.Id = 3;
            this.barStaticReady.Name = "barStaticReady";
            this.barStaticReady.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticInfo1
            // 
            this.barStaticInfo1.AutoSize = DevExpress.XtraBars.BarStaticItemSize.None;
            this.barStaticInfo1.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticInfo1.Id = 42;
            this.barStaticInfo1.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.barStaticInfo1.ItemAppearance.Normal.Options.UseFont = true;
            this.barStaticInfo1.Name = "barStaticInfo1";
            this.barStaticInfo1.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStaticInfo1.Width = 350;
            this.barStaticInfo1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barStaticInfo1_ItemClick);
            // 
            // barStaticInfo2
            // 
            this.barStaticInfo2.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.barStaticInfo2.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticInfo2.Id = 43;
            this.barStaticInfo2.Name = "barStaticInfo2";
            this.barStaticInfo2.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStaticInfo2.Width = 32;
            // 
            // barStaticOffline
            // 
            this.barStaticOffline.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticOffline.Caption = "在线";
            this.barStaticOffline.Glyph = ((System.Drawing.Image)(resources.GetObject("barStaticOffline.Glyph")));
            this.barStaticOffline.Id = 4;
            this.barStaticOffline.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barStaticOffline.LargeGlyph")));
            this.barStaticOffline.Name = "barStaticOffline";
            this.barStaticOffline.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticOffline.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticUnUploadQty
            // 
            this.barStaticUnUploadQty.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticUnUploadQty.Caption = "未上传核销单数:0";
            this.barStaticUnUploadQty.Glyph = ((System.Drawing.Image)(resources.GetObject("barStaticUnUploadQty.Glyph")));
            this.barStaticUnUploadQty.Id = 16;
            this.barStaticUnUploadQty.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barStaticUnUploadQty.LargeGlyph")));
            this.barStaticUnUploadQty.Name = "barStaticUnUploadQty";
            this.barStaticUnUploadQty.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticOperator
            // 
            this.barStaticOperator.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticOperator.Caption = "操作员:SYSTEM";
            this.barStaticOperator.Glyph = ((System.Drawing.Image)(resources.GetObject("barStaticOperator.Glyph")));
            this.barStaticOperator.Id = 12;
            this.barStaticOperator.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barStaticOperator.LargeGlyph")));
            this.barStaticOperator.Name = "barStaticOperator";
            this.barStaticOperator.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barStaticTimer
            // 
            this.barStaticTimer.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticTimer.Caption = "08:00:01";
            this.barStaticTimer.Glyph = ((System.Drawing.Image)(resources.GetObject("barStaticTimer.Glyph")));
            this.barStaticTimer.Id = 19;
            this.barStaticTimer.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barStaticTimer.LargeGlyph")));
            this.barStaticTimer.Name = "barStaticTimer";
            this.barStaticTimer.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticTimer.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStaticTimer.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barStaticVersion
            // 
            this.barStaticVersion.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticVersion.Caption = "版本：3.0";
            this.barStaticVersion.Glyph = ((System.Drawing.Image)(resources.GetObject("barStaticVersion.Glyph")));
            this.barStaticVersion.Id = 47;
            this.barStaticVersion.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("barStaticVersion.LargeGlyph")));
            this.barStaticVersion.Name = "barStaticVersion";
            this.barStaticVersion.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barStaticVersion.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barTool
            // 
            this.barTool.BarName = "工具";
            this.barTool.DockCol = 0;
            this.barTool.DockRow = 0;
            this.barTool.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTool.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonBrowse, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barSubItemIElist, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonMessage, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonAbout, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonRestar, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonExit, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonEmpty),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.barButtonAlert, DevExpress.XtraBars.BarItemPaintStyle.Caption)});
            this.barTool.OptionsBar.AllowQuickCustomization = false;
            this.barTool.OptionsBar.DrawDragBorder = false;
            this.barTool.OptionsBar.UseWholeRow = true;
            this.barTool.Text = "工具";
            // 
            // barButtonBrowse
            // 
            this.barButtonBrowse.Caption = "导航界面(&G)";
            this.barButtonBrowse.Id = 0;
            this.barButtonBrowse.ImageIndex = 9;
            this.barButtonBrowse.Name = "barButtonBrowse";
            this.barButtonBrowse.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.barButtonBrowse.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonBrowse_ItemClick);
            // 
            // barSubItemIElist
            // 
            this.barSubItemIElist.Caption = "网页浏览器(&I)";
            this.barSubItemIElist.Id = 10;
            this.barSubItemIElist.ImageIndex = 10;
            this.barSubItemIElist.Name = "barSubItemIElist";
            // 
            // barButtonMessage
            // 
            this.barButtonMessage.Caption = "发送消息";
            this.barButtonMessage.Id = 17;
            this.barButtonMessage.ImageIndex = 12;
            this.barButtonMessage.Name = "barButtonMessage";
            this.barButtonMessage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonMessage_ItemClick);
            // 
            // barButtonAbout
            // 
            this.barButtonAbout.Caption = "关于(&H)";
            this.barButtonAbout.Id = 7;
            this.barButtonAbout.ImageIndex = 6;
            this.barButtonAbout.Name = "barButtonAbout";
            this.barButtonAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAbout_ItemClick);
            // 
            // barButtonRestar
            // 
            this.barButtonRestar.Caption = "重新登录(&R)";
            this.barButtonRestar.Id = 18;
            this.barButtonRestar.ImageIndex = 14;
            this.barButtonRestar.Name = "barButtonRestar";
            this.barButtonRestar.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonRestar_ItemClick);
            // 
            // barButtonExit
            // 
            this.barButtonExit.Caption = "退出(&X)";
            this.barButtonExit.Id = 1;
            this.barButtonExit.ImageIndex = 4;
            this.barButtonExit.Name = "barButtonExit";
            this.barButtonExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonExit_ItemClick);
            // 
            // barButtonEmpty
            // 
            this.barButtonEmpty.Caption = "         ";
            this.barButtonEmpty.Enabled = false;
            this.barButtonEmpty.Id = 15;
            this.barButtonEmpty.Name = "barButtonEmpty";
            // 
            // barButtonAlert
            // 
            this.barButtonAlert.Caption = "预警信息";
            this.barButtonAlert.Id = 14;
            this.barButtonAlert.ImageIndex = 11;
            this.barButtonAlert.Name = "barButtonAlert";
            this.barButtonAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAlert_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1021, 81);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 399);
            this.barDockControlBottom.Size = new System.Drawing.Size(1021, 27);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 81);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 318);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1021, 81);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 318);
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelGuid});
            this.dockManager1.MenuManager = this.barManager1;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // dockPanelGuid
            // 
            this.dockPanelGuid.Controls.Add(this.dockPanel1_Container);
            this.dockPanelGuid.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelGuid.ID = new System.Guid("468863d5-e45b-4ef6-8fda-44d491f5e372");
            this.dockPanelGuid.Location = new System.Drawing.Point(0, 191);
            this.dockPanelGuid.Name = "dockPanelGuid";
            this.dockPanelGuid.Options.ShowCloseButton = false;
            this.dockPanelGuid.OriginalSize = new System.Drawing.Size(0, 0);
            this.dockPanelGuid.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelGuid.SavedIndex = 0;
            this.dockPanelGuid.Size = new System.Drawing.Size(63, 278);
            this.dockPanelGuid.Text = "导航";
            this.dockPanelGuid.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Hidden;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.treeList1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 25);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(57, 250);
            this.dockPanel1_Container.TabIndex = 0;
            // 
            // treeList1
            // 
            this.treeList1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.ModuleName});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsSelection.InvertSelection = true;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.SelectImageList = this.imageList1;
            this.treeList1.Size = new System.Drawing.Size(57, 250);
            this.treeList1.TabIndex = 0;
            this.treeList1.Click += new System.EventHandler(this.treeList1_Click);
            this.treeList1.DoubleClick += new System.EventHandler(this.treeList1_DoubleClick);
            this.treeList1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeList1_KeyDown);
            // 
            // ModuleName
            // 
            this.ModuleName.Caption = "ModuleName";
            this.ModuleName.FieldName = "ModuleName";
            this.ModuleName.MinWidth = 35;
            this.ModuleName.Name = "ModuleName";
            this.ModuleName.Visible = true;
            this.ModuleName.VisibleIndex = 0;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "logo.bmp");
            this.imageList1.Images.SetKeyName(1, "App.ico");
            this.imageList1.Images.SetKeyName(2, "Summary.ico");
            this.imageList1.Images.SetKeyName(3, "275.ICO");
            this.imageList1.Images.SetKeyName(4, "Close.ico");
            this.imageList1.Images.SetKeyName(5, "Cross.ico");
            this.imageList1.Images.SetKeyName(6, "flag green.ico");
            this.imageList1.Images.SetKeyName(7, "Folder.ico");
            this.imageList1.Images.SetKeyName(8, "Folder-Closed.ico");
            this.imageList1.Images.SetKeyName(9, "Home.ico");
            this.imageList1.Images.SetKeyName(10, "The Internet.ico");
            this.imageList1.Images.SetKeyName(11, "无标题 (81).ico");
            this.imageList1.Images.SetKeyName(12, "无标题 (24).ico");
            this.imageList1.Images.SetKeyName(13, "26.png");
            this.imageList1.Images.SetKeyName(14, "05.png");
            this.imageList1.Images.SetKeyName(15, "POS9.18.png");
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Help";
            this.barSubItem1.Id = 5;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barStaticItem1)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "Help Center";
            this.barStaticItem1.Id = 6;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barMdiChildrenListItem1
            // 
            this.barMdiChildrenListItem1.Caption = "网页浏览器(&I)";
            this.barMdiChildrenListItem1.Id = 8;
            this.barMdiChildrenListItem1.ImageIndex = 10;
            this.barMdiChildrenListItem1.Name = "barMdiChildrenListItem1";
            // 
            // barToolbarsListItem1
            // 
            this.barToolbarsListItem1.Caption = "barToolbarsListItem1";
            this.barToolbarsListItem1.Id = 9;
            this.barToolbarsListItem1.Name = "barToolbarsListItem1";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "CRM";
            this.barButtonItem1.Id = 11;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barStaticItem4
            // 
            this.barStaticItem4.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Spring;
            this.barStaticItem4.Border = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.barStaticItem4.Caption = "   ";
            this.barStaticItem4.Id = 31;
            this.barStaticItem4.Name = "barStaticItem4";
            this.barStaticItem4.TextAlignment = System.Drawing.StringAlignment.Near;
            this.barStaticItem4.Width = 32;
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = " ";
            this.barButtonItem3.Id = 39;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // bar2
            // 
            this.bar2.BarName = "主菜单";
            this.bar2.DockCol = 0;
            this.bar2.DockRow = 0;
            this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar2.OptionsBar.MultiLine = true;
            this.bar2.OptionsBar.UseWholeRow = true;
            this.bar2.Text = "主菜单";
            // 
            // lblPicUpdaing
            // 
            this.lblPicUpdaing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblPicUpdaing.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.lblPicUpdaing.Image = ((System.Drawing.Image)(resources.GetObject("lblPicUpdaing.Image")));
            this.lblPicUpdaing.Location = new System.Drawing.Point(2, 405);
            this.lblPicUpdaing.Name = "lblPicUpdaing";
            this.lblPicUpdaing.Size = new System.Drawing.Size(16, 15);
            this.lblPicUpdaing.TabIndex = 10;
            this.lblPicUpdaing.Visible = false;
            // 
            // timerDownload
            // 
            this.timerDownload.Interval = 20000;
            // 
            // timerUpLoad
            // 
            this.timerUpLoad.Enabled = true;
            this.timerUpLoad.Interval = 20000;
            // 
            // timerCheckOffline
            // 
            this.timerCheckOffline.Enabled = true;
            this.timerCheckOffline.Interval = 30000;
            this.timerCheckOffline.Tick += new System.EventHandler(this.timerCheckOffline_Tick);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "logo.bmp");
            this.imageList2.Images.SetKeyName(1, "App.ico");
            this.imageList2.Images.SetKeyName(2, "Summary.ico");
            this.imageList2.Images.SetKeyName(3, "275.ICO");
            this.imageList2.Images.SetKeyName(4, "Close.ico");
            this.imageList2.Images.SetKeyName(5, "Cross.ico");
            this.imageList2.Images.SetKeyName(6, "flag green.ico");
            this.imageList2.Images.SetKeyName(7, "Open Folder.ico");
            this.imageList2.Images.SetKeyName(8, "Closed Folder.ico");
            this.imageList2.Images.SetKeyName(9, "Folder.ico");
            this.imageList2.Images.SetKeyName(10, "Folder-Closed.ico");
            this.imageList2.Images.SetKeyName(11, "Home.ico");
            this.imageList2.Images.SetKeyName(12, "The Internet.ico");
            this.imageList2.Images.SetKeyName(13, "无标题 (24).ico");
            // 
            // backgroundWorkerAlter
            // 
            this.backgroundWorkerAlter.WorkerSupportsCancellation = true;
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "POS9.18.png");
            // 
            // SposMainForm
            // 
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1021, 426);
            this.Controls.Add(this.lblPicUpdaing);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular,  System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "SposMainForm";
            this.Text = "丽晶软件：渠道POS系统";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMdiParent_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMdiParent_FormClosed);
            this.Load += new System.EventHandler(this.FormMdiParent_Load);
            this.Shown += new System.EventHandler(this.FormMdiParent_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.dockPanelGuid.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager1;
        public DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar barTool;
        private DevExpress.XtraBars.BarButtonItem barButtonBrowse;
        private DevExpress.XtraBars.BarButtonItem barButtonExit;
        private DevExpress.XtraBars.Bar barStatus;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelGuid;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ModuleName;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarStaticItem barStaticEmpty;
        private DevExpress.XtraBars.BarStaticItem barStaticReady;
        private DevExpress.XtraBars.BarStaticItem barStaticOffline;
        private System.Windows.Forms.Label lblPicUpdaing;
        private DevExpress.XtraBars.Bar barMenu;

        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private System.Windows.Forms.Timer timerDownload;
        private System.Windows.Forms.Timer timerUpLoad;
        private System.Windows.Forms.Timer timerCheckOffline;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraBars.BarButtonItem barButtonAbout;
        private System.Windows.Forms.ImageList imageList2;

        private DevExpress.XtraBars.BarMdiChildrenListItem barMdiChildrenListItem1;
        private DevExpress.XtraBars.BarToolbarsListItem barToolbarsListItem1;
        private DevExpress.XtraBars.BarSubItem barSubItemIElist;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarStaticItem barStaticOperator;
        private DevExpress.XtraBars.BarButtonItem barButtonEmpty;
        private DevExpress.XtraBars.BarButtonItem barButtonAlert;
        private System.ComponentModel.BackgroundWorker backgroundWorkerAlter;
        private DevExpress.XtraBars.BarStaticItem barStaticUnUploadQty;
        private DevExpress.XtraBars.BarButtonItem barButtonMessage;
        private DevExpress.XtraBars.BarButtonItem barButtonRestar;
        private DevExpress.XtraBars.BarStaticItem barStaticTimer;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonPOS;
        private System.Windows.Forms.ImageList imageList3;
        private DevExpress.XtraBars.BarButtonItem barButtonBusiness;
        private DevExpress.XtraBars.BarStaticItem barStaticItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonOrder;
        private DevExpress.XtraBars.BarButtonItem barButtonAlert2;
        private DevExpress.XtraBars.BarButtonItem barButtonKPI;
        private DevExpress.XtraBars.BarButtonItem barButtonVip;
        private DevExpress.XtraBars.BarButtonItem barShopManagerBoard;
        private DevExpress.XtraBars.BarButtonItem barButtonReport;
        private DevExpress.XtraBars.BarButtonItem barButtonCustomerService;
        private DevExpress.XtraBars.BarStaticItem barStaticItem4;
        private DevExpress.XtraBars.BarStaticItem barStaticCustomer;
        private DevExpress.XtraBars.BarStaticItem barStaticCashier;
        private DevExpress.XtraBars.BarStaticItem barStaticShopDate;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarStaticItem barStaticBanChe;
        private DevExpress.XtraBars.BarButtonItem barButtonExtend;
        private DevExpress.XtraBars.BarStaticItem barStaticInfo1;
        private DevExpress.XtraBars.BarStaticItem barStaticInfo2;
        private DevExpress.XtraBars.BarButtonItem barButtonCheckOrder;
        private DevExpress.XtraBars.BarStaticItem barStaticMachineCode;
        private DevExpress.XtraBars.BarStaticItem barStaticVersion;
    }
}
