/*
 * Looks up display captions by module, key and language in a tab-separated file. The whole file is
 * loaded on first use and kept for the life of the process. When no caption matches, the key
 * itself is returned, so a missing caption shows the raw key instead of failing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dorvitec.Generic
{
    /// <summary>
    /// 多语言文字：读取程序目录下的 Captions.txt（模块、键、语言、文字，以制表符分隔）
    /// </summary>
    public static class LanguageManager
    {
        private static Dictionary<string, string> _Captions;

        public static string GetLanguage(string module, string key)
        {
            // Uses the logged-in user's language. When nobody is logged in, null is passed on and
            // TryGet treats it as zh-CN.
            return GetLanguage(module, key, GlobalDorvitec.GlobalDorvitecObject?.LanguageID);
        }

        public static string GetLanguage(string module, string key, string languageID)
        {
            string text;
            return TryGet(module, key, languageID, out text) ? text : key;
        }

        internal static bool TryGet(string module, string key, string languageID, out string text)
        {
            // The captions are loaded only once. If the file is missing, the table stays empty and
            // is not re-read later, even if the file appears.
            if (_Captions == null)
            {
                Dictionary<string, string> captions = new Dictionary<string, string>();
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Captions.txt");
                if (File.Exists(fileName))
                {
                    foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
                    {
                        string[] parts = line.Split('\t');
                        // Lines that do not have exactly four fields are skipped. A later line
                        // with the same module, key and language replaces an earlier one.
                        if (parts.Length == 4)
                            captions[parts[0] + "\t" + parts[1] + "\t" + parts[2]] = parts[3];
                    }
                }
                _Captions = captions;
            }
            // The lookup key joins the three parts with tabs. For example, module Main, key Save
            // and no language give "Main\tSave\tzh-CN".
            return _Captions.TryGetValue(module + "\t" + key + "\t" + (languageID ?? "zh-CN"), out text);
        }
    }
}
