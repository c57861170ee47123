/*
 * Offline data access over the local SQLite store: pending sale checks and their detail tables,
 * day-end balance records, local settings, promotion rows and channel options. Every method goes
 * through LocalDatabase.Query or Execute with positional @p0, @p1 parameters. A check counts as
 * pending until DealCheck sets dealed to 1. A day-end balance row is written with Dealed 0 and
 * marked later by DealPosDayBalance. Balance dates are stored as yyyy-MM-dd text.
 */
using System;
using System.Data;

namespace Dorvitec.LocalBusiness
{
    /// <summary>
    /// 本地（脱机）核销单
    /// </summary>
    public class CheckBusiness
    {
        /// <summary>
        /// IFNULL makes rows with a null dealed count as pending, so only an explicit 1 removes a
        /// row. The list query and the count query share this text, so both see the same rows.
        /// </summary>
        private const string ToDealCondition = " FROM PosCheck WHERE ShopID = @p0 AND IFNULL(dealed, 0) <> 1";

        public DataTable GetToDealCheckList(string shopID)
        {
            return LocalDatabase.Query("SELECT *" + ToDealCondition + " ORDER BY CheckDate", shopID);
        }

        public int GetToDealCheckListCount(string shopID)
        {
            // COUNT(*) always returns one row, so Rows[0][0] exists even when nothing is pending.
            return Convert.ToInt32(LocalDatabase.Query("SELECT COUNT(*)" + ToDealCondition, shopID).Rows[0][0]);
        }

        /// <summary>
        /// Each getter in this group reads every row of one check-related table for the given
        /// CheckID.
        /// </summary>
        public DataTable GetCheck(string checkID) { return GetCheckTable("PosCheck", checkID); }
        public DataTable GetCheckDetail(string checkID) { return GetCheckTable("PosCheckDetail", checkID); }
        public DataTable GetPayment(string checkID) { return GetCheckTable("PosPayment", checkID); }
        public DataTable GetCheckTokenCoil(string checkID) { return GetCheckTable("PosCheckTokenCoil", checkID); }
        public DataTable GetCheckVipAmount(string checkID) { return GetCheckTable("PosCheckVipAmount", checkID); }
        public DataTable GetCheckScale(string checkID) { return GetCheckTable("PosCheckScale", checkID); }
        public DataTable GetDepositCardUse(string checkID) { return GetCheckTable("PosDepositCardUse", checkID); }
        public DataTable GetCheckSPromoEx(string checkID) { return GetCheckTable("PosCheckSPromoEx", checkID); }
        public DataTable GetGoodsLabelBill(string checkID) { return GetCheckTable("PosGoodsLabelBill", checkID); }
        public DataTable GetCheckBankCardTran(string checkID) { return GetCheckTable("PosCheckBankCardTran", checkID); }

        /// <summary>
        /// 标记核销单已上传
        /// </summary>
        public void DealCheck(string checkID)
        {
            // Only the PosCheck header row is flagged; the detail tables are left as they are.
            LocalDatabase.Execute("UPDATE PosCheck SET dealed = 1 WHERE CheckID = @p0", checkID);
        }

        private static DataTable GetCheckTable(string table, string checkID)
        {
            // The table name is placed in the SQL text. Only the fixed names passed by the getters
            // above reach this method.
            return LocalDatabase.Query("SELECT * FROM " + table + " WHERE CheckID = @p0", checkID);
        }
    }

    /// <summary>
    /// 本地日结记录
    /// </summary>
    public class PosDayBalanceBusiness
    {
        public DataTable GetPosDayBalanceDateDataTable(string shopID)
        {
            return LocalDatabase.Query("SELECT BalanceDate, ReserveMoney, Input_Date FROM PosDayBalance WHERE ShopID = @p0 ORDER BY BalanceDate", shopID);
        }

        public bool IsDealed(string shopID, DateTime date)
        {
            // Day(date) drops the time, so any time on the same day matches the stored date.
            return LocalDatabase.Query("SELECT 1 FROM PosDayBalance WHERE ShopID = @p0 AND BalanceDate = @p1 AND Dealed = 1", shopID, Day(date)).Rows.Count > 0;
        }

        public void DeletePosDayBalanceDate(string shopID, DateTime date)
        {
            LocalDatabase.Execute("DELETE FROM PosDayBalance WHERE ShopID = @p0 AND BalanceDate = @p1", shopID, Day(date));
        }

