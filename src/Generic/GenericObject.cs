/*
 * Holds the process-wide offline flag and its change event, lenient conversions of database
 * values, URL-safe AES encryption and a locked, append-only text log. Every conversion goes
 * through ConvertToString, so null and DBNull first become an empty string and then false or 0.
 * IsOffline raises ConnectStatusChanged only when the value actually changes.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dorvitec.Generic
{
    /// <summary>
    /// 通用对象：联机状态、类型转换、加密与日志
    /// </summary>
    public static class GenericObject
    {
        private static bool _IsOffline = false;
        /// <summary>
        /// Makes writers to the log file take turns, so lines written from different threads do not
        /// interleave.
        /// </summary>
        private static readonly object _LogLock = new object();

        /// <summary>
        /// 联机状态改变时触发
        /// </summary>
        public static event EventHandler<ObjectEventArgs> ConnectStatusChanged;

        /// <summary>
        /// 是否离线，值改变时触发 ConnectStatusChanged
        /// </summary>
        public static bool IsOffline
        {
            get { return _IsOffline; }
            set
            {
                // Setting the same value again returns early, so subscribers are not notified of a
                // change that did not happen.
                if (_IsOffline == value)
                    return;
                _IsOffline = value;
                // The sender is null because the property is static.
                ConnectStatusChanged?.Invoke(null, new ObjectEventArgs());
            }
        }

        /// <summary>
        /// 本地库的促销表是否有 Timestamp 列（有则可以离线工作）
        /// </summary>
        public static bool IsHasTimestampColumn { get; set; }

        public static bool ConvertToBoolean(object value)
        {
            string s = ConvertToString(value).Trim();
            bool b;
            // After trimming, "1" or any casing of "true" gives true. "0", "false", empty text and
            // anything else give false.
            return s == "1" || (bool.TryParse(s, out b) && b);
        }

        public static int ConvertToInt(object value)
        {
            // The cast truncates toward zero, so "3.9" gives 3 and "-3.9" gives -3. Text that is
            // not a number gives 0, and a value outside the int range throws OverflowException.
            return (int)ConvertToDecimal(value);
        }

        public static decimal ConvertToDecimal(object value)
        {
            decimal d;
            // Parsing uses the current culture, so the decimal separator that is accepted depends
            // on the machine settings.
            return decimal.TryParse(ConvertToString(value), out d) ? d : 0;
        }

        public static string ConvertToString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static bool IsHasRow(DataTable dt)
        {
            return dt != null && dt.Rows.Count > 0;
        }

        /// <summary>
        /// 对称加密（AES），输出可直接放进网址的文本
        /// </summary>
        public static string EncryptEx(string text, string key)
        {
            using (Aes aes = Aes.Create())
            using (SHA256 sha = SHA256.Create())
            using (MD5 md5 = MD5.Create())
            {
                // The key text is hashed twice: SHA-256 gives the 32-byte AES key and MD5 gives
                // the 16-byte IV. The same text and key therefore always produce the same output.
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                byte[] data = Encoding.UTF8.GetBytes(text ?? "");
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                // Turns the Base64 text into its URL-safe form: trailing '=' padding is removed,
                // '+' becomes '-' and '/' becomes '_'. For example, "ab+/==" becomes "ab-_".
                return Convert.ToBase64String(cipher).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        /// <summary>
        /// 在程序目录下的日志文件里追加一行带时间的记录
        /// </summary>
        public static void WriteTextLog(string text)
        {
            lock (_LogLock)
            {
                // The log file sits in the program folder and is created on the first write.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spos.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
            }
        }
    }
}
