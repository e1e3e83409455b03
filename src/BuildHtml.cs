/*
 * Builds the site's static HTML pages and fragments from content and column rows in the database.
 * Each Create method loads rows through BuildData or DBClass, renders them into HTML strings, puts
 * those strings into a fixed-size array of slot values, and hands the array with a template path,
 * folder and file name to the shared CreatHtml instance. Publishing an article (CreatePageHtml)
 * writes its detail page, then rebuilds the list pages of its column and parent column. For top
 * articles it also rebuilds the home page and its fragments. Methods that query through DBClass
 * first assign DBClass.connString, a static shared setting, from BuildConfig.
 */
using System;
using System.Text;
using System.Data;
using TOOL;

namespace IxteVia
{
    public class BuildHtml
    {
        /// <summary>
        /// One CreatHtml instance is shared by every Create method of this object. Each call passes
        /// it the placeholder token from BuildConfig, a template path, the slot array and its
        /// length, a folder, a file name and an extension.
        /// </summary>
        CreatHtml toolCreatHtml = new CreatHtml();

        public BuildHtml()
        { }

        #region 生成详细页
        /// <summary>
        /// Writes the detail page for one article, then refreshes the list pages that show it.
        /// Returns false if the article row is missing, if any step throws (for example int.Parse
        /// on an empty column ID), or if a list rebuild reports failure.
        /// </summary>
        public bool CreatePageHtml(int articleID)
        {
            bool result = false;
            // Starts as the configured article template. Articles in column 1281 switch to a
            // separate judge template further down.
            string realPath = BuildConfig.htmlArticleTemplatePath;
            try
            {
                DataTable content = BuildData.GetInfoContentInfo(articleID);
                if (content.Rows.Count > 0)
                {
                    #region 生成该文章详细页
                    // The detail template takes 14 slots. Slots 0–9 and 13 are filled here; slots
                    // 10–12 stay null.
                    int holderNum = 14;
                    string[] valuesHolder = new string[holderNum];
                    valuesHolder[0] = content.Rows[0]["InfoContentSeoTitle"].ToString();
                    valuesHolder[1] = content.Rows[0]["InfoContentSeoKey"].ToString();
                    valuesHolder[2] = content.Rows[0]["InfoContentSeoDes"].ToString();
                    // Breadcrumb for slot 3. When the row has a parent column name, a "&gt;" link
                    // to the parent column (InfoColumnTypeID) is put between home and the
                    // article's own column. With no parent name that part is an empty string, so
                    // the trail is home, column, title.
                    valuesHolder[3] = string.Format("<p>您现在的位置：<a href=\"{0}\">首页</a>{1}&gt;<a href=\"{2}\">{3}</a>&gt;<span>{4}</span></p>", "/", !string.IsNullOrEmpty(content.Rows[0]["InfoColumnFartherName"].ToString()) ? "&gt;<a href=\"" + BuildData.GetColumnPageName(int.Parse(content.Rows[0]["InfoColumnTypeID"].ToString())) + "\">" + content.Rows[0]["InfoColumnFartherName"].ToString() + "</a>" : "", BuildData.GetColumnPageName(int.Parse(content.Rows[0]["InfoContentColumID"].ToString())), content.Rows[0]["InfoColumnName"].ToString(), content.Rows[0]["InfoContentTitle"].ToString());
                    valuesHolder[4] = content.Rows[0]["InfoContentTitle"].ToString();
                    valuesHolder[5] = content.Rows[0]["InfoContentReliseTime"].ToString();
                    valuesHolder[6] = content.Rows[0]["InfoContentAuthor"].ToString();
                    // The source name serves as both the link title and the link text, so {1}
                    // appears twice in the format.
                    valuesHolder[7] = string.Format("<a href=\"{0}\" title=\"{1}\">{1}</a>", content.Rows[0]["InfoContentSourceUrl"].ToString(), content.Rows[0]["InfoContentSource"].ToString());
                    valuesHolder[8] = content.Rows[0]["InfoContentSummary"].ToString();
                    string contentHtml = string.Empty;
                    // Column 1281 gets its own template and a card before the body. The card holds
                    // an image, title, keywords and summary. The image src is empty when the row
                    // has no uploaded image name.
                    if (content.Rows[0]["InfoContentColumID"].ToString() == "1281")
                    {
                        realPath = "/htmlTemplate/judgepage.html";

                        string imgurl = string.IsNullOrEmpty(content.Rows[0]["InfoContentImgName"].ToString()) ? "" : BuildConfig.fileUrl + "InfoSys/upload/" + content.Rows[0]["InfoContentImgName"].ToString();
                        StringBuilder builder = new StringBuilder();
                        // The inline style fixes card images at 200×256 pixels, inside the
                        // .jcbpbox .p9_judge container of the judge template.
                        builder.Append("<style>.jcbpbox .p9_judge li img{width:200px;height:256px;}</style>");
                        builder.Append("<ul>");
                        builder.Append("<li>");
                        builder.AppendFormat("<img src=\"{0}\">", imgurl);
                        builder.Append("<div class=\"cont\">");
                        builder.AppendFormat("<h2>{0}</h2>", content.Rows[0]["InfoContentTitle"].ToString());
                        builder.AppendFormat("<em>{0}</em>", content.Rows[0]["InfoContentKeyWords"].ToString());
                        builder.AppendFormat("<span>{0}</span>", content.Rows[0]["InfoContentSummary"].ToString());
                        builder.Append("</div>");
                        builder.Append("</li>");
                        builder.Append("</ul>");
                        builder.Append(BuildCommon.SetContent(content.Rows[0]["InfoContentContent"].ToString()));
                        contentHtml = builder.ToString();
                    }
                    else
                    {
                        // Every other column puts only the processed body into slot 9.
                        contentHtml = BuildCommon.SetContent(content.Rows[0]["InfoContentContent"].ToString());
                    }
                    valuesHolder[9] = contentHtml;
                    // Slot 13 carries a jQuery line that adds the "selecded" class to one item of
                    // the .topttl menu. :eq is zero-based, so column 1132 marks the eighth item,
                    // 1275 the sixth and 1281 the seventh. Other columns get an empty script.
                    if (content.Rows[0]["InfoContentColumID"].ToString() == "1132")
                    {
                        valuesHolder[13] = "$(\".topttl ul li:eq(7)\").addClass(\"selecded\");";
                    }
                    else if (content.Rows[0]["InfoContentColumID"].ToString() == "1275")
                    {
                        valuesHolder[13] = "$(\".topttl ul li:eq(5)\").addClass(\"selecded\");";
                    }
                    else if (content.Rows[0]["InfoContentColumID"].ToString() == "1281")
                    {
                        valuesHolder[13] = "$(\".topttl ul li:eq(6)\").addClass(\"selecded\");";
                    }
                    else
                    {
                        valuesHolder[13] = "";
                    }
                    // The page goes into the article column's page-name folder and takes the
                    // article ID as its file name. With ID 57 and htmlExName "html", the file is
                    // 57.html in that folder, which is the same address the list pages build for
                    // it.
                    toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, realPath, valuesHolder, BuildData.GetColumnPageName(int.Parse(content.Rows[0]["InfoContentColumID"].ToString())), articleID.ToString(), holderNum, BuildConfig.htmlExName);

                    #endregion

                    #region 同类文章生成

                    // Rebuilds every paged list of the article's own column, so the new or changed
                    // article shows up in its listing.
                    bool listBuilt = CreateListHtml(int.Parse(content.Rows[0]["InfoContentColumID"].ToString()));

                    DBClass.connString = BuildConfig.connString;
                    // Reads the column row again to find its parent column. The ID goes through
                    // int.Parse, so only a number reaches the SQL text.
                    DataTable columnPerant = DBClass.ExecuteDataTable("select * from InfoColumnTB where InfoColumnPKID=" + int.Parse(content.Rows[0]["InfoContentColumID"].ToString()));
                    if (columnPerant.Rows.Count > 0 && !string.IsNullOrEmpty(columnPerant.Rows[0]["InfoColumnTypeID"].ToString())
                        && columnPerant.Rows[0]["InfoColumnTypeID"].ToString() != "0")
                    {
                        // CreateListHtml is on the left of &&, so the parent list is rebuilt even
                        // when the first rebuild failed. The combined flag stays false if either
                        // rebuild failed.
                        listBuilt = CreateListHtml(int.Parse(columnPerant.Rows[0]["InfoColumnTypeID"].ToString())) && listBuilt;
                    }

                    #endregion
                    #region 如果文章是主页焦点新闻则需重生成首页
                    // The flag column reads as the text "True" when set. Only then are the home
                    // page, the partner fragment and the sidebar fragment regenerated. Their
                    // return values do not change the result.
                    if(content.Rows[0]["InfoContentIsTop"].ToString()=="True")
                    {
                        CreateIndexHtml();
                        CreateFriendsHtml();
                        CreateSidebarHtml();
                    }
                    #endregion
                    // A list rebuild that failed makes the whole publish fail.
                    result = listBuilt;
                }
                else
                {
                    // No row for this ID: nothing is written.
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion

        #region 生成栏目页
        /// <summary>
        /// Writes all paged list pages for one column, using three articles per page. Returns false
        /// if the column row is missing or something throws. Returns true whenever the column row
        /// exists, including when the column has no articles and no page is written.
        /// </summary>
        public bool CreateListHtml(int listID)
        {
            bool result = false;
            // Base file name for the pages. Page 1 is index, later pages are index_2, index_3 and
            // so on, and the pager links follow the same pattern.
            string realPath = "index";
            try
            {
                // The list template takes 10 slots. The array is created once and reused for every
                // page, so values set for one page stay until they are overwritten.
                int holderNum = 10;
                string[] valuesHolder = new string[holderNum];
                //获取数据

                DBClass.connString = BuildConfig.connString;
                // Loads the column row. It supplies the SEO slots 0–2, the breadcrumb and the
                // column name in slot 4.
                DataTable Listpage = DBClass.ExecuteDataTable(string.Format("SELECT * FROM InfoColumnTB WHERE InfoColumnPKID='{0}'", listID));
                if (Listpage.Rows.Count > 0)
                {
                    valuesHolder[0] = Listpage.Rows[0]["InfoColumnSeoTitle"].ToString();
                    valuesHolder[1] = Listpage.Rows[0]["InfoColumnSeoKey"].ToString();
                    valuesHolder[2] = Listpage.Rows[0]["InfoColumnSeoDes"].ToString();
                    StringBuilder builderNav = new StringBuilder();
                    // A non-empty InfoColumnTypeID other than "0" means the column has a parent.
                    // The parent's link is then put into the breadcrumb between home and this
                    // column.
                    if (!string.IsNullOrEmpty(Listpage.Rows[0]["InfoColumnTypeID"].ToString()) && Listpage.Rows[0]["InfoColumnTypeID"].ToString() != "0")
                    {
                        // Single quotes in the parent ID are doubled before the ID goes into the
                        // quoted SQL literal.
                        DataTable dtParant = DBClass.ExecuteDataTable(string.Format("SELECT * FROM InfoColumnTB WHERE InfoColumnPKID='{0}'", Listpage.Rows[0]["InfoColumnTypeID"].ToString().Replace("'", "''")));
                        if (dtParant.Rows.Count > 0)
                        {
                            // The breadcrumb link prefers the column's own prefix. Without one it
                            // falls back to "/" plus the list page name plus "_" plus the column ID, the
                            // same folder that BuildData.GetColumnPageName gives.
                            builderNav.AppendFormat("&gt;<a href=\"{0}\">{1}</a>", string.IsNullOrEmpty(dtParant.Rows[0]["InfoColumnPrefix"].ToString()) ? "/" + BuildConfig.htmlListPageName + "_" + dtParant.Rows[0]["InfoColumnPKID"].ToString() : dtParant.Rows[0]["InfoColumnPrefix"].ToString(), dtParant.Rows[0]["InfoColumnName"].ToString());
                        }
                    }
                    valuesHolder[3] = string.Format("<p>您现在的位置：<a href=\"{0}\">首页</a>{1}&gt;<span>{2}</span></p>", "/", builderNav.ToString(), Listpage.Rows[0]["InfoColumnName"].ToString());
                    valuesHolder[4] = Listpage.Rows[0]["InfoColumnName"].ToString();

                    // Loads the column's articles. The page loop below slices them into pages.
                    DataTable DT_News = BuildData.GetInfoContent(0, listID, false);
                    if (DT_News.Rows.Count > 0)
                    {
                        int listPageSize = 3;
                        // Rounds up so a partial last page still gets a page. For example, 7
                        // articles at 3 per page gives ceil(2.33) = 3 pages, holding 3, 3 and 1
                        // articles.
                        int pageCount = (int)System.Math.Ceiling((double)DT_News.Rows.Count / listPageSize);
                        for (int i = 1; i <= pageCount; i++)
                        {
                            //获取分页内容
                            DataTable result_tb = BuildCommon.GetPagedTable(DT_News, i, listPageSize);
                            StringBuilder builderIndex = new StringBuilder();
                            // Column 1281 renders each article as a card (li holding a link,
                            // image, title, keywords and summary) and adds the same image-size
                            // style as its detail page. Other columns render plain anchor blocks.
                            if (listID == 1281)
                            {
                                for (int j = 0; j < result_tb.Rows.Count; j++)
                                {
                                    string imgurl = string.IsNullOrEmpty(result_tb.Rows[j]["InfoContentImgName"].ToString()) ? "" : BuildConfig.fileUrl + "InfoSys/upload/" + result_tb.Rows[j]["InfoContentImgName"].ToString();
                                    // A non-blank outer URL, after trimming, replaces the
                                    // generated address. Otherwise the link points to the
                                    // article's detail page: its column's page name, "/", the
                                    // article ID and the extension, as written by CreatePageHtml.
                                    string url = string.IsNullOrEmpty(result_tb.Rows[j]["InfoContentOutUrl"].ToString().Trim()) ? (BuildData.GetColumnPageName(int.Parse(result_tb.Rows[j]["InfoContentColumID"].ToString())) + "/" + result_tb.Rows[j]["InfoContentPKID"].ToString() + "." + BuildConfig.htmlExName) : result_tb.Rows[j]["InfoContentOutUrl"].ToString();
                                    builderIndex.AppendFormat("<li><a href=\"{0}\">", url);
                                    builderIndex.AppendFormat("<img src=\"{0}\">", imgurl);
                                    builderIndex.Append("<div class=\"cont\">");
                                    builderIndex.AppendFormat("<h2>{0}</h2>", result_tb.Rows[j]["InfoContentTitle"].ToString());
                                    builderIndex.AppendFormat("<em>{0}</em>", result_tb.Rows[j]["InfoContentKeyWords"].ToString());
                                    builderIndex.AppendFormat("<span>{0}</span>", result_tb.Rows[j]["InfoContentSummary"].ToString());
                                    builderIndex.Append("</div></a>");
                                    builderIndex.Append("</li>");
                                }
                                builderIndex.Append("<style>.jcbpbox .p9_judge li img{width:200px;height:256px;}</style>");
                            }
                            else
                            {
                                for (int j = 0; j < result_tb.Rows.Count; j++)
                                {
                                    string imgurl = string.IsNullOrEmpty(result_tb.Rows[j]["InfoContentImgName"].ToString()) ? "" : BuildConfig.fileUrl + "InfoSys/upload/" + result_tb.Rows[j]["InfoContentImgName"].ToString();
                                    string url = string.IsNullOrEmpty(result_tb.Rows[j]["InfoContentOutUrl"].ToString().Trim()) ? (BuildData.GetColumnPageName(int.Parse(result_tb.Rows[j]["InfoContentColumID"].ToString())) + "/" + result_tb.Rows[j]["InfoContentPKID"].ToString() + "." + BuildConfig.htmlExName) : result_tb.Rows[j]["InfoContentOutUrl"].ToString();
                                    builderIndex.AppendFormat("<a href=\"{0}\">\r\n", url);
                                    // The title also serves as alt text. When the row has no image
                                    // name, imgurl is empty and the img has an empty src.
                                    builderIndex.AppendFormat("<img src=\"{0}\" alt=\"{1}\">\r\n", imgurl, result_tb.Rows[j]["InfoContentTitle"].ToString());
                                    builderIndex.AppendFormat("<h4>{0}</h4>\r\n", result_tb.Rows[j]["InfoContentTitle"].ToString());
                                    builderIndex.AppendFormat("<p>{0}</p>\r\n", result_tb.Rows[j]["InfoContentSummary"].ToString());
                                    builderIndex.Append("</a>");
                                }
                            }
                            valuesHolder[5] = builderIndex.ToString();

                            #region 分页
                            // Pager links for page i of pageCount. With 3 pages and i = 2: first
                            // is index, previous is index (page 1 has no suffix), next is index_3,
                            // last is index_3. On the last page, "next" links to that same page.
                            StringBuilder Pager = new StringBuilder();
                            //首页
                            Pager.AppendFormat("\t<a href=\"{0}.{1}\">首页</a>\r\n", realPath, BuildConfig.htmlExName);
                            //上一页
                            Pager.AppendFormat("\t<a href=\"{0}{1}.{2}\">上一页</a>\r\n", realPath, (i - 1 == 1 || i - 1 == 0) ? "" : "_" + (i - 1).ToString(), BuildConfig.htmlExName);
                            //当前页
                            Pager.AppendFormat("\t<span>{0}/{1}</span>\r\n", i, pageCount);
                            //下一页
                            Pager.AppendFormat("\t<a href=\"{0}{1}.{2}\">下一页</a>\r\n", realPath, (i == pageCount) ? (pageCount == 1 ? "" : "_" + pageCount.ToString()) : "_" + (i + 1).ToString(), BuildConfig.htmlExName);
                            //尾页
                            Pager.AppendFormat("\t<a href=\"{0}{1}.{2}\">尾页</a>\r\n", realPath, (pageCount == 1) ? "" : "_" + pageCount, BuildConfig.htmlExName);
                            // The jump box calls a GetPage script function with the base name and
                            // the page count, and lets the page scripts build the target file
                            // name.
                            Pager.AppendFormat("\t<input id=\"ToPageNum\" type=\"text\"><input  type=\"button\" id=\"btnGetPage\"  onclick=\"GetPage('{0}',{1})\" value=\"跳转\">", realPath, pageCount);
                            valuesHolder[6] = Pager.ToString();
                            #endregion

                            // Slots 7–9 hold the menu-highlight script, an icon-font character
                            // entity and a section CSS class for the three known columns. For
                            // other columns only slot 7 is cleared, and slots 8 and 9 stay null.
                            if (listID == 1132)
                            {
                                valuesHolder[7] = "$(\".topttl ul li:eq(7)\").addClass(\"selecded\");";
                                valuesHolder[8] = "&#xe616;";
                                valuesHolder[9] = "p6_review";
                            }
                            else if (listID == 1275)
                            {
                                valuesHolder[7] = "$(\".topttl ul li:eq(5)\").addClass(\"selecded\");";
                                valuesHolder[8] = "&#xe618;";
                                valuesHolder[9] = "p6_review";
                            }
                            else if (listID == 1281)
                            {
                                valuesHolder[7] = "$(\".topttl ul li:eq(6)\").addClass(\"selecded\");";
                                valuesHolder[8] = "&#xe904;";
                                valuesHolder[9] = "p9_judge";
                            }
                            else
                            {
                                valuesHolder[7] = "";
                            }
                            // Writes the page into the column's page-name folder: page 1 as index,
                            // page i > 1 as index_i.
                            toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlListTemplatePath, valuesHolder, BuildData.GetColumnPageName(listID), realPath + (i == 1 ? "" : "_" + i.ToString()), holderNum, BuildConfig.htmlExName);
                            // The navbar fragment is regenerated once for each list page written.
                            CreateNavbarHtml();
                        }
                        // Both branches give true, so an empty column still counts as success once
                        // its row is found.
                        result = true;
                    }
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region 生成首页
        /// <summary>
        /// Writes the home page from a 21-slot template, filling slots 0–7. It then regenerates the
        /// judge, partner, sidebar and recruit-plan fragments. Returns false only if an exception
        /// escapes. The fragment methods catch their own exceptions, and their boolean results are
        /// not checked here.
        /// </summary>
        public bool CreateIndexHtml()
        {
            bool result = false;
            try
            {
                int holderNum = 21;
                string[] valuesHolder = new string[holderNum];
                // Slots 0–2 are fixed SEO title, keywords and description strings, not read from
                // any column row.
                valuesHolder[0] = "如何参加金程杯？-金程杯";
                valuesHolder[1] = "参加金程杯";
                valuesHolder[2] = "加入金程杯，了解金程杯赛事介绍、比赛日程、历届金程杯比赛获奖选手风采-金程杯";
                valuesHolder[3] = GetIntroduceVideo();
                // Slot 4 is the page name of column 1132, for the template to link to that list.
                valuesHolder[4] = BuildData.GetColumnPageName(1132);
                valuesHolder[5] = GetCompetitionNews();
                valuesHolder[6] = GetSchoolsPlan();
                valuesHolder[7] = GetHistoryReview();
                // The home page has no folder argument and uses "index" as its file name, unlike
                // list pages, which go into a column folder.
                toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlIndexTemplatePath, valuesHolder, "", "index", holderNum, BuildConfig.htmlExName);
                CreateIndexJudgeHtml();
                CreateFriendsHtml();
                CreateSidebarHtml();
                CreateRecruitSchoolHtml();
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #region 前线回顾、比赛新闻、往届选手
        /// <summary>
        /// Returns the li items for articles of column 1132. Each item shows the first image found
        /// in the processed body, the title and the summary, and links in a new tab. Returns an
        /// empty string when there are no rows.
        /// </summary>
        protected string GetCompetitionNews()
        {
            StringBuilder html = new StringBuilder();
            DataTable dt = BuildData.GetInfoContent(3, 1132, true);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string url = string.IsNullOrEmpty(dt.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? (BuildData.GetColumnPageName(int.Parse(dt.Rows[i]["InfoContentColumID"].ToString())) + "/" + dt.Rows[i]["InfoContentPKID"].ToString() + "." + BuildConfig.htmlExName) : dt.Rows[i]["InfoContentOutUrl"].ToString();
                    // Unlike the judge and partner fragments, this ignores InfoContentImgName and
                    // always takes the image from the body content.
                    string imgurl = BuildCommon.getImageUrl(BuildCommon.SetContent(dt.Rows[i]["InfoContentContent"].ToString()));
                    html.AppendFormat("<li>\r\n<a href=\"{0}\" target=\"_blank\">\r\n", url);
                    html.AppendFormat("\t<img src=\"{0}\"  alt=\"{1}\"/>\r\n", imgurl, dt.Rows[i]["InfoContentTitle"].ToString());
                    html.AppendFormat("\t\t<h3>{0}</h3>\r\n", dt.Rows[i]["InfoContentTitle"].ToString());
                    html.AppendFormat("\t\t<p>{0}</p>\r\n", dt.Rows[i]["InfoContentSummary"].ToString());
                    html.Append("</a>\r\n</li>\r\n");
                }
            }
            return html.ToString();
        }
        /// <summary>
        /// Returns one image link per article of column 1275, with no title or summary. Each link
        /// goes to the outer URL or to the detail page.
        /// </summary>
        protected string GetHistoryReview()
        {
            StringBuilder html = new StringBuilder();
            DataTable dt = BuildData.GetInfoContent(4, 1275, true);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string url = string.IsNullOrEmpty(dt.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? (BuildData.GetColumnPageName(int.Parse(dt.Rows[i]["InfoContentColumID"].ToString())) + "/" + dt.Rows[i]["InfoContentPKID"].ToString() + "." + BuildConfig.htmlExName) : dt.Rows[i]["InfoContentOutUrl"].ToString();
                    string imgurl = BuildCommon.getImageUrl(BuildCommon.SetContent(dt.Rows[i]["InfoContentContent"].ToString()));
                    html.AppendFormat("<a href=\"{0}\" target=\"_blank\"><img src=\"{1}\"></a>", url, imgurl);
                }
            }
            return html.ToString();
        }
        /// <summary>
        /// Returns the summary of the first row of column 1277 after Detection.replacefuhao, or an
        /// empty string when the column has no rows. Both the home page and the sidebar use it.
        /// </summary>
        protected string GetIntroduceVideo()
        {
            StringBuilder html = new StringBuilder();
            DataTable dt = BuildData.GetInfoContent(1, 1277, false);
            if (dt.Rows.Count > 0)
            {
                html.Append(Detection.replacefuhao(dt.Rows[0]["InfoContentSummary"].ToString()));
            }
            return html.ToString();
        }
        /// <summary>
        /// Builds a timeline for column 1278 and its direct child columns, ordered by
        /// InfoContentOrder. html1 is a ul with one item per row. html2 is an ol with the same
        /// number of empty li elements, one per row. Both are joined, and the result is empty when
        /// no rows match.
        /// </summary>
        protected string GetSchoolsPlan()
        {
            StringBuilder html1 = new StringBuilder();
            StringBuilder html2 = new StringBuilder();
            DataTable dt = BuildData.GetInfoContent(0, "(InfoContentColumID in(SELECT InfoColumnPKID FROM InfoColumnTB WHERE InfoColumnTypeID=1278) OR InfoContentColumID=1278)", "InfoContentOrder");
            if (dt.Rows.Count > 0)
            {
                html1.Append("<ul>\r\n");
                html2.Append("<section>\r\n");
                html2.Append("\t<ol>\r\n");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A release year of 1900 stands for "no date yet" and shows fixed placeholder
                    // text instead of a date. Convert.ToDateTime throws on an empty or unparsable
                    // value; that exception reaches CreateIndexHtml's catch and the home page is
                    // not written.
                    html1.AppendFormat("\t<li date=\"{0}\">\r\n", System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).Year == 1900 ? "敬请期待" : System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).ToString("yyyy-MM-dd"));
                    html1.Append("\t\t<ins></ins>\r\n");
                    html1.AppendFormat("\t\t<p>{0}<br>\r\n", dt.Rows[i]["InfoContentTitle"].ToString());
                    html1.AppendFormat("\t\t<span>{0}</span><br><br><br>\r\n", System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).Year == 1900 ? "敬请期待" : System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).ToString("MM月dd日"));
                    // The summary becomes a new-tab link only when the trimmed outer URL is
                    // non-blank. Otherwise it is plain text.
                    html1.AppendFormat("\t\t{0}</p>\r\n", !string.IsNullOrEmpty(dt.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? "<a href=\"" + dt.Rows[i]["InfoContentOutUrl"].ToString().Trim() + "\" target=\"_blank\">" + dt.Rows[i]["InfoContentSummary"].ToString() + "</a>" : dt.Rows[i]["InfoContentSummary"].ToString());
                    html1.Append("\t</li>\r\n");

                    html2.Append("\t\t<li></li>\r\n");
                }
                html1.Append("</ul>\r\n");

                html2.Append("\t</ol>\r\n");
                html2.Append("</section>\r\n");
            }
            return html1.ToString() + html2.ToString();
        }
        #endregion
        #endregion
        #region 生成导航条
        /// <summary>
        /// Writes the navbar fragment: a home item, then up to 10 top-level menu columns, each with
        /// its own sub-column list. Always uses the "html" extension rather than
        /// BuildConfig.htmlExName.
        /// </summary>
        public bool CreateNavbarHtml()
        {
            bool result = false;
            try
            {
                int holderNum = 1;
                string[] valuesHolder = new string[holderNum];
                DBClass.connString = BuildConfig.connString;
                // Top-level items are columns flagged IsTop with TypeID 0 on site 29.
                // InfoColumnViewNum is cast to int, so the sort is numeric, largest first.
                DataTable dtColumn = DBClass.ExecuteDataTable("SELECT TOP 10 * FROM InfoColumnTB where InfoColumnIsTop=1 and InfoColumnTypeID=0 and InfoColumnSiteID=29 order by cast(InfoColumnViewNum as int)  DESC");

                StringBuilder builder = new StringBuilder();

                builder.Append("\t<li class=\"Menu_1\"><a href=\"/\" title=\"首页\">首页</a></li>\r\n");
                if (dtColumn.Rows.Count > 0)
                {
                    for (int k = 0; k < dtColumn.Rows.Count; k++)
                    {
                        int columnID = int.Parse(dtColumn.Rows[k]["InfoColumnPKID"].ToString());
                        // A column's outer URL, when set, replaces its generated page name as the
                        // link target. Sub-columns below follow the same rule.
                        string url1 = string.IsNullOrEmpty(dtColumn.Rows[k]["InfoColumnOutURL"].ToString()) ? BuildData.GetColumnPageName(columnID) : dtColumn.Rows[k]["InfoColumnOutURL"].ToString();
                        // Each item carries a Menu_{column ID} class, which the front end can use
                        // to select it.
                        builder.AppendFormat("\t<li class=\"Menu_{0}\">\r\n", columnID);
                        builder.AppendFormat("\t\t<a href=\"{0}\">{1}</a>\r\n", url1, dtColumn.Rows[k]["InfoColumnName"].ToString());
                        // Sub-columns are flagged IsTop columns whose TypeID is this column. The
                        // nested ul is only emitted when at least one exists.
                        DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT * FROM InfoColumnTB WHERE InfoColumnIsTop=1 and  InfoColumnTypeID='{0}' order by InfoColumnViewNum  DESC", columnID));
                        if (dt.Rows.Count > 0)
                        {
                            builder.Append("\t\t<ul>\r\n");
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                int subColumnID = Convert.ToInt32(dt.Rows[j]["InfoColumnPKID"]);
                                string url2 = string.IsNullOrEmpty(dt.Rows[j]["InfoColumnOutURL"].ToString()) ? BuildData.GetColumnPageName(subColumnID) : dt.Rows[j]["InfoColumnOutURL"].ToString();
                                builder.AppendFormat("\t\t\t<li><a href=\"{0}\">{1}</a></li>\r\n", url2, dt.Rows[j]["InfoColumnName"].ToString());
                            }
                            builder.Append("\t\t</ul>\r\n");
                        }
                        builder.Append("\t</li>\r\n");
                    }
                }
                valuesHolder[0] = builder.ToString();


                toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlNavbarTemplatePath, valuesHolder, "", "Navbar", holderNum, "html");

                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion
        #region 获取一级栏目的栏目名以及二级栏目名
        /// <summary>
        /// 获取导航条
        /// </summary>
        /// <param name="columnID"></param>
        /// <returns></returns>
        public string GetNavString(int columnID)
        {
            StringBuilder builder = new StringBuilder();
            DBClass.connString = BuildConfig.connString;
            DataTable dt = DBClass.ExecuteDataTable(string.Format("SELECT * FROM InfoColumnTB WHERE InfoColumnIsTop=1 and  InfoColumnTypeID='{0}' order by cast(InfoColumnViewNum as int)  DESC", columnID));
            builder.AppendFormat("<a href=\"{0}\" title=\"{1}\">{1}</a>", BuildData.GetColumnPageName(columnID), BuildData.GetColumnName(columnID));
            if (dt.Rows.Count > 0)
            {
                builder.Append("<ul class=\"navbar2\">");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int subColumnID = Convert.ToInt32(dt.Rows[i]["InfoColumnPKID"]);
                    builder.AppendFormat("<li><a href=\"{0}\">{1}</a></li>", BuildData.GetColumnPageName(subColumnID), BuildData.GetColumnName(subColumnID));
                }
                builder.Append("</ul>");
            }
            return builder.ToString();
        }
        #endregion

        #region 生成审判员审批页
        /// <summary>
        /// 生成审判员审批页
        /// </summary>
        /// <returns></returns>
        public bool CreateIndexJudgeHtml()
        {
            bool result = false;
            try
            {
                int holderNum = 1;
                string[] valuesHolder = new string[holderNum];
                StringBuilder sb=new StringBuilder();
                DataTable dt = BuildData.GetInfoContent(6, 1281, true);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // An uploaded image takes priority; otherwise the first image in the body
                        // is used. The <img> below falls back to a default picture when both are empty.
                        string imgurl = string.IsNullOrEmpty(dt.Rows[i]["InfoContentImgName"].ToString()) ? BuildCommon.getImageUrl(BuildCommon.SetContent(dt.Rows[i]["InfoContentContent"].ToString())) : BuildConfig.fileUrl + "InfoSys/upload/" + dt.Rows[i]["InfoContentImgName"].ToString();
                        string url = string.IsNullOrEmpty(dt.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? (BuildData.GetColumnPageName(int.Parse(dt.Rows[i]["InfoContentColumID"].ToString())) + "/" + dt.Rows[i]["InfoContentPKID"].ToString() + "." + BuildConfig.htmlExName) : dt.Rows[i]["InfoContentOutUrl"].ToString();
                        sb.Append("<li>");
                        sb.AppendFormat("<a href=\"{0}\" target=\"_blank\">", url);
                        sb.AppendFormat("<img src=\"{0}\"  alt=\"{1}\"/>", string.IsNullOrEmpty(imgurl) ? "/images/tang.jpg" : imgurl, dt.Rows[i]["InfoContentTitle"].ToString());
                        sb.Append("</a>");
                        sb.Append("<article>");
                        sb.AppendFormat("<em>{0}</em>", dt.Rows[i]["InfoContentTitle"].ToString());
                        // Keywords longer than 9 characters get a line break after the ninth
                        // character. For example, "abcdefghijk" becomes "abcdefghi<br/>jk"; a
                        // keyword string of 9 or fewer characters is unchanged.
                        sb.AppendFormat("<span>{0}</span>", dt.Rows[i]["InfoContentKeyWords"].ToString().Length>9?dt.Rows[i]["InfoContentKeyWords"].ToString().Insert(9,"<br/>"):dt.Rows[i]["InfoContentKeyWords"].ToString());
                        sb.Append("</article>");
                        sb.Append("</li>");
                    }
                }

                valuesHolder[0] = sb.ToString();
                toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlIndexJudgeTemplatePath, valuesHolder, "", "indexjudge", holderNum, "html");

                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion
        #region 生成合作院校
        /// <summary>
        /// 生成合作院校
        /// </summary>
        /// <returns></returns>
        public bool CreateFriendsHtml()
        {
            bool result = false;
            try
            {
                int holderNum = 2;
                string[] valuesHolder = new string[holderNum];
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();
                DataTable dt = BuildData.GetInfoContent(0, 1274, true);
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string imgurl = string.IsNullOrEmpty(dt.Rows[i]["InfoContentImgName"].ToString()) ? BuildCommon.getImageUrl(BuildCommon.SetContent(dt.Rows[i]["InfoContentContent"].ToString())) : BuildConfig.fileUrl + "InfoSys/upload/" + dt.Rows[i]["InfoContentImgName"].ToString();
                        // Without an outer URL the logo link is "javascript:;", so a click goes
                        // nowhere, while target="_blank" stays on the anchor.
                        string url = string.IsNullOrEmpty(dt.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? ("javascript:;") : dt.Rows[i]["InfoContentOutUrl"].ToString();
                        sb1.Append("<li>");
                        sb1.AppendFormat("<a href=\"{0}\" target=\"_blank\">", url);
                        sb1.AppendFormat("<img src=\"{0}\"  alt=\"{1}\"/>", string.IsNullOrEmpty(imgurl) ? "/images/cooperation01.jpg" : imgurl, dt.Rows[i]["InfoContentTitle"].ToString());
                        sb1.Append("</a>");
                        sb1.Append("</li>");
                    }
                }
                valuesHolder[0] = sb1.ToString();

                // The second list repeats the first loop for column 1280. Its output goes to slot
                // 1.
                DataTable dt_int = BuildData.GetInfoContent(0, 1280, true);
                if (dt_int.Rows.Count > 0)
                {
                    for (int i = 0; i < dt_int.Rows.Count; i++)
                    {
                        string imgurl = string.IsNullOrEmpty(dt_int.Rows[i]["InfoContentImgName"].ToString()) ? BuildCommon.getImageUrl(BuildCommon.SetContent(dt_int.Rows[i]["InfoContentContent"].ToString())) : BuildConfig.fileUrl + "InfoSys/upload/" + dt_int.Rows[i]["InfoContentImgName"].ToString();
                        string url = string.IsNullOrEmpty(dt_int.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? ("javascript:;") : dt_int.Rows[i]["InfoContentOutUrl"].ToString();
                        sb2.Append("<li>");
                        sb2.AppendFormat("<a href=\"{0}\" target=\"_blank\">", url);
                        sb2.AppendFormat("<img src=\"{0}\"  alt=\"{1}\"/>", string.IsNullOrEmpty(imgurl) ? "/images/cooperation01.jpg" : imgurl, dt_int.Rows[i]["InfoContentTitle"].ToString());
                        sb2.Append("</a>");
                        sb2.Append("</li>");
                    }
                }
                valuesHolder[1] = sb2.ToString();
                toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlFriendsTemplatePath, valuesHolder, "", "Friends", holderNum, "html");

                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion
        #region 生成侧边
        /// <summary>
        /// Writes the "Sidebar" fragment from a 5-slot template, filling only slot 0 (intro
        /// summary) and slot 2 (headed list of column 1132 articles). The other slots stay null.
        /// </summary>
        public bool CreateSidebarHtml()
        { 
            bool result = false;
            try
            {
                int holderNum = 5;
                string[] valuesHolder = new string[holderNum];
                StringBuilder sb2 = new StringBuilder();

                valuesHolder[0] = GetIntroduceVideo();
                DataTable dt2 = BuildData.GetInfoContent(5, 1132, true);
                // The heading links to the list of column 1132. The ul is always written, so an
                // empty column still gives a heading and an empty list.
                sb2.AppendFormat("<h2><a href=\"{0}\">前线报道<i class=\"icon-gfright\">&#xe0c5;</i></a></h2>\r\n", BuildData.GetColumnPageName(1132));
                sb2.Append("<ul>\r\n");
                if (dt2.Rows.Count > 0)
                {
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {
                        string url = string.IsNullOrEmpty(dt2.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? (BuildData.GetColumnPageName(int.Parse(dt2.Rows[i]["InfoContentColumID"].ToString())) + "/" + dt2.Rows[i]["InfoContentPKID"].ToString() + "." + BuildConfig.htmlExName) : dt2.Rows[i]["InfoContentOutUrl"].ToString();
                        // The title is both the tooltip and the link text.
                        sb2.AppendFormat("\t<li><a href=\"{0}\" title=\"{1}\"><i class=\"icon-angle-right\">&#xe0c1;</i>{1}</a></li>\r\n", url, dt2.Rows[i]["InfoContentTitle"].ToString());
                    }
                }
                sb2.Append("</ul>\r\n");
                valuesHolder[2] = sb2.ToString();

                toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlSidebarTemplatePath, valuesHolder, "", "Sidebar", holderNum, "html");
                result = true;
            }
            catch
            {
                result = false;
            }
            return result; 
        }
        #endregion

        #region 生成招生计划

        #region 生成招生计划
        /// <summary>
        /// 生成招生计划
        /// </summary>
        /// <returns></returns>
        public bool CreateRecruitSchoolHtml()
        {
            bool result = false;
            try
            {
                int holderNum = 1;
                string[] valuesHolder = new string[holderNum];
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();
                DataTable dt = BuildData.GetInfoContent(0, "(InfoContentColumID in(SELECT InfoColumnPKID FROM InfoColumnTB WHERE InfoColumnTypeID=1279) OR InfoContentColumID=1279)", "InfoContentOrder");
                if (dt.Rows.Count > 0)
                {
                    sb1.Append("<ul>\r\n");
                    sb2.Append("<section>\r\n");
                    sb2.Append("\t<ol>\r\n");
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Same rule as the home timeline: a release year of 1900 shows placeholder
                        // text in place of the date.
                        sb1.AppendFormat("\t<li date=\"{0}\">\r\n", System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).Year == 1900 ? "敬请期待" : System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).ToString("yyyy-MM-dd"));
                        sb1.Append("\t\t<ins></ins>\r\n");
                        sb1.AppendFormat("\t\t<p>{0}", dt.Rows[i]["InfoContentTitle"].ToString());
                        sb1.AppendFormat("<span>{0}</span></p>\r\n", System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).Year == 1900 ? "敬请期待" : System.Convert.ToDateTime(dt.Rows[i]["InfoContentReliseTime"].ToString()).ToString("MM月dd日"));
                        sb1.AppendFormat("\t\t<p>{0}</p>\r\n", !string.IsNullOrEmpty(dt.Rows[i]["InfoContentOutUrl"].ToString().Trim()) ? "<a href=\"" + dt.Rows[i]["InfoContentOutUrl"].ToString().Trim() + "\" target=\"_blank\">" + dt.Rows[i]["InfoContentSummary"].ToString() + "</a>" : dt.Rows[i]["InfoContentSummary"].ToString());
                        sb1.Append("\t</li>\r\n");

                        // The ol gets one empty li per row, so its count always matches the items
                        // in the ul.
                        sb2.Append("\t\t<li></li>\r\n");
                    }
                    sb1.Append("</ul>\r\n");

                    sb2.Append("\t</ol>\r\n");
                    sb2.Append("</section>\r\n");
                }
                // Both parts go into a single slot, ul first, then the section. With no rows, the
                // slot is an empty string and the fragment is still written.
                valuesHolder[0] = sb1.ToString() + sb2.ToString();
                toolCreatHtml.CreateHtml(BuildConfig.htmlContentPlaceHolder, BuildConfig.htmlRecruitSchoolTemplatePath, valuesHolder, "", "RecruitSchool", holderNum, "html");

                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        #endregion
        #endregion
    }
}
