// 关机设备的替代品（stand-in）：记录关机请求后结束程序，从不关闭本机。
using System;
using System.IO;

namespace Dorvitec.PosOne
{
    public static class ServerRoot
    {
        public static void PowerOff()
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Spos.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 关机请求（替代品：只结束程序）" + Environment.NewLine);
            Environment.Exit(0);
        }
    }
}
