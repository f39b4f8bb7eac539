using System;
using System.Collections.Generic;
using System.IO;

namespace THCSCommon
{
    /// <summary>
    /// Common functions of the program: its folders, the texts of its messages and the error log.
    /// </summary>
    public static class SysFuns
    {
        public enum THCSModules { PELVELIN, Control, 幾何設計驗證_編輯區 }

        /// <summary>The program's folder, where Temp\PELVELIN\ holds the report templates.</summary>
        public static string appPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');

        /// <summary>The user's working folder: htss.txt, Htssout.txt, HTSS_PELVELIN.exe and Data\.</summary>
        public static string userAppPath = appPath;

        private static readonly Dictionary<string, string[]> messages = new Dictionary<string, string[]>
        {
            // key: { zh-TW, English }
            { "Alert-UAC", new[] { "沒有權限寫入 {0}，是否改存到「我的文件」資料夾？", "Access to {0} is denied. Save it in the Documents folder instead?" } },
            { "Alert-SaveSuccessfully", new[] { "檔案已儲存：{0}", "The file has been saved: {0}" } },
            { "Alert-SaveFailed", new[] { "檔案儲存失敗！", "The file could not be saved." } },
            { "XmlError-FormatError", new[] { "檔案格式錯誤，無法開啟：{0}", "The file is not in the right format and cannot be opened: {0}" } },
            { "XmlError-FileNotExist", new[] { "檔案不存在：{0}", "The file does not exist: {0}" } },
        };

        /// <summary>The module's data folder under userAppPath, created when missing.</summary>
        public static string ModuleDataPath(THCSModules module)
        {
            string path = Path.Combine(userAppPath, "Data", module.ToString());
            Directory.CreateDirectory(path);
            return path;
        }

        public static string GetContentMsg(string key, string culture)
        {
            return GetContentMsg(key, "", culture);
        }

        /// <summary>The message of key in zh-TW or, for any other culture, in English, with arg put in.</summary>
        public static string GetContentMsg(string key, string arg, string culture)
        {
            string[] texts;
            if (!messages.TryGetValue(key, out texts)) return key;
            return string.Format(texts[culture == "zh-TW" ? 0 : 1], arg);
        }

        /// <summary>Appends one line for the exception to ErrLog.txt in userAppPath.</summary>
        public static void WriteErrLog(Exception ex, THCSModules module, string where)
        {
            File.AppendAllText(Path.Combine(userAppPath, "ErrLog.txt"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}: {4}{5}", DateTime.Now, module, where, ex.GetType().Name, ex.Message, Environment.NewLine));
        }
    }
}
