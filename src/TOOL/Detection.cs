/*
 * Turns stored entities back into quotes and angle brackets. "&acute" needs no semicolon, so
 * "It&acutes" becomes "It's".
 */
using System;

namespace TOOL
{
    /// <summary>
    /// 字符处理类
    /// </summary>
    public class Detection
    {
        public Detection()
        {
        }
        /// <summary>
        /// 还原内容管理系统转义保存的符号
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string replacefuhao(string str)
        {
            return str.Replace("&acute", "'").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"");
        }
    }
}
