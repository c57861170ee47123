/*
 * Checks offline detection and the upload of local checks and day balances to the headquarters
 * server. Tests seed local rows with AddLocalCheck and switch the server with StopServer and
 * StartServer. They then call the private CheckOffline method, Form.Upload, or shorten a private
 * timer. Results are read back from the server tables, from the local dealed flags, and from
 * status-bar captions held in private BarItem fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Dorvitec.Generic;
using Xunit;

namespace Spos.Tests
{
    public class OfflineUploadTests : TestHost
    {
        /// <summary>
        /// Reads the caption of the private BarItem field with this name.
        /// </summary>
        private string Caption(string barItem)
        {
            return Get<BarItem>(Form, barItem).Caption;
        }

        /// <summary>
        /// CheckID fills both the CheckID and the CheckDate columns. Each check gets one detail
        /// line and one cash payment of 100. With withDetail false the check has no detail, which
        /// upload refuses.
        /// </summary>
        private void AddLocalCheck(string checkID, string manualID, bool withDetail = true)
        {
            LocalSql("INSERT INTO PosCheck (CheckID, ShopID, Manual_ID, Customer_ID, CheckDate, Amount) VALUES (@p0, 'S001', @p1, '9001', @p0, 100)", checkID, manualID);
            if (withDetail)
                LocalSql("INSERT INTO PosCheckDetail VALUES (@p0, 'A1001', 1, 100, 100)", checkID);
            LocalSql("INSERT INTO PosPayment VALUES (@p0, '现金', 100)", checkID);
        }

        /// <summary>
        /// Rows are sorted by ManualID so comparisons do not depend on upload order. The table
        /// argument lets a test read the temp table instead.
        /// </summary>
        private string[] ServerSales(string table = "ShopSales")
        {
            return ServerQuery("SELECT ManualID FROM " + table + " ORDER BY ManualID").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]).ToArray();
        }

        [Fact]
        public void CheckOfflineFollowsServerAndDownloadsPromotionsWhenBackOnline()
        {
            ShowMainForm();
            AddLocalCheck("C1", "M1");

            StopServer();
            Invoke(Form, "CheckOffline");
            DoEvents(300);
            // Both the generic and the common offline flags must follow the server state.
            Assert.True(GenericObject.IsOffline);
            Assert.True(Torvoza.Common.GlobalObject.IsOffline);
            Assert.Equal("离线", Caption("barStaticOffline"));
            Assert.Equal("未上传核销单数:1", Caption("barStaticUnUploadQty"));

            StartServer();
            // The promotion is added only after the server is back, so finding it locally proves
            // CheckOffline downloads on return.
            ServerSql("INSERT INTO SPromoEx (PromoID, ShopID, ItemKey, PromoPrice, BeginDate, EndDate) VALUES ('P9', 'S001', 'A1002', 9.9, '2026-01-01', '2026-12-31')");
            Invoke(Form, "CheckOffline");
            DoEvents(300);
            Assert.False(GenericObject.IsOffline);
            Assert.Equal("在线", Caption("barStaticOffline"));
            Assert.Contains("P9", LocalSql("SELECT PromoID FROM SPromoEx").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void OfflineOnlyPosAndStockTakingOpen()
        {
            ShowMainForm();
            // All children are closed first, so ActiveMdiChild stays null unless the
            // double-clicked node really opens a window.
            foreach (Form child in Form.MdiChildren)
                child.Close();
            StopServer();
            Invoke(Form, "CheckOffline");

            // The receiving module refuses to open offline and shows a message box, which the
            // fixture records.
            Assert.Null(OpenNode("渠道收货"));
            Assert.Contains("该模块不能在离线状态下使用。", Dialogs);
            Assert.IsType<Torvoza.Eip.ShopPdStockForm>(OpenNode("渠道盘点"));
            Assert.IsType<Torvoza.Pos.PosForm>(OpenNode("POS"));
        }

        [Fact]
        public void OfflineProgramTimerStartsTheLocalProgram()
        {
            ShowMainForm();
            string marker;
            string script = MakeScript(out marker);
            // The two LocalValue rows switch on the offline program and name the script to run.
            LocalSql("INSERT INTO LocalValue VALUES ('OfflineExcuteProgram', '1'), ('OfflineExcuteProgramFileName', @p0)", script);

            System.Timers.Timer timer = Get<System.Timers.Timer>(Form, "timerOfflineExcuteFile");
            // The interval is shortened to 200 ms so the timer fires within WaitFor's limit of
            // about 15 s. It is stopped afterwards so it cannot fire during later tests.
            timer.Interval = 200;
            Assert.True(WaitFor(() => File.Exists(marker)));
            timer.Stop();
        }

        [Fact]
        public void UploadTimerSendsDayBalancesAndChecks()
        {
            ShowMainForm();
            AddLocalCheck("C1", "M1");
            AddLocalCheck("C2", "M2");
            LocalSql("INSERT INTO PosDayBalance VALUES ('S001', '2026-12-01', 500, '2026-12-01 21:00:00', 0)");

            Get<Timer>(Form, "timerUpLoad").Interval = 100;
            // The offline flag is added to the message so a timeout shows whether the form thought
            // the server was gone.
            Assert.True(WaitFor(() => LocalSql("SELECT 1 FROM PosCheck WHERE dealed = 1").Rows.Count == 2), "offline: " + GenericObject.IsOffline);
            // The extra pump lets the day-balance part of the same upload pass finish after both
            // checks are flagged.
            DoEvents(500);

            Assert.Equal(new[] { "M1", "M2" }, ServerSales());
            Assert.Equal(1, ServerQuery("SELECT 1 FROM PosDayBalance WHERE ShopID = 'S001' AND BalanceDate = '2026-12-01' AND ReserveMoney = 500").Rows.Count);
            Assert.Equal(1, LocalSql("SELECT 1 FROM PosDayBalance WHERE BalanceDate = '2026-12-01' AND Dealed = 1").Rows.Count);
            Assert.Equal("就绪", Caption("barStaticReady"));
        }

        [Fact]
        public void UploadErrorLeavesLaterUploadsFree()
        {
            ShowMainForm();
            AddLocalCheck("C1", "M1");
            // A NULL Input_Date makes this upload fail. The status returns to ready and nothing
            // reaches ShopSales, and once the date is filled a second upload succeeds, so the
            // failure left no lock behind.
            LocalSql("INSERT INTO PosDayBalance VALUES ('S001', '2026-12-01', 500, NULL, 0)");

            Form.Upload("");
            DoEvents(300);
            Assert.Equal("就绪", Caption("barStaticReady"));
            Assert.Empty(ServerSales());

            LocalSql("UPDATE PosDayBalance SET Input_Date = '2026-12-01 21:00:00'");
            Form.Upload("");
            Assert.Equal(new[] { "M1" }, ServerSales());
        }

        [Fact]
        public void UploadSkipsDuplicateAndStopsAtRefusedCheck()
        {
            ShowMainForm();
            // M1 is already on the server, so C1 is treated as a duplicate and only flagged as
            // dealt. C2 has no detail and stops the run, so C3 is neither sent nor flagged.
            ServerSql("INSERT INTO ShopSales (ManualID, CustomerID, ShopID, Amount) VALUES ('M1', '9001', 'S001', 100)");
            AddLocalCheck("C1", "M1");
            AddLocalCheck("C2", "M2", false);
            AddLocalCheck("C3", "M3");
            // The log is deleted first, so the lines checked below come only from this upload.
            File.Delete(Path.Combine(Folder, "Spos.log"));

            Form.Upload("");

            Assert.Equal(new[] { "M1" }, ServerSales());
            Assert.Equal(new[] { "C1" }, LocalSql("SELECT CheckID FROM PosCheck WHERE dealed = 1").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
            string log = File.ReadAllText(Path.Combine(Folder, "Spos.log"));
            Assert.Contains("手工单号重复.   ManualID:C1", log);
            Assert.Contains("核销单没有明细   ManualID:C2", log);
        }

        [Fact]
        public void UploadGoesToTempTablesWhenServerSaysSo()
        {
            ShowMainForm();
            // With this server option set, checks go to ShopSalesTemp instead of ShopSales but are
            // still flagged as dealt locally.
            ServerSql("UPDATE Options SET Value = '1' WHERE Name = 'IsSaveToTempTable'");
            AddLocalCheck("C1", "M1");

            Form.Upload("");

            Assert.Empty(ServerSales());
            Assert.Equal(new[] { "M1" }, ServerSales("ShopSalesTemp"));
            Assert.Equal(1, LocalSql("SELECT 1 FROM PosCheck WHERE dealed = 1").Rows.Count);
        }

        [Fact]
        public void DealtDayBalanceLeavesLocalStoreWithoutUpload()
        {
            ShowMainForm();
            // A balance already flagged Dealed is deleted from the local store and never sent.
            LocalSql("INSERT INTO PosDayBalance VALUES ('S001', '2026-11-30', 0, '2026-11-30 21:00:00', 1)");

            Form.Upload("");

            Assert.Equal(0, ServerQuery("SELECT 1 FROM PosDayBalance").Rows.Count);
            Assert.Equal(0, LocalSql("SELECT 1 FROM PosDayBalance").Rows.Count);
        }

        [Fact]
        public void StatusBarShowsWarningAndSalesAndOpensTheItem()
        {
            ShowMainForm();
            // The longer pump lets the form fill its status-bar information items.
            DoEvents(1000);

            Assert.StartsWith("负库存商品   涉及单据数量: 1", Caption("barStaticInfo1"));
            Assert.StartsWith("本日生意额: 0   本日销售目标: 10000", Caption("barStaticInfo2"));
            // The item is clicked by its own caption, which begins with the negative-stock
            // warning.
            ClickBarItem(Caption("barStaticInfo1"));
            Assert.Equal("负库存商品", Assert.IsType<Torvoza.Pos.FormFind>(Form.ActiveMdiChild).Text);
        }

        [Fact]
        public void CustomerExceptionLocksPos()
        {
            // The cycle option set to 3, combined with an old unhandled exception row on the
            // server, locks sales.
            LocalSql("INSERT INTO ChannelOptions VALUES ('S001', 'Cust_LockSystemBillExceptionCycle', '3')");
            ServerSql("INSERT INTO CustomerException VALUES ('S001', '2020-01-01', 0)");
            ShowMainForm();

            Assert.Contains("有未处理单据需处理，门店不能进行销售", Dialogs);
            Assert.DoesNotContain(Form.MdiChildren, f => f is Torvoza.Pos.PosForm);
            Dialogs.Clear();
            ClickBarItem("  收银  ");
            Assert.Equal(new[] { "有未处理单据需处理，门店不能进行销售" }, Dialogs);
            // Disposed forms are skipped, because the refused click may still have created a POS
            // form and disposed it.
            Assert.DoesNotContain(Form.MdiChildren, f => f is Torvoza.Pos.PosForm && !f.IsDisposed);
        }
    }
}
