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
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static void Main(string[] argv)
    {
        if (argv.Length < 1) { Console.Error.WriteLine("usage: mono HqServer.exe PORT [DATAFILE]"); Environment.Exit(2); }
        int port = int.Parse(argv[0]);
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        string file = argv.Length > 1 ? argv[1] : Path.Combine(dir, "hq.db");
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
            var q = HttpUtility.ParseQueryString(text, Encoding.UTF8);
            string method = ctx.Request.Url.AbsolutePath.Trim('/');
            DataSet ds;
            lock (gate) ds = Call(method, q);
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

    static DataSet Call(string m, NameValueCollection q)
    {
        Func<string, string> a = k => q[k] ?? "";
        string shop = a("shop");
        switch (m)
        {
            case "CanConnected": return S("1");
            case "GetOptions": return S(Opt(a("name")));
            case "GetWebAddress": return D(T("WebAddress", "SELECT Name, URL FROM WebAddress ORDER BY rowid"));
            case "IsExistColumn": return S(B(ColumnExists(a("table"), a("column"))));
            case "IsLocked": return S(B(Has("SELECT 1 FROM Locks WHERE Name=? AND Locked<>0", a("name"))));

            case "GetUnaffectedPriceAdjust": return Unaffected("调价单", shop, a("date"), a("days"));
            case "GetUnaffectedPromo": return Unaffected("促销单", shop, a("date"), a("days"));
            case "GetUnreceiptedShoptout": return Unfinished("渠道调出", shop);
            case "GetUnreceiptedDelivery": return Unfinished("配货单", shop);
            case "GetExceptionStock": return Unfinished("库存异常", shop);
            case "GetUnfinishedRenotice": return Unfinished("退货通知", shop);
            case "GetUnfinishedShopApplyout": return Unfinished("调出通知", shop);
            case "GetBillList": return BillList(a("user"), a("types"), a("unposted") == "1", a("posted") == "1");

            case "UploadCheck": UploadCheck(a("data")); return S("1");
            case "IsExistsShopSalesByManualId2":
                return S(B(Has("SELECT 1 FROM ShopSales WHERE ManualID=? AND CustomerID=?", a("manualID"), a("customerID"))));
            case "IsExistsShopSalesByManualId2Ex":
                return S(B(Has("SELECT 1 FROM ShopSalesTemp WHERE ManualID=? AND CustomerID=?", a("manualID"), a("customerID"))));

            case "GetPosBalaceDate":
                return D(T("Result", "SELECT substr(BalanceDate,1,10) AS Value FROM PosDayBalance WHERE ShopID=? ORDER BY BalanceDate DESC LIMIT 1", shop));
            case "IsPosBalance":
                return S(B(Has("SELECT 1 FROM PosDayBalance WHERE ShopID=? AND substr(BalanceDate,1,10)=?", shop, Day(a("date")))));
            case "WritePosBalanceDate":
                Exec("INSERT OR REPLACE INTO PosDayBalance(ShopID, BalanceDate, ReserveMoney, InputDate) VALUES(?,?,?,?)",
                    shop, Day(a("date")), decimal.Parse(a("reserveMoney") == "" ? "0" : a("reserveMoney"), Inv), a("inputDate"));
                return S("1");

            case "ExistsNewDataForOffline":
                return S(B(Has("SELECT 1 FROM SPromoEx WHERE (ShopID=? OR ShopID='') AND Timestamp>?", shop, long.Parse(a("timestamp"), Inv))));
            case "NewDataForOffline":
                return D(T("SPromoEx", "SELECT PromoID, ShopID, ItemKey, PromoPrice, BeginDate, EndDate, Timestamp FROM SPromoEx " +
                    "WHERE (ShopID=? OR ShopID='') AND Timestamp>? ORDER BY Timestamp", shop, long.Parse(a("timestamp"), Inv)));

            case "GetUser":
                var user = T("User", "SELECT UserID, UserName, ShopID, Password FROM Users WHERE UserID=?", a("user"));
                if (user.Rows.Count == 0) throw new Exception("用户不存在");
                return D(user, T("Right", "SELECT ModuleID FROM Rights WHERE UserID=? ORDER BY rowid", a("user")));
            case "GetUIModuleNetByRight":
                return D(T("UIModule", "SELECT ID, ModuleID, ModuleName, FileName, FullTypeName, Version FROM UIModule u " +
                    "WHERE ModuleID IN (SELECT ModuleID FROM Rights WHERE UserID=?) " +
                    "OR (?='1' AND NOT EXISTS (SELECT 1 FROM Rights r WHERE r.ModuleID=u.ModuleID)) ORDER BY ID",
                    a("user"), a("compatible")));
            case "ExistCustomerException":
                string limit = DateTime.Today.AddDays(-int.Parse(a("days"), Inv)).ToString("yyyy-MM-dd");
                return S(B(Has("SELECT 1 FROM CustomerException WHERE ShopID=? AND Handled=0 AND substr(CreateDate,1,10)<?", shop, limit)));
            case "RecordOperateLog":
                Exec("INSERT INTO OperateLog(ModuleID, FileName, Operation, Description, ShopID, Remark, UserID, LogTime) VALUES(?,?,?,?,?,?,?,?)",
                    a("moduleID"), a("fileName"), a("operation"), a("description"), shop, a("remark"), a("user"), Now());
                return S("1");

            case "GetUnreadMessageCount":
                return S(Convert.ToString(Scalar("SELECT COUNT(*) FROM Message WHERE ToUser=? AND IsRead=0", a("user")), Inv));
            case "GetMessageList":
                return D(T("Message", "SELECT ID, FromUser, Content, SendTime, IsRead FROM Message WHERE ToUser=? ORDER BY SendTime DESC, ID DESC", a("user")));
            case "ReadMessage":
                Exec("UPDATE Message SET IsRead=1 WHERE ID=?", long.Parse(a("id"), Inv));
                return S("1");
            case "SendMessage":
                if (!Has("SELECT 1 FROM Users WHERE UserID=?", a("toUser"))) throw new Exception("用户不存在");
                Exec("INSERT INTO Message(FromUser, ToUser, Content, SendTime, IsRead) VALUES(?,?,?,?,0)", a("fromUser"), a("toUser"), a("content"), Now());
                return S("1");
            case "GetWarningInfo": return WarningInfo(shop);

            // 许可验证：替代品始终拒绝，不提供任何绕过方式。
            case "CloudServerLogin": return S("0");
            case "CheckExistLoginInfo": return S("0");
            case "LogOutSys": return S("1");
            case "RefreashLoginInfo": return S("1");
            default: throw new Exception("未知方法：" + m);
        }
    }

    const string BillCols = "SELECT BillID, BillType, ShopID, BillDate, EffectDate, Finished, Posted FROM Bill ";

    static DataSet Unaffected(string type, string shop, string date, string days)
    {
        string from = Day(date);
        string to = DateTime.ParseExact(from, "yyyy-MM-dd", Inv).AddDays(int.Parse(days, Inv)).ToString("yyyy-MM-dd");
        return D(T("Bill", BillCols + "WHERE BillType=? AND ShopID=? AND EffectDate>? AND EffectDate<=? ORDER BY EffectDate, BillID",
            type, shop, from, to));
    }

    static DataSet Unfinished(string type, string shop) =>
        D(T("Bill", BillCols + "WHERE BillType=? AND ShopID=? AND Finished=0 ORDER BY BillDate, BillID", type, shop));

    static DataSet BillList(string user, string types, bool unposted, bool posted)
    {
        var list = types.Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
        string posting = unposted && posted ? "" : unposted ? " AND Posted=0" : posted ? " AND Posted=1" : " AND 0";
        string marks = list.Length == 0 ? "NULL" : string.Join(",", list.Select(_ => "?"));
        var args = new object[] { user }.Concat(list).ToArray();
        return D(T("Bill", BillCols + "WHERE ShopID=(SELECT ShopID FROM Users WHERE UserID=?) AND BillType IN (" + marks + ")" +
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
        var c = check.Rows[0];
        string x = Opt("IsSaveToTempTable") == "1" ? "Temp" : "";
        object man = V(c["Manual_ID"]), cus = V(c["Customer_ID"]);
        if (Has($"SELECT 1 FROM ShopSales{x} WHERE ManualID=? AND CustomerID=?", man, cus)) throw new Exception("手工单号重复");
        using (var tr = db.BeginTransaction())
        {
            Exec($"INSERT INTO ShopSales{x}(ManualID, CustomerID, ShopID, CheckDate, Amount, UploadTime) VALUES(?,?,?,?,?,?)",
                man, cus, V(c["ShopID"]), V(c["CheckDate"]), V(c["Amount"]), Now());
            foreach (DataRow r in detail.Rows)
                Exec($"INSERT INTO ShopSalesDetail{x}(ManualID, CustomerID, ItemKey, Quantity, Price, Amount) VALUES(?,?,?,?,?,?)",
                    man, cus, V(r["ItemKey"]), V(r["Quantity"]), V(r["Price"]), V(r["Amount"]));
            var pay = ds.Tables["Payment"];
            if (pay != null)
                foreach (DataRow r in pay.Rows)
                    Exec($"INSERT INTO ShopSalesPayment{x}(ManualID, CustomerID, PayType, Amount) VALUES(?,?,?,?)",
                        man, cus, V(r["PayType"]), V(r["Amount"]));
            foreach (DataTable t in ds.Tables)
            {
                if (t == check || t == detail || t == pay || t.Rows.Count == 0) continue;
                var sw = new StringWriter();
                t.WriteXml(sw, XmlWriteMode.WriteSchema);
                Exec($"INSERT INTO ShopSalesExtra{x}(ManualID, CustomerID, TableName, Data) VALUES(?,?,?,?)", man, cus, t.TableName, sw.ToString());
            }
            tr.Commit();
        }
    }

    static DataSet WarningInfo(string shop)
    {
        var warn = T("Warning", "SELECT ItemKey, ItemName, BillCount, Quantity FROM WarningItem WHERE ShopID=? AND Closed=0 ORDER BY ID LIMIT 1", shop);
        var sales = new DataTable("Sales");
        foreach (var n in new[] { "Day", "Month" })
        {
            sales.Columns.Add(n + "Amount", typeof(decimal));
            sales.Columns.Add(n + "Target", typeof(decimal));
            sales.Columns.Add(n + "Efficiency", typeof(string));
        }
        var row = sales.NewRow();
        foreach (var p in new[] { Tuple.Create("Day", 10, "yyyy-MM-dd"), Tuple.Create("Month", 7, "yyyy-MM") })
        {
            decimal amount = Dec(Scalar($"SELECT SUM(Amount) FROM ShopSales WHERE ShopID=? AND substr(CheckDate,1,{p.Item2})=?",
                shop, DateTime.Today.ToString(p.Item3)));
            decimal target = Dec(Scalar($"SELECT CAST({p.Item1}Target AS REAL) FROM ShopTarget WHERE ShopID=?", shop));
            row[p.Item1 + "Amount"] = amount;
            row[p.Item1 + "Target"] = target;
            row[p.Item1 + "Efficiency"] = (target == 0 ? 0m : amount / target * 100).ToString("0.00", Inv) + "%";
        }
        sales.Rows.Add(row);
        return D(warn, sales);
    }

    static bool ColumnExists(string table, string column)
    {
        var name = Scalar("SELECT name FROM sqlite_master WHERE type='table' AND name=? COLLATE NOCASE", table) as string;
        if (name == null) return false;
        var cols = T("c", "PRAGMA table_info(\"" + name.Replace("\"", "\"\"") + "\")");
        return cols.Rows.Cast<DataRow>().Any(r => string.Equals((string)r["name"], column, StringComparison.OrdinalIgnoreCase));
    }

    // ---- 小工具 ----
    static string Opt(string name) => Scalar("SELECT Value FROM Options WHERE Name=?", name) as string ?? "";
    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    static string Day(string date) => date.Length > 10 ? date.Substring(0, 10) : date;
    static string B(bool b) => b ? "1" : "0";
    static decimal Dec(object o) => o == null || o is DBNull ? 0m : Convert.ToDecimal(o, Inv);

    static object V(object o) =>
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
    static DataTable T(string name, string sql, params object[] args)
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
                        : Convert.ChangeType(r.GetValue(i), t.Columns[i].DataType, Inv);
                t.Rows.Add(row);
            }
        }
        return t;
    }

    static DataSet D(params DataTable[] tables)
    {
        var ds = new DataSet();
        foreach (var t in tables) ds.Tables.Add(t);
        return ds;
    }

    static DataSet S(string value)
    {
        var t = new DataTable("Result");
        t.Columns.Add("Value", typeof(string));
        t.Rows.Add(value);
        return D(t);
    }
}
