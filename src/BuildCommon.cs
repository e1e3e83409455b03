/*
 * Static helpers for turning stored rows and HTML content into page output: they cut a DataTable
 * down to one page, rewrite root-relative file paths in content to the absolute roots held in
 * BuildConfig, truncate text, pull image sources out of HTML, build star-rating markup and phrase
 * elapsed time in Chinese. The methods share no state, and getImageUrl relies on getImgUrl always
 * returning at least one element.
 */
using System;
using System.Data;
using System.Collections;
using System.Text.RegularExpressions;
using System.Security.Cryptography;

namespace IxteVia
{
    public class BuildCommon
    {
       
        public BuildCommon()
        {
        }
        /// <summary>
        /// 根据页码以及每页条数，返回指定的数据集
        /// </summary>
        /// <param name="dt">读取出来的数据集</param>
        /// <param name="PageIndex">页码,0代表全部显示</param>
        /// <param name="PageSize">每页显示条数</param>
        /// <returns></returns>
        public static DataTable GetPagedTable(DataTable dt, int PageIndex, int PageSize)
        {
            // Page numbers start at 1, and 0 means no paging, so the caller gets back the same
            // table instance rather than a copy.
            if (PageIndex == 0)
            {
                return dt;
            }
            // Copy followed by Clear gives an empty table with the same columns, so the rows added
            // below fit its schema.
            DataTable newdt = dt.Copy();
            newdt.Clear();

            // For example, PageIndex 3 with PageSize 10 and 25 rows gives rowbegin 20 and rowend
            // 30, which is clamped to 25, so rows 20 to 24 are copied.
            int rowbegin = (PageIndex - 1) * PageSize;
            int rowend = PageIndex * PageSize;

            // A page that starts past the last row gives an empty table that keeps the schema, not
            // an error.
            if (rowbegin >= dt.Rows.Count)
            {
                return newdt;
            }

            if (rowend > dt.Rows.Count)
            {
                rowend = dt.Rows.Count;
            }
            // rowend is exclusive, so the loop stops at rowend - 1, and each value is copied
            // across by column name.
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }

            return newdt;
        }
        /// <summary>
        /// 处理内容文件路径
        /// </summary>
        /// <param name="infoContent">内容</param>
        /// <returns></returns>
        public static string SetContent(string infoContent)
        {
            // The folder path is rewritten only where it comes straight after an opening double
            // quote, so only attribute values that begin with it change. The file root is put in
            // front of the path, and "&acute" is then turned back into an apostrophe.
            return infoContent.Replace("=\"/EvdeniaFile/Folder", "=\"" + BuildConfig.fileUrl+"EvdeniaFile/Folder").Replace("&acute","'");
        }
        public static string SetContentLms(string infoContent)
        {
            return infoContent.Replace("=\"/GFImages/", "=\"" + BuildConfig.fileUrlLms +"GFImages/").Replace("&acute", "'");
        }
        /// <summary>
        /// 字符串截断
        /// </summary>
        /// <param name="str"></param>
        /// <param name="length">截取长度 </param>
        /// <returns></returns>
        public static string CutString(string str, int length)
        {

            // length counts the characters kept, so a cut result is three characters longer, for
            // example "abcdef" with 4 gives "abcd...".
            if (str.Length > length)
            {
                return str.Substring(0, length) + "...";
            }
            else
            {
                return str;
            }
        }
        /// <summary>
        /// 从html代码中获取图片路径
        /// 正则非捕获型分组
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string getImageUrl(string content)
        {
            // The pattern takes an IMG tag's src whether it is single-quoted, double-quoted or
            // unquoted. Only the first match is returned, lowercased, or an empty string when the
            // HTML has no image.
            string str = getImgUrl(content, "<IMG[^>]+src=\\s*(?:'(?<src>[^']+)'|\"(?<src>[^\"]+)\"|(?<src>[^>\\s]+))\\s*[^>]*>", "src")[0].ToString();
            return str;
        }

        /// <summary>
        /// 获取指定Html中的图片
        /// </summary>
        /// <param name="html"></param>
        /// <returns></returns>
        public static ArrayList getImgUrl(string html, string regstr, string keyname)
        {
            // Matching ignores case and every captured value is lowercased.
            ArrayList sArray = new ArrayList();
            Regex reg = new Regex(regstr, RegexOptions.IgnoreCase);
            MatchCollection matches = reg.Matches(html);
            foreach (Match match in matches)
                sArray.Add(match.Groups[keyname].Value.ToLower());
            // With no matches a single empty string is added, so callers can read element 0
            // without checking the count.
            if (sArray.Count > 0)
                return sArray;
            else
                sArray.Add("");
            return sArray;

        }

        /// <summary>
        /// StarNum full stars are written first, then empty stars pad the row to five. For example,
        /// 3 gives three full and two empty stars, and 0 gives five empty ones.
        /// </summary>
        public static string GetStarImg(int StarNum)//显示星级
        {
            string starimg = "";
            for (int i = 1; i <= StarNum; i++)
            {
                starimg += "<i class=\"icon-star-full\">&#xe9d9;</i>";
            }
            if (StarNum < 5)
            {
                for (int j = 1; j <= 5-StarNum; j++)
                {
                    starimg += "<i class=\"icon-star-empty\">&#xe9d7;</i>";
                }
            }
            
            return starimg;
        }

        /// <summary>
        /// The checks run from the longest span down, so the first threshold passed wins.
        /// </summary>
        public static string DateStringFromNow(DateTime dt)//显示几天前
        {
            TimeSpan span = DateTime.Now - dt;
            // Spans over 60 days fall back to the date itself, formatted by the current culture's
            // short date pattern.
            if (span.TotalDays > 60)
            {
                return dt.ToShortDateString();
            }
            else if (span.TotalDays > 30)
            {
                return "1个月前";
            }
            else if (span.TotalDays > 14)
            {
                return "2周前";
            }
            else if (span.TotalDays > 7)
            {
                return "1周前";
            }
            else if (span.TotalDays > 1)
            {
                // Counts are floored, so 3.5 days gives "3天前". Exactly one day fails the days
                // check and falls through to hours, giving "24小时前".
                return string.Format("{0}天前", (int)Math.Floor(span.TotalDays));
            }
            else if (span.TotalHours > 1)
            {
                return string.Format("{0}小时前", (int)Math.Floor(span.TotalHours));
            }
            else if (span.TotalMinutes > 1)
            {
                return string.Format("{0}分钟前", (int)Math.Floor(span.TotalMinutes));
            }
            else if (span.TotalSeconds >= 1)
            {
                return string.Format("{0}秒前", (int)Math.Floor(span.TotalSeconds));
            }
            else
            {
                // Spans under a second, including dates later than now that give a negative span,
                // all read "1秒前".
                return "1秒前";
            }
        }
    }
}
