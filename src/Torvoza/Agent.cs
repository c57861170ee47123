using System;
using System.Data;
using Dorvitec.Generic;

namespace Torvoza.Fgs.Agent
{
    public static class SysManager
    {
        public static void LogOutSys(string processID)
        {
            ServiceProxy.Call("LogOutSys", "processID", processID);
        }

        public static bool CheckExistLoginInfo(string processID)
        {
            return ServiceProxy.Scalar("CheckExistLoginInfo", "processID", processID) == "1";
        }

        public static void RefreashLoginInfo(string processID)
        {
            ServiceProxy.Call("RefreashLoginInfo", "processID", processID);
        }
    }

    public static class SPromoEx
    {
        public static bool ExistsNewDataForOffline(string shopID, long timestamp)
        {
            return ServiceProxy.Scalar("ExistsNewDataForOffline", "shop", shopID, "timestamp", timestamp) == "1";
        }
    }

    public static class PosDayBalance
    {
        public static bool IsPosBalance(string shopID, DateTime date)
        {
            return ServiceProxy.Scalar("IsPosBalance", "shop", shopID, "date", date.Date) == "1";
        }

        public static void WritePosBalanceDate(string shopID, DateTime date, decimal reserveMoney, DateTime inputDate)
        {
            ServiceProxy.Call("WritePosBalanceDate", "shop", shopID, "date", date.Date, "reserveMoney", reserveMoney, "inputDate", inputDate);
        }
    }
}

namespace Torvoza.Com.Agent
{
    public static class SPromoEx
    {
        public static DataSet NewDataForOffline(string shopID, long timestamp)
        {
            return ServiceProxy.Call("NewDataForOffline", "shop", shopID, "timestamp", timestamp);
        }
    }

    public static class Right
    {
        public static DataSet GetUIModuleNetByRight(string userID, bool isCompatibleMode)
        {
            return ServiceProxy.Call("GetUIModuleNetByRight", "user", userID, "compatible", isCompatibleMode);
        }
    }

    public static class Warning
    {
        public static bool ExistCustomerException(string shopID, int days)
        {
            return ServiceProxy.Scalar("ExistCustomerException", "shop", shopID, "days", days) == "1";
        }
    }
}
