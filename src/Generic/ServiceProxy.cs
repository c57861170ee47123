/*
 * Sends a form-encoded POST to ServerUrl/method and reads the reply as DataSet XML that carries
 * its own schema. The result of the last call is kept in the static ReturnID, ReturnMessage and
 * IsReached. Errors while sending or reading are caught, and the caller then gets a DataSet
 * holding one empty table, so reading Tables[0] is always possible. Scalar builds on Call and
 * takes the first cell of the first table. Because the result fields are shared statics, they
 * describe whichever call finished last.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Dorvitec.Generic
{
    /// <summary>
    /// 与总部服务器通讯：POST 服务器地址/方法名，参数按表单编码，应答为带架构的 DataSet XML
    /// </summary>
    public static class ServiceProxy
    {
        /// <summary>
        /// 总部服务器地址（来自终端设置）
        /// </summary>
        public static string ServerUrl = "";

        /// <summary>
        /// 最近一次调用的结果：0 成功，-1 失败
        /// </summary>
        public static int ReturnID { get; private set; }

        public static string ReturnMessage { get; private set; } = "";

        /// <summary>
        /// 最近一次调用服务器是否有应答（拒绝也算应答）
        /// </summary>
        public static bool IsReached { get; private set; }

        /// <summary>
        /// 调用服务器方法，args 为参数名、参数值交替；失败时返回只含一个空表的 DataSet
        /// </summary>
        public static DataSet Call(string method, params object[] args)
        {
            StringBuilder body = new StringBuilder();
            // Arguments are read as name/value pairs, and a trailing name with no value is
            // ignored. For example, ("shop", "S1", "days", 3) gives the body "shop=S1&days=3".
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (body.Length > 0) body.Append('&');
                // Only the values are URL-encoded; names are appended as given.
                body.Append(args[i]).Append('=').Append(HttpUtility.UrlEncode(Format(args[i + 1])));
            }
            try
            {
                // Trailing slashes are trimmed first, so a server address with or without a final
                // '/' produces exactly one '/' before the method name.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ServerUrl.TrimEnd('/') + "/" + method);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                // The request times out after 30 seconds; a timeout lands in the general catch
                // below.
                request.Timeout = 30000;
                byte[] data = Encoding.UTF8.GetBytes(body.ToString());
                using (Stream stream = request.GetRequestStream())
                    stream.Write(data, 0, data.Length);
                using (WebResponse response = request.GetResponse())
                {
                    DataSet ds = new DataSet();
                    // ReadSchema requires the reply to include its schema so that column types
                    // come back as the server defined them.
                    ds.ReadXml(response.GetResponseStream(), XmlReadMode.ReadSchema);
                    SetResult(0, "", true);
                    return ds;
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    SetResult(-1, reader.ReadToEnd(), true);
            }
            catch (Exception ex)
            {
                // Any other failure, including a timeout or a reply that cannot be read as DataSet
                // XML, records the exception message and sets IsReached to false.
                SetResult(-1, ex.Message, false);
            }
            DataSet empty = new DataSet();
            // Adds one empty table so that callers indexing Tables[0] after a failure get no rows
            // instead of an exception.
            empty.Tables.Add();
            return empty;
        }

        /// <summary>
        /// 调用返回单个值的方法，失败或无值时返回空字符串
        /// </summary>
        public static string Scalar(string method, params object[] args)
        {
            DataSet ds = Call(method, args);
            // Returns an empty string when there is no table or no row. A DBNull first cell also
            // becomes an empty string.
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? GenericObject.ConvertToString(ds.Tables[0].Rows[0][0]) : "";
        }

        private static void SetResult(int returnID, string returnMessage, bool isReached)
        {
            ReturnID = returnID;
            ReturnMessage = returnMessage;
            IsReached = isReached;
        }

        private static string Format(object value)
        {
            // A DateTime at exactly midnight is sent as yyyy-MM-dd; any other time is sent as
            // yyyy-MM-dd HH:mm:ss.
            if (value is DateTime date)
                return date.ToString(date.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss");
            // Booleans are sent as "1" or "0", the same form that the Scalar callers compare
            // against.
            if (value is bool flag)
                return flag ? "1" : "0";
            // The invariant culture makes 1.5m go out as "1.5" whatever the machine locale is. A
            // null value gives an empty string.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
