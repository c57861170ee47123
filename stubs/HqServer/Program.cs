// 总部服务器的替代品（stand-in）：仅供开发和测试，不是真正的总部服务器。
// 协议：POST /方法名，表单参数（UTF-8）；成功返回带架构的 DataSet XML，失败返回 500 和纯文本原因。
using System;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Mono.Data.Sqlite;

static class HqServer
{
    static SqliteConnection db;
    static readonly object gate = new object();
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    static void Main(string[] args)
    {
        if (args.Length < 1) { Console.Error.WriteLine("usage: mono HqServer.exe PORT [DATAFILE]"); Environment.Exit(2); }
        int port = int.Parse(args[0]);
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string file = args.Length > 1 ? args[1] : Path.Combine(dir, "hq.db");
        bool fresh = !File.Exists(file);
        db = new SqliteConnection("Data Source=" + file);
        db.Open();
        if (fresh) Exec(File.ReadAllText(Path.Combine(dir, "seed.sql")));
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        Console.WriteLine($"HqServer listening on http://127.0.0.1:{port}/");
        Console.Out.Flush();
        while (true)
        {
            var ctx = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
        }
    }

    static void Serve(HttpListenerContext ctx)
    {
        byte[] body;
        bool ok = true;
        try
        {
            string text;
            using (var r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
            var parameters = HttpUtility.ParseQueryString(text, Encoding.UTF8);
            string method = ctx.Request.Url.AbsolutePath.Trim('/');
            DataSet ds;
            lock (gate) ds = Call(method, parameters);
            var ms = new MemoryStream();
            ds.WriteXml(ms, XmlWriteMode.WriteSchema);
            body = ms.ToArray();
        }
        catch (Exception e)
        {
            ok = false;
            body = Encoding.UTF8.GetBytes(e.Message);
        }
        try
        {
            var res = ctx.Response;
            res.StatusCode = ok ? 200 : 500;
            res.ContentType = ok ? "text/xml; charset=utf-8" : "text/plain; charset=utf-8";
            res.ContentLength64 = body.Length;
            res.OutputStream.Write(body, 0, body.Length);
            res.Close();
        }
        catch (Exception) { } // 客户端已断开，或 HttpListener 已自行作答
    }

    static DataSet Call(string method, NameValueCollection parameters)
    {
        Func<string, string> arg = name => parameters[name] ?? "";
        string shop = arg("shop");
        switch (method)
        {
            case "CanConnected": return Result("1");
            case "GetOptions": return Result(Opt(arg("name")));
            case "GetWebAddress": return DataSetOf(Table("WebAddress", "SELECT Name, URL FROM WebAddress ORDER BY rowid"));
            case "IsExistColumn": return Result(Flag(ColumnExists(arg("table"), arg("column"))));
            case "IsLocked": return Result(Flag(Has("SELECT 1 FROM Locks WHERE Name=? AND Locked<>0", arg("name"))));

            case "GetUnaffectedPriceAdjust": return Unaffected("调价单", shop, arg("date"), arg("days"));
            case "GetUnaffectedPromo": return Unaffected("促销单", shop, arg("date"), arg("days"));
            case "GetUnreceiptedShoptout": return Unfinished("渠道调出", shop);
            case "GetUnreceiptedDelivery": return Unfinished("配货单", shop);
            case "GetExceptionStock": return Unfinished("库存异常", shop);
            case "GetUnfinishedRenotice": return Unfinished("退货通知", shop);
            case "GetUnfinishedShopApplyout": return Unfinished("调出通知", shop);
            case "GetBillList": return BillList(arg("user"), arg("types"), arg("unposted") == "1", arg("posted") == "1");

            case "UploadCheck": UploadCheck(arg("data")); return Result("1");
            case "IsExistsShopSalesByManualId2":
                return Result(Flag(Has("SELECT 1 FROM ShopSales WHERE ManualID=? AND CustomerID=?", arg("manualID"), arg("customerID"))));
            case "IsExistsShopSalesByManualId2Ex":
                return Result(Flag(Has("SELECT 1 FROM ShopSalesTemp WHERE ManualID=? AND CustomerID=?", arg("manualID"), arg("customerID"))));

            case "GetPosBalaceDate":
                return DataSetOf(Table("Result", "SELECT substr(BalanceDate,1,10) AS Value FROM PosDayBalance WHERE ShopID=? ORDER BY BalanceDate DESC LIMIT 1", shop));
            case "IsPosBalance":
                return Result(Flag(Has("SELECT 1 FROM PosDayBalance WHERE ShopID=? AND substr(BalanceDate,1,10)=?", shop, Day(arg("date")))));
            case "WritePosBalanceDate":
                Exec("INSERT OR REPLACE INTO PosDayBalance(ShopID, BalanceDate, ReserveMoney, InputDate) VALUES(?,?,?,?)",
                    shop, Day(arg("date")), decimal.Parse(arg("reserveMoney") == "" ? "0" : arg("reserveMoney"), Invariant), arg("inputDate"));
                return Result("1");

            case "ExistsNewDataForOffline":
                return Result(Flag(Has("SELECT 1 FROM SPromoEx WHERE (ShopID=? OR ShopID='') AND Timestamp>?", shop, long.Parse(arg("timestamp"), Invariant))));
            case "NewDataForOffline":
                return DataSetOf(Table("SPromoEx", "SELECT PromoID, ShopID, ItemKey, PromoPrice, BeginDate, EndDate, Timestamp FROM SPromoEx " +
                    "WHERE (ShopID=? OR ShopID='') AND Timestamp>? ORDER BY Timestamp", shop, long.Parse(arg("timestamp"), Invariant)));

            case "GetUser":
                var user = Table("User", "SELECT UserID, UserName, ShopID, Password FROM Users WHERE UserID=?", arg("user"));
                if (user.Rows.Count == 0) throw new Exception("用户不存在");
                return DataSetOf(user, Table("Right", "SELECT ModuleID FROM Rights WHERE UserID=? ORDER BY rowid", arg("user")));
            case "GetUIModuleNetByRight":
                return DataSetOf(Table("UIModule", "SELECT ID, ModuleID, ModuleName, FileName, FullTypeName, Version FROM UIModule u " +
                    "WHERE ModuleID IN (SELECT ModuleID FROM Rights WHERE UserID=?) " +
                    "OR (?='1' AND NOT EXISTS (SELECT 1 FROM Rights r WHERE r.ModuleID=u.ModuleID)) ORDER BY ID",
                    arg("user"), arg("compatible")));
            case "ExistCustomerException":
                string limit = DateTime.Today.AddDays(-int.Parse(arg("days"), Invariant)).ToString("yyyy-MM-dd");
                return Result(Flag(Has("SELECT 1 FROM CustomerException WHERE ShopID=? AND Handled=0 AND substr(CreateDate,1,10)<?", shop, limit)));
            case "RecordOperateLog":
                Exec("INSERT INTO OperateLog(ModuleID, FileName, Operation, Description, ShopID, Remark, UserID, LogTime) VALUES(?,?,?,?,?,?,?,?)",
                    arg("moduleID"), arg("fileName"), arg("operation"), arg("description"), shop, arg("remark"), arg("user"), Now());
                return Result("1");

            case "GetUnreadMessageCount":
                return Result(Convert.ToString(Scalar("SELECT COUNT(*) FROM Message WHERE ToUser=? AND IsRead=0", arg("user")), Invariant));
            case "GetMessageList":
                return DataSetOf(Table("Message", "SELECT ID, FromUser, Content, SendTime, IsRead FROM Message WHERE ToUser=? ORDER BY SendTime DESC, ID DESC", arg("user")));
            case "ReadMessage":
                Exec("UPDATE Message SET IsRead=1 WHERE ID=?", long.Parse(arg("id"), Invariant));
                return Result("1");
            case "SendMessage":
                if (!Has("SELECT 1 FROM Users WHERE UserID=?", arg("toUser"))) throw new Exception("用户不存在");
                Exec("INSERT INTO Message(FromUser, ToUser, Content, SendTime, IsRead) VALUES(?,?,?,?,0)", arg("fromUser"), arg("toUser"), arg("content"), Now());
                return Result("1");
            case "GetWarningInfo": return WarningInfo(shop);

            // 许可验证：替代品始终拒绝，不提供任何绕过方式。
            case "CloudServerLogin": return Result("0");
            case "CheckExistLoginInfo": return Result("0");
            case "LogOutSys": return Result("1");
            case "RefreashLoginInfo": return Result("1");
            default: throw new Exception("未知方法：" + method);
        }
    }

    const string BillCols = "SELECT BillID, BillType, ShopID, BillDate, EffectDate, Finished, Posted FROM Bill ";

    static DataSet Unaffected(string type, string shop, string date, string days)
    {
        string from = Day(date);
        string to = DateTime.ParseExact(from, "yyyy-MM-dd", Invariant).AddDays(int.Parse(days, Invariant)).ToString("yyyy-MM-dd");
        return DataSetOf(Table("Bill", BillCols + "WHERE BillType=? AND ShopID=? AND EffectDate>? AND EffectDate<=? ORDER BY EffectDate, BillID",
            type, shop, from, to));
    }

    static DataSet Unfinished(string type, string shop) =>
        DataSetOf(Table("Bill", BillCols + "WHERE BillType=? AND ShopID=? AND Finished=0 ORDER BY BillDate, BillID", type, shop));

    static DataSet BillList(string user, string types, bool unposted, bool posted)
    {
        var list = types.Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
        string posting = unposted && posted ? "" : unposted ? " AND Posted=0" : posted ? " AND Posted=1" : " AND 0";
        string marks = list.Length == 0 ? "NULL" : string.Join(",", list.Select(_ => "?"));
        var args = new object[] { user }.Concat(list).ToArray();
        return DataSetOf(Table("Bill", BillCols + "WHERE ShopID=(SELECT ShopID FROM Users WHERE UserID=?) AND BillType IN (" + marks + ")" +
            posting + " ORDER BY BillDate, BillID", args));
    }

    static void UploadCheck(string xml)
    {
        var ds = new DataSet();
        ds.ReadXml(new StringReader(xml), XmlReadMode.ReadSchema);
        var detail = ds.Tables["CheckDetail"];
        if (detail == null || detail.Rows.Count == 0) throw new Exception("核销单没有明细");
        var check = ds.Tables["Check"];
        if (check == null || check.Rows.Count == 0) throw new Exception("核销单没有表头");
        var header = check.Rows[0];
        string suffix = Opt("IsSaveToTempTable") == "1" ? "Temp" : "";
        object manualID = DbValue(header["Manual_ID"]), customerID = DbValue(header["Customer_ID"]);
        if (Has($"SELECT 1 FROM ShopSales{suffix} WHERE ManualID=? AND CustomerID=?", manualID, customerID)) throw new Exception("手工单号重复");
        using (var tr = db.BeginTransaction())
        {
            Exec($"INSERT INTO ShopSales{suffix}(ManualID, CustomerID, ShopID, CheckDate, Amount, UploadTime) VALUES(?,?,?,?,?,?)",
                manualID, customerID, DbValue(header["ShopID"]), DbValue(header["CheckDate"]), DbValue(header["Amount"]), Now());
            foreach (DataRow r in detail.Rows)
                Exec($"INSERT INTO ShopSalesDetail{suffix}(ManualID, CustomerID, ItemKey, Quantity, Price, Amount) VALUES(?,?,?,?,?,?)",
                    manualID, customerID, DbValue(r["ItemKey"]), DbValue(r["Quantity"]), DbValue(r["Price"]), DbValue(r["Amount"]));
            var pay = ds.Tables["Payment"];
            if (pay != null)
                foreach (DataRow r in pay.Rows)
                    Exec($"INSERT INTO ShopSalesPayment{suffix}(ManualID, CustomerID, PayType, Amount) VALUES(?,?,?,?)",
                        manualID, customerID, DbValue(r["PayType"]), DbValue(r["Amount"]));
            foreach (DataTable t in ds.Tables)
            {
                if (t == check || t == detail || t == pay || t.Rows.Count == 0) continue;
                var sw = new StringWriter();
                t.WriteXml(sw, XmlWriteMode.WriteSchema);
                Exec($"INSERT INTO ShopSalesExtra{suffix}(ManualID, CustomerID, TableName, Data) VALUES(?,?,?,?)", manualID, customerID, t.TableName, sw.ToString());
            }
            tr.Commit();
        }
    }

    static DataSet WarningInfo(string shop)
    {
        var warn = Table("Warning", "SELECT ItemKey, ItemName, BillCount, Quantity FROM WarningItem WHERE ShopID=? AND Closed=0 ORDER BY ID LIMIT 1", shop);
        var sales = new DataTable("Sales");
        foreach (var n in new[] { "Day", "Month" })
        {
            sales.Columns.Add(n + "Amount", typeof(decimal));
            sales.Columns.Add(n + "Target", typeof(decimal));
            sales.Columns.Add(n + "Efficiency", typeof(string));
        }
        var row = sales.NewRow();
        foreach (var (period, format) in new[] { ("Day", "yyyy-MM-dd"), ("Month", "yyyy-MM") })
        {
            decimal amount = ToDecimal(Scalar($"SELECT SUM(Amount) FROM ShopSales WHERE ShopID=? AND substr(CheckDate,1,{format.Length})=?",
                shop, DateTime.Today.ToString(format)));
            decimal target = ToDecimal(Scalar($"SELECT CAST({period}Target AS REAL) FROM ShopTarget WHERE ShopID=?", shop));
            row[period + "Amount"] = amount;
            row[period + "Target"] = target;
            row[period + "Efficiency"] = (target == 0 ? 0m : amount / target * 100).ToString("0.00", Invariant) + "%";
        }
        sales.Rows.Add(row);
        return DataSetOf(warn, sales);
    }

    static bool ColumnExists(string table, string column)
    {
        var name = Scalar("SELECT name FROM sqlite_master WHERE type='table' AND name=? COLLATE NOCASE", table) as string;
        if (name == null) return false;
        var cols = Table("c", "PRAGMA table_info(\"" + name.Replace("\"", "\"\"") + "\")");
        return cols.Rows.Cast<DataRow>().Any(r => string.Equals((string)r["name"], column, StringComparison.OrdinalIgnoreCase));
    }

    // ---- 小工具 ----
    static string Opt(string name) => Scalar("SELECT Value FROM Options WHERE Name=?", name) as string ?? "";
    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    static string Day(string date) => date.Length > 10 ? date.Substring(0, 10) : date;
    static string Flag(bool b) => b ? "1" : "0";
    static decimal ToDecimal(object o) => o == null || o is DBNull ? 0m : Convert.ToDecimal(o, Invariant);

    static object DbValue(object o) =>
        o is DateTime d ? d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") :
        o is bool b ? (b ? 1 : 0) : o;

    static SqliteCommand Cmd(string sql, object[] args)
    {
        var cmd = new SqliteCommand(sql, db);
        foreach (var v in args) cmd.Parameters.Add(new SqliteParameter { Value = v ?? DBNull.Value });
        return cmd;
    }

    static void Exec(string sql, params object[] args) { using (var c = Cmd(sql, args)) c.ExecuteNonQuery(); }
    static object Scalar(string sql, params object[] args) { using (var c = Cmd(sql, args)) return c.ExecuteScalar(); }
    static bool Has(string sql, params object[] args) => Scalar(sql, args) != null;

    // 读成 DataTable：整数列为 Int32（Timestamp 为 Int64），REAL 列为 Decimal，其余为字符串。
    // 注意 Mono.Data.Sqlite 把声明为 REAL 的列当作 Single，所以数值一律用 GetDouble 读取。
    static DataTable Table(string name, string sql, params object[] args)
    {
        var t = new DataTable(name);
        using (var c = Cmd(sql, args))
        using (var r = c.ExecuteReader())
        {
            for (int i = 0; i < r.FieldCount; i++)
            {
                var ft = r.GetFieldType(i);
                string n = r.GetName(i);
                t.Columns.Add(n, ft == typeof(long) || ft == typeof(int) ? (n == "Timestamp" ? typeof(long) : typeof(int))
                    : ft == typeof(double) || ft == typeof(float) || ft == typeof(decimal) ? typeof(decimal) : typeof(string));
            }
            while (r.Read())
            {
                var row = t.NewRow();
                for (int i = 0; i < r.FieldCount; i++)
                    row[i] = r.IsDBNull(i) ? DBNull.Value
                        : t.Columns[i].DataType == typeof(decimal) ? Convert.ToDecimal(r.GetDouble(i)) // GetValue 会给出 Single，丢精度
                        : Convert.ChangeType(r.GetValue(i), t.Columns[i].DataType, Invariant);
                t.Rows.Add(row);
            }
        }
        return t;
    }

    static DataSet DataSetOf(params DataTable[] tables)
    {
        var ds = new DataSet();
        foreach (var t in tables) ds.Tables.Add(t);
        return ds;
    }

    static DataSet Result(string value)
    {
        var t = new DataTable("Result");
        t.Columns.Add("Value", typeof(string));
        t.Rows.Add(value);
        return DataSetOf(t);
    }
}
