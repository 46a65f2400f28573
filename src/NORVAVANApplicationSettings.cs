/*
 * Gives the program's folder, taken from the current application domain's base directory, and the
 * fixed application name "WLIR" for other code to read.
 */
using System;

namespace NORVAVAN.WLIR_IR
{
    /// <summary>
    /// 
    /// </summary>
    public static class NORVAVANApplicationSettings
    {
        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string BaseDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// 程序名称
        /// </summary>
        public static string ApplicationName
        {
            get { return "WLIR"; }
        }
    }
}
