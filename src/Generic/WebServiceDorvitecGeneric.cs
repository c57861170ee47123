/*
 * Wraps named headquarters server methods as typed calls. Each one passes fixed parameter names to
 * ServiceProxy and either returns the DataSet or interprets the single value. The constructor sets
 * the shared ServiceProxy.ServerUrl, so creating an instance changes the address for every later
 * call in the process, including calls made through WebServiceDorvitecModule. ReturnID and
 * ReturnMessage read the shared result of the most recent call, whoever made it. Methods that
 * return bool treat only the text "1" as true, so a failed call reads as false.
 */
using System;
using System.Data;

namespace Dorvitec.Generic
{
    /// <summary>
    /// 总部服务器的通用服务
    /// </summary>
    public class WebServiceDorvitecGeneric
    {
        public WebServiceDorvitecGeneric(string serverUrl)
        {
            // A null address is stored as an empty string. Calls then build a URL of just
            // "/method" and fail inside ServiceProxy instead of throwing here.
            ServiceProxy.ServerUrl = serverUrl ?? "";
        }

        /// <summary>
        /// Reads the outcome of the last ServiceProxy call, which may have come from another
        /// instance or class.
        /// </summary>
        public int ReturnID { get { return ServiceProxy.ReturnID; } }

        public string ReturnMessage { get { return ServiceProxy.ReturnMessage; } }

        public bool CanConnected()
        {
            // Returns false both when the server replies with something other than "1" and when
            // the call fails. ReturnID and ServiceProxy.IsReached tell these cases apart.
            return ServiceProxy.Scalar("CanConnected") == "1";
        }

        public string GetOptions(string name)
        {
            // A failed call or an empty reply gives an empty string, the same as an option with no
            // value.
            return ServiceProxy.Scalar("GetOptions", "name", name);
        }

        public DataSet GetWebAddress()
        {
            return ServiceProxy.Call("GetWebAddress");
        }

        public DataSet GetUser(string userID)
        {
            return ServiceProxy.Call("GetUser", "user", userID);
        }

        public DataSet GetUnaffectedPriceAdjust(string shopID, DateTime date, int days)
        {
            // date.Date removes the time, so ServiceProxy sends the date as yyyy-MM-dd.
            return ServiceProxy.Call("GetUnaffectedPriceAdjust", "shop", shopID, "date", date.Date, "days", days);
        }

        public DataSet GetUnaffectedPromo(string shopID, DateTime date, int days)
        {
            return ServiceProxy.Call("GetUnaffectedPromo", "shop", shopID, "date", date.Date, "days", days);
        }

        public DataSet GetUnreceiptedShoptout(string shopID)
        {
            return ServiceProxy.Call("GetUnreceiptedShoptout", "shop", shopID);
        }

        public DataSet GetUnreceiptedDelivery(string shopID)
        {
            return ServiceProxy.Call("GetUnreceiptedDelivery", "shop", shopID);
        }

        public DataSet GetExceptionStock(string shopID)
        {
            return ServiceProxy.Call("GetExceptionStock", "shop", shopID);
        }

        public DataSet GetUnfinishedRenotice(string shopID)
        {
            return ServiceProxy.Call("GetUnfinishedRenotice", "shop", shopID);
        }

        public DataSet GetUnfinishedShopApplyout(string shopID)
        {
            return ServiceProxy.Call("GetUnfinishedShopApplyout", "shop", shopID);
        }

        public bool IsExistColumn(string table, string column)
        {
            // Only a reply of "1" counts as the column existing; a failed call also gives false.
            return ServiceProxy.Scalar("IsExistColumn", "table", table, "column", column) == "1";
        }

        /// <summary>
        /// 服务器上渠道最近的日结日期，没有时为 DateTime.MinValue
        /// </summary>
        public DateTime GetPosBalaceDate(string shopID)
        {
            string date = ServiceProxy.Scalar("GetPosBalaceDate", "shop", shopID);
            // An empty reply, which includes a failed call, gives MinValue. Any other text is
            // parsed with the current culture, and text that is not a date throws FormatException.
            return date == "" ? DateTime.MinValue : Convert.ToDateTime(date);
        }

        public bool IsLocked(string name)
        {
            // As with the other bool methods, a failed call reads as not locked.
            return ServiceProxy.Scalar("IsLocked", "name", name) == "1";
        }

        /// <summary>
        /// 渠道的第一条预警商品（表 Warning）与本日、本月生意额和目标（表 Sales）
        /// </summary>
        public DataSet GetWarningInfo(string shopID)
        {
            return ServiceProxy.Call("GetWarningInfo", "shop", shopID);
        }
    }

    /// <summary>
    /// 总部服务器的单据服务，地址与通用服务相同
    /// </summary>
    public class WebServiceDorvitecModule
    {
        /// <summary>
        /// 用户所在渠道指定类型的单据
        /// </summary>
        public DataSet GetBillList(string userID, DataSet billTypes, object beginDate, object endDate, object billNo, WsDorvitecModule.BillFilter filter)
        {
            string types = "";
            // Joins each row's "type" column with commas; for example, rows A, B and C give
            // "A,B,C". billTypes must have at least one table with a type column.
            foreach (DataRow dr in billTypes.Tables[0].Rows)
                types += (types == "" ? "" : ",") + GenericObject.ConvertToString(dr["type"]);
            // The two filter flags are sent as "1" or "0" by ServiceProxy.Format.
            return ServiceProxy.Call("GetBillList", "user", userID, "types", types, "unposted", filter.UnPosted, "posted", filter.Posted);
        }

        public bool IsExistsShopSalesByManualId2(string manualID, string customerID)
        {
            // True only when the server replies "1".
            return ServiceProxy.Scalar("IsExistsShopSalesByManualId2", "manualID", manualID, "customerID", customerID) == "1";
        }

        public bool IsExistsShopSalesByManualId2Ex(string manualID, string customerID)
        {
            // Same rule as the method above: only a reply of "1" is true.
            return ServiceProxy.Scalar("IsExistsShopSalesByManualId2Ex", "manualID", manualID, "customerID", customerID) == "1";
        }
    }
}

namespace Dorvitec.Generic.WsDorvitecModule
{
    /// <summary>
    /// Selects which posting states GetBillList asks the server for.
    /// </summary>
    public class BillFilter
    {
        public bool UnPosted { get; set; }
        public bool Posted { get; set; }
    }
}
