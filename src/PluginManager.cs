using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PluginManager
{
    /// <summary>
    /// 插件窗体：显示文字、替换的系统模块（类型全名）、权限模块编号
    /// </summary>
    public interface IPlugin
    {
        string Text { get; }
        string ReplaceModule { get; }
        string ModuleID { get; }
    }

    public class PluginInfo
    {
        public Type ObjectType { get; set; }
        public string Text { get; set; }
        public string ReplaceModule { get; set; }
        public bool IsHaveRight { get; set; }
    }

    /// <summary>
    /// 读取程序目录下 Plugins 文件夹中的插件程序集
    /// </summary>
    public class PluginManager
    {
        private static IEnumerable<Type> GetPluginTypes()
        {
            string folder = Application.StartupPath + "\\Plugins";
            if (!Directory.Exists(folder))
                return new Type[0];
            return Directory.GetFiles(folder, "*.dll").OrderBy(f => f)
                .SelectMany(f => Assembly.LoadFrom(f).GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && t.IsPublic);
        }

        /// <summary>
        /// 插件窗体列表，没有插件时为 null
        /// </summary>
        public PluginInfo[] GetPluginTypeList()
        {
            List<PluginInfo> list = new List<PluginInfo>();
            foreach (Type type in GetPluginTypes().Where(t => typeof(IPlugin).IsAssignableFrom(t)))
            {
                IPlugin plugin = (IPlugin)Activator.CreateInstance(type);
                list.Add(new PluginInfo()
                {
                    ObjectType = type,
                    Text = plugin.Text,
                    ReplaceModule = plugin.ReplaceModule,
                    IsHaveRight = string.IsNullOrEmpty(plugin.ModuleID)
                        || Dorvitec.Generic.GlobalDorvitec.GlobalDorvitecObject.RightListObject.IsHaveModuleRight(plugin.ModuleID)
                });
                (plugin as IDisposable)?.Dispose();
            }
            return list.Count > 0 ? list.ToArray() : null;
        }

        /// <summary>
        /// 实现指定接口（接口名）的第一个插件实例，没有时为 null
        /// </summary>
        public object GetPluginFunction(string interfaceName)
        {
            Type type = GetPluginTypes().FirstOrDefault(t => t.GetInterface(interfaceName) != null);
            return type == null ? null : Activator.CreateInstance(type);
        }

        /// <summary>
        /// 按类型全名创建插件实例，没有时为 null
        /// </summary>
        public object GetInstance(string typeName, Type[] types, object[] values)
        {
            Type type = GetPluginTypes().FirstOrDefault(t => t.FullName == typeName);
            return type == null ? null : type.GetConstructor(types ?? Type.EmptyTypes).Invoke(values);
        }
    }
}
