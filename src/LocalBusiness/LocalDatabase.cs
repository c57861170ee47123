/*
 * Opens a new SQLite connection to a file in the program folder for every Query or Execute and
 * closes it afterwards. A lock on the class type lets only one operation run at a time. When the
 * file does not exist yet, opening creates it and the LocalStore.sql script then runs to build the
 * schema. Arguments are bound by position as @p0, @p1 and so on, so the SQL text must use those
 * names in that order.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace Dorvitec.LocalBusiness
{
    /// <summary>
    /// 本地脱机数据库（SQLite），文件来自终端设置 LocalDatabase，首次使用时按 LocalStore.sql 创建
    /// </summary>
    internal static class LocalDatabase
    {
        /// <summary>
        /// Relative to the program folder. It is read on every Open, so changing it switches all
        /// later calls to another file.
        /// </summary>
        public static string FileName = "Spos.db";

        private static SqliteConnection Open()
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
            // Checked before conn.Open, because opening creates an empty file and would hide that
            // the database is new.
            bool isNew = !File.Exists(fileName);
            SqliteConnection conn = new SqliteConnection("Data Source=" + fileName);
            conn.Open();
            if (isNew)
            {
                // The whole script is sent as one command text.
                using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalStore.sql")), conn))
                    cmd.ExecuteNonQuery();
            }
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }

        /// <summary>
        /// 查询，参数依次为 @p0、@p1…
        /// </summary>
        public static DataTable Query(string sql, params object[] args)
        {
            // Locking on the type serialises every Query and Execute in the process, including the
            // creation of a new database file.
            lock (typeof(LocalDatabase))
            {
                using (SqliteConnection conn = Open())
                using (SqliteCommand cmd = Command(conn, sql, args))
                {
                    DataTable dt = new DataTable("Table");
                    // Fill loads all returned rows into a table named "Table".
                    new SqliteDataAdapter(cmd).Fill(dt);
                    return dt;
                }
            }
        }

        public static int Execute(string sql, params object[] args)
        {
            lock (typeof(LocalDatabase))
            {
                using (SqliteConnection conn = Open())
                using (SqliteCommand cmd = Command(conn, sql, args))
                    return cmd.ExecuteNonQuery();
            }
        }
    }
}