        public void WritePosDayBalanceDate(string shopID, DateTime date)
        {
            // INSERT OR IGNORE skips the insert when it would break a unique constraint, leaving
            // any existing row untouched.
            LocalDatabase.Execute("INSERT OR IGNORE INTO PosDayBalance (ShopID, BalanceDate, ReserveMoney, Input_Date, Dealed) VALUES (@p0, @p1, 0, @p2, 0)",
                shopID, Day(date), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        public void DealPosDayBalance(string shopID, DateTime date)
        {
            LocalDatabase.Execute("UPDATE PosDayBalance SET Dealed = 1 WHERE ShopID = @p0 AND BalanceDate = @p1", shopID, Day(date));
        }

        /// <summary>
        /// 最近的日结日期，没有时为 DateTime.MinValue
        /// </summary>
        public DateTime GetPosDayBalanceDate(string shopID)
        {
            // MAX over no rows still returns one row holding NULL, which becomes MinValue below.
            object date = LocalDatabase.Query("SELECT MAX(BalanceDate) FROM PosDayBalance WHERE ShopID = @p0", shopID).Rows[0][0];
            return date == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(date);
        }

        private static string Day(DateTime date)
        {
            // The yyyy-MM-dd format makes text order match date order, which ORDER BY BalanceDate
            // and MAX(BalanceDate) rely on.
            return date.ToString("yyyy-MM-dd");
        }
    }

    public class GenericBusiness
    {
        /// <summary>
        /// 读取本地表，condition 为附加的条件文本（以 AND 开头）
        /// </summary>
        public static DataTable GetTableData(string table, string columns, string condition)
        {
            // The table name is quoted. Columns and condition are placed into the SQL verbatim, so
            // condition must be empty or start with AND, for example " AND ShopID = @p0" without
            // parameters bound. "WHERE 1 = 1" keeps the statement valid when condition is empty.
            return LocalDatabase.Query("SELECT " + columns + " FROM \"" + table + "\" WHERE 1 = 1 " + condition);
        }

        /// <summary>
        /// 本地设置值，没有时返回默认值
        /// </summary>
        public object GetValue(string name, object defaultValue)
        {
            DataTable dt = LocalDatabase.Query("SELECT Value FROM LocalValue WHERE Name = @p0", name);
            // A row whose Value is null comes back as DBNull, not as the default value.
            return dt.Rows.Count > 0 ? dt.Rows[0][0] : defaultValue;
        }
    }

    /// <summary>
    /// 本地促销数据
    /// </summary>
    public static class SPromoEx
    {
        public static long GetMaxSPromoExTimestamp(string shopID)
        {
            // Rows with an empty ShopID are shared by every shop, so their timestamps count too.
            // With no rows the result is 0, so the first download starts from 0.
            object max = LocalDatabase.Query("SELECT MAX(Timestamp) FROM SPromoEx WHERE ShopID = @p0 OR ShopID = ''", shopID).Rows[0][0];
            return max == DBNull.Value ? 0 : Convert.ToInt64(max);
        }

        public static void WriteSPromoEx(DataSet ds)
        {
            // Only the first table is read. Each row runs as its own statement on its own
            // connection, and INSERT OR REPLACE replaces any row that conflicts on a unique key.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                LocalDatabase.Execute("INSERT OR REPLACE INTO SPromoEx (PromoID, ShopID, ItemKey, PromoPrice, BeginDate, EndDate, Timestamp) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                    dr["PromoID"], dr["ShopID"], dr["ItemKey"], dr["PromoPrice"], dr["BeginDate"], dr["EndDate"], dr["Timestamp"]);
            }
        }
    }

    public static class ChannelOptions
    {
        /// <summary>
        /// 渠道的本地选项，未设置时为空字符串
        /// </summary>
        public static string GetCustomerValue(string shopID, string name)
        {
            // A missing option and a DBNull value both give an empty string.
            DataTable dt = LocalDatabase.Query("SELECT Value FROM ChannelOptions WHERE ShopID = @p0 AND Name = @p1", shopID, name);
            return dt.Rows.Count > 0 ? Dorvitec.Generic.GenericObject.ConvertToString(dt.Rows[0][0]) : "";
        }
    }
}
