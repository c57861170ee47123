/*
 * Holds the current login. Static mode flags sit beside one shared GlobalDorvitecObject, which
 * carries the shop, user, business date, shift, machine, language and module rights. RightList
 * loads module IDs from a DataTable once and then answers right checks against that set.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Dorvitec.Generic
{
    public enum VersionMode
    {
        SimpleVersion
    }

    public enum VipPictureType
    {
        View
    }

    /// <summary>
    /// 当前登录的渠道、用户与权限
    /// </summary>
    public class GlobalDorvitec
    {
        public static bool MiteNixMode;
        public static bool VipMode;
        public static VersionMode VersionMode;
        public static GlobalDorvitec GlobalDorvitecObject;

        public string ShopID;
        public string ShopName;
        public string UserID;
        public string UserName;
        public string ShopDate;
        public string UserShift;
        public string Machine;
        public string LanguageID;
        /// <summary>
        /// Starts as an empty list. Until real rights are assigned, only the compatibility check
        /// inside IsHaveModuleRight can grant a module.
        /// </summary>
        public RightList RightListObject = new RightList(null);
    }

    /// <summary>
    /// 用户的模块权限列表
    /// </summary>
    public class RightList
    {
        /// <summary>
        /// Case-insensitive, so "POS01" and "pos01" count as the same right, and duplicate rows
        /// collapse into one entry.
        /// </summary>
        private readonly HashSet<string> _ModuleIDs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public RightList(DataTable rights)
        {
            if (rights != null)
                foreach (DataRow dr in rights.Rows)
                    _ModuleIDs.Add(GenericObject.ConvertToString(dr["ModuleID"]));
        }

        public bool IsHaveModuleRight(string moduleID)
        {
            // A module missing from the loaded list can still be granted by the external
            // compatibility check.
            return _ModuleIDs.Contains(moduleID) || Torvoza.Eip.AccessRightManager.IsCompatibleGranted(moduleID);
        }
    }
}
