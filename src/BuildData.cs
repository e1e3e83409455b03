/*
 * Reads published content and column settings from the content database and a student record from
 * the LMS database, returning DataTables or a filled model for page generation. Each method builds
 * its SQL text by concatenation, then sets the shared static DBClass.connString before executing.
 * That assignment matters because the connection string is global state that GetStuentModel
 * switches to the LMS database, so a query without it could run against whichever database was set
 * last.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using TOOL;
using IxteVia.Model;


namespace IxteVia
{
    public class BuildData
    {
        public BuildData()
        { }

        /// <summary>
        /// 获取内容信息
        /// </summary>
        /// <param name="topNum">条数</param>
        /// <param name="ColumID">栏目ID</param>
        /// <param name="isHome">是否在首页显示</param>
        /// <returns></returns>
        public static DataTable GetInfoContent(int topNum, int ColumID, bool isHome)
        {
            // Rows must be passed and checked. When isHome is true they must also be flagged top,
            // and they must belong to ColumID itself or to any column whose InfoColumnTypeID
            // equals ColumID.
            StringBuilder where = new StringBuilder();
            where.Append(" WHERE InfoContentIsPass=1");
            where.Append(" AND InfoContentIsCheck=1");
            where.Append(isHome ? " AND InfoContentIsTop=1" : "");
            where.Append(" AND (InfoContentColumID in(SELECT InfoColumnPKID FROM InfoColumnTB WHERE InfoColumnTypeID=" + ColumID + ") OR InfoContentColumID=" + ColumID + ") ");
            // The connection is reset here because another method may have left DBClass pointing
            // at the LMS database.
            DBClass.connString = BuildConfig.connString;
            // A topNum of 0 or below omits TOP and returns every matching row, and rows come out
            // by InfoContentOrder and then newest release time.
            DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT {0} * FROM View_InfoContentTB {1} ORDER BY  InfoContentOrder DESC,InfoContentReliseTime DESC ", topNum > 0 ? " TOP " + topNum : "", where.ToString()));
            return dt;
        }
        /// <summary>
        /// 获取内容信息
        /// </summary>
        /// <param name="topNum">条数</param>
        /// <param name="strWhere">过滤条件</param>
        /// <param name="strOrder">排序条件</param>
        /// <returns></returns>
        public static DataTable GetInfoContent(int topNum, string strWhere, string strOrder)
        {

            // strWhere is joined with AND after the fixed filters, and strOrder goes after ORDER
            // BY, both placed in the SQL text verbatim, so they must be valid SQL for
            // View_InfoContentTB.
            StringBuilder where = new StringBuilder();
            where.Append(" WHERE InfoContentIsPass=1");
            where.Append(" AND InfoContentIsCheck=1");
            where.Append(" AND InfoContentSiteID=23");  //课程网的文章
            where.Append(string.IsNullOrEmpty(strWhere) ? "" : " AND " + strWhere);
            // The connection is set for the same reason as in the other overload.
            DBClass.connString = BuildConfig.connString;
            // With strOrder empty no ORDER BY is emitted and row order is whatever the database
            // returns.
            DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT {0} * FROM View_InfoContentTB {1} {2}", topNum > 0 ? " TOP " + topNum : "", where.ToString(), string.IsNullOrEmpty(strOrder) ? "" : " ORDER BY " + strOrder));
            return dt;
        }
        public static DataTable GetInfoContentInfo(int InfoID)
        {

            // A record that exists but is not both passed and checked gives an empty table, just
            // like a missing ID.
            StringBuilder where = new StringBuilder();
            where.Append(" WHERE InfoContentIsPass=1");
            where.Append(" AND InfoContentIsCheck=1");
            where.Append(" AND InfoContentPKID=" + InfoID);
            DBClass.connString = BuildConfig.connString;
            // The caller reads the single content row from the returned table.
            DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT  * FROM View_InfoContentTB {0} ", where.ToString()));
            return dt;
        }

        /// <summary>
        /// 获取栏目页面名称
        /// </summary>
        /// <param name="ColumID">栏目ID</param>
        /// <returns></returns>
        public static string GetColumnPageName(int ColumID)
        {
            // An empty string is returned when no top-flagged column has this ID.
            string Prefix = "";
            StringBuilder where = new StringBuilder();
            where.Append(" WHERE InfoColumnIsTop=1");
            where.Append(" AND InfoColumnPKID=" + ColumID);
            DBClass.connString = BuildConfig.connString;
            DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT * FROM InfoColumnTB {0} ORDER BY InfoColumnEdittime DESC ", where.ToString()));
            // The query orders by edit time, so when several rows match, the most recently edited
            // one is used.
            if (dt.Rows.Count > 0)
            {
                // An empty prefix falls back to a generated page name; for example, ColumID 7
                // gives "/List_7".
                Prefix = string.IsNullOrEmpty(dt.Rows[0]["InfoColumnPrefix"].ToString()) ? "/" + BuildConfig.htmlListPageName + "_" + ColumID.ToString() : dt.Rows[0]["InfoColumnPrefix"].ToString();
            }
            return Prefix;
        }
        public static string GetColumnName(int ColumID)
        {
            // Uses the same lookup as GetColumnPageName and returns the name, or an empty string
            // when no top-flagged column matches.
            string InfoColumnName = "";
            StringBuilder where = new StringBuilder();
            where.Append(" WHERE InfoColumnIsTop=1");
            where.Append(" AND InfoColumnPKID=" + ColumID);
            DBClass.connString = BuildConfig.connString;
            DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT * FROM InfoColumnTB {0} ORDER BY InfoColumnEdittime DESC ", where.ToString()));
            if (dt.Rows.Count > 0)
            {
                InfoColumnName = dt.Rows[0]["InfoColumnName"].ToString();
            }
            return InfoColumnName;
        }

        /// <summary>
        /// wherestr is placed after WHERE verbatim and must be a complete SQL condition on the
        /// Student table, and only the first matching row is read.
        /// </summary>
        public static LmsStudentModel GetStuentModel(string wherestr)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("select  top 1 S_ID,S_Name,S_PassWord,S_NickName,S_RealName,S_Sex,S_Email,S_Telephone,S_Address,S_MailCode,S_RegDate,S_LastLogin,S_Type,S_State,S_Money from Student ");
            sql.Append(" where "+wherestr);
            LmsStudentModel model = new LmsStudentModel();
            // This switches the shared connection to the LMS database, and the content-database
            // methods reset it before their own queries.
            DBClass.connString = BuildConfig.connStringLms;
            DataTable dt = DBClass.ExecuteDataTable(sql.ToString());

            // null is returned when no row matches, so callers must check for null before using
            // the model.
            if (dt.Rows.Count > 0)
            {
                // A database NULL comes back as DBNull, whose ToString is empty, so such columns
                // are skipped and the model keeps its default values.
                if (dt.Rows[0]["S_ID"] != null && dt.Rows[0]["S_ID"].ToString() != "")
                {
                    // The integer fields are parsed from text, so int.Parse throws if the column
                    // holds anything non-numeric.
                    model.S_ID = int.Parse(dt.Rows[0]["S_ID"].ToString());
                }
                if (dt.Rows[0]["S_Name"] != null && dt.Rows[0]["S_Name"].ToString() != "")
                {
                    model.S_Name = dt.Rows[0]["S_Name"].ToString();
                }
                if (dt.Rows[0]["S_PassWord"] != null && dt.Rows[0]["S_PassWord"].ToString() != "")
                {
                    model.S_PassWord = dt.Rows[0]["S_PassWord"].ToString();
                }
                if (dt.Rows[0]["S_NickName"] != null && dt.Rows[0]["S_NickName"].ToString() != "")
                {
                    model.S_NickName = dt.Rows[0]["S_NickName"].ToString();
                }
                if (dt.Rows[0]["S_RealName"] != null && dt.Rows[0]["S_RealName"].ToString() != "")
                {
                    model.S_RealName = dt.Rows[0]["S_RealName"].ToString();
                }
                if (dt.Rows[0]["S_Sex"] != null && dt.Rows[0]["S_Sex"].ToString() != "")
                {
                    model.S_Sex = int.Parse(dt.Rows[0]["S_Sex"].ToString());
                }
                if (dt.Rows[0]["S_Email"] != null && dt.Rows[0]["S_Email"].ToString() != "")
                {
                    model.S_Email = dt.Rows[0]["S_Email"].ToString();
                }
                if (dt.Rows[0]["S_Telephone"] != null && dt.Rows[0]["S_Telephone"].ToString() != "")
                {
                    model.S_Telephone = dt.Rows[0]["S_Telephone"].ToString();
                }
                if (dt.Rows[0]["S_Address"] != null && dt.Rows[0]["S_Address"].ToString() != "")
                {
                    model.S_Address = dt.Rows[0]["S_Address"].ToString();
                }
                if (dt.Rows[0]["S_MailCode"] != null && dt.Rows[0]["S_MailCode"].ToString() != "")
                {
                    model.S_MailCode = int.Parse(dt.Rows[0]["S_MailCode"].ToString());
                }
                if (dt.Rows[0]["S_RegDate"] != null && dt.Rows[0]["S_RegDate"].ToString() != "")
                {
                    // DateTime.Parse reads the text form of the value with the current culture.
                    model.S_RegDate = DateTime.Parse(dt.Rows[0]["S_RegDate"].ToString());
                }
                if (dt.Rows[0]["S_LastLogin"] != null && dt.Rows[0]["S_LastLogin"].ToString() != "")
                {
                    model.S_LastLogin = DateTime.Parse(dt.Rows[0]["S_LastLogin"].ToString());
                }
                if (dt.Rows[0]["S_Type"] != null && dt.Rows[0]["S_Type"].ToString() != "")
                {
                    model.S_Type = int.Parse(dt.Rows[0]["S_Type"].ToString());
                }
                if (dt.Rows[0]["S_State"] != null && dt.Rows[0]["S_State"].ToString() != "")
                {
                    model.S_State = int.Parse(dt.Rows[0]["S_State"].ToString());
                }
                if (dt.Rows[0]["S_Money"] != null && dt.Rows[0]["S_Money"].ToString() != "")
                {
                    model.S_Money = int.Parse(dt.Rows[0]["S_Money"].ToString());
                }
                return model;
                
            }
            else
            {
                return null;
            }

        }

        

    }

}
