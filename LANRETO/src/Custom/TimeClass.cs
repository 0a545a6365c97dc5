/*
 * Writes and reads string settings under one fixed subkey of the current user's registry hive.
 */
using System;
using System.Security.Cryptography;
using Microsoft.Win32;

namespace LANRETO.Custom
{
    class TimeClass
    {
        #region  AppRegistryKeyValue [appRegistry key vaule]
        /// <summary>
        /// 写值，存在即覆盖
        /// </summary>
        /// <param name="Key">键名称</param>
        /// <param name="Setting">键数值</param>
        public static void WriteSetting(string Key, string Setting)
        {
            RegistryKey objRegistryKey;
            // CreateSubKey opens the key if it exists and creates it otherwise, so a later write
            // replaces an earlier value of the same name.
            objRegistryKey = Registry.CurrentUser.CreateSubKey("Software\\DrateZo\\ChildPlat");
            if (objRegistryKey == null) return;
            try
            {
                objRegistryKey.SetValue(Key, Setting);
            }
            catch (Exception)
            {
                // A failed SetValue is ignored, and finally still closes the key.
                return;
            }
            finally
            {
                objRegistryKey.Close();
            }
        }

        /// <summary>
        /// 读注册表键值信息
        /// 如果不存在就返回 -1
        /// </summary>
        /// <param name="Key">键名称</param>
        /// <param name="Default">默认值</param>
        /// <returns>string</returns>
        public static string ReadSetting(string Key, string Default)
        {
            // A null default becomes "-1".
            if (Default == null) Default = "-1";
            RegistryKey objRegistryKey;
            objRegistryKey = Registry.CurrentUser.OpenSubKey("Software\\DrateZo\\ChildPlat");
            if (objRegistryKey != null)
            {
                // Inside an existing key, a missing value returns Default.
                object obj = objRegistryKey.GetValue(Key, Default);
                objRegistryKey.Close();
                if (obj != null)
                {
                    // A value stored as a non-string type, such as a number, yields an empty
                    // string rather than Default.
                    if (!(obj is string)) return "";
                    string strValue = obj.ToString();
                    return strValue;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                // The default is also returned when the subkey itself does not exist.
                return Default;
            }
        }
        #endregion
    }
}
