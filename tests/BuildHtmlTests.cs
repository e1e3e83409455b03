using System.IO;
using Xunit;

namespace IxteVia.Tests
{
    [Collection("site")]
    public class BuildHtmlTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so no state carries over between tests
        /// through this field.
        /// </summary>
        private readonly BuildHtml build = new BuildHtml();

        [Fact]
        public void ArticlePage_WritesPageUnderItsColumnAndRebuildsListAndHomePage()
        {
            // List_1132 is a folder and index.shtml is a file. Site.Delete removes either kind, so
            // the later existence checks pass only if this build wrote the files.
            Site.Delete("List_1132", "index.shtml");
            Assert.True(build.CreatePageHtml(101));
            string page = Site.Read("List_1132/101.shtml");
            Assert.Contains("<title>决赛在上海举行-金程杯</title>", page);
            // The breadcrumb is the column link followed by the article title as a span, with ">"
            // written as "&gt;".
            Assert.Contains("&gt;<a href=\"/List_1132\">前线报道</a>&gt;<span>决赛在上海举行</span>", page);
            Assert.Contains("<img src=\"http://manager.files.example/EvdeniaFile/Folder/final.jpg\"><p>It's on.</p>", page);
            // The menu entry to highlight is chosen by its position: index 7 for this news column
            // and 6 for the judge column.
            Assert.Contains("<script>$(\".topttl ul li:eq(7)\").addClass(\"selecded\");</script>", page);
            Assert.Contains("<!--#include virtual=\"/Navbar.html\" -->", page);
            Assert.True(File.Exists(Site.PathOf("List_1132/index.shtml")));
            // 101 is flagged top, so the home page is rebuilt too.
            Assert.True(File.Exists(Site.PathOf("index.shtml")));
        }

        [Fact]
        public void JudgeArticle_UsesJudgeTemplateWithProfileCard()
        {
            Assert.True(build.CreatePageHtml(121));
            string page = Site.Read("List_1281/121.shtml");
            Assert.Contains("<div class=\"p9_judge\"><style>", page);
            // The judge page shows the profile card even when the picture is empty, while the
            // home-page judge fragment falls back to a default picture.
            Assert.Contains("<li><img src=\"\"><div class=\"cont\"><h2>张评委</h2><em>注册金融分析师特许持有人</em><span>资深投资人。</span></div></li></ul><p>张评委简介</p>", page);
            Assert.Contains("li:eq(6)", page);
        }

        [Fact]
        public void ChildColumnArticle_LinksAndRebuildsParentColumn()
        {
            // Both the parent and the child column folders are removed, so the reads below prove
            // that this one build rebuilt both lists.
            Site.Delete("List_1300", "List_1301");
            Assert.True(build.CreatePageHtml(131));
            Assert.Contains("&gt;<a href=\"/List_1300\">赛事介绍</a>&gt;<a href=\"/List_1301\">比赛规则</a>", Site.Read("List_1301/131.shtml"));
            Assert.Contains("&gt;<a href=\"/List_1300\">赛事介绍</a>&gt;<span>比赛规则</span>", Site.Read("List_1301/index.shtml"));
            // the parent's list holds its child column's article
            Assert.Contains("<a href=\"/List_1301/131.shtml\">", Site.Read("List_1300/index.shtml"));
        }

        [Fact]
        public void ColumnList_WritesThreeItemsAPageWithPagerLinks()
        {
            Site.Delete("List_1132");
            // With three items a page, four passed articles give index.shtml and index_2.shtml and
            // no third file. The first page has no number in its name.
            Assert.True(build.CreateListHtml(1132));
            string first = Site.Read("List_1132/index.shtml");
            string second = Site.Read("List_1132/index_2.shtml");
            Assert.False(File.Exists(Site.PathOf("List_1132/index_3.shtml")));
            Assert.Contains("/List_1132/101.shtml", first);
            Assert.Contains("/List_1132/103.shtml", first);
            Assert.DoesNotContain("/List_1132/105.shtml", first + second);   // not passed
            // An article with an outside link points straight at that URL instead of at a
            // generated page.
            Assert.Contains("<a href=\"http://signup.example/\">", second);  // outside link
            // The pager is joined with CRLF and a tab. These are exact matches, so a whitespace
            // change in the templates breaks them.
            Assert.Contains("<span>1/2</span>\r\n\t<a href=\"index_2.shtml\">下一页</a>", first);
            Assert.Contains("<a href=\"index.shtml\">上一页</a>\r\n\t<span>2/2</span>", second);
            Assert.Contains("<a href=\"index_2.shtml\">尾页</a>", first);
            Assert.Contains("onclick=\"GetPage('index',2)\"", second);
            Assert.Contains("<i class=\"icon\">&#xe616;</i>前线报道</h2>\n<div class=\"p6_review\">", first);
        }

        [Fact]
        public void JudgeList_WritesProfileCards()
        {
            Assert.True(build.CreateListHtml(1281));
            string list = Site.Read("List_1281/index.shtml");
            Assert.Contains("<div class=\"p9_judge\"><li><a href=\"/List_1281/121.shtml\"><img src=\"\"><div class=\"cont\"><h2>张评委</h2>", list);
            // In the judge list the style block follows the last card, while on the judge page it
            // opens the block.
            Assert.Contains("</li><style>", list);
        }

        [Fact]
        public void UnknownArticleOrColumn_GivesFalse()
        {
            // A missing article, an article that is not passed and a missing column all give false
            // rather than throwing.
            Assert.False(build.CreatePageHtml(9999));
            Assert.False(build.CreatePageHtml(105));   // not passed
            Assert.False(build.CreateListHtml(9999));
        }

        [Fact]
        public void EmptyColumn_GivesTrueAndWritesNoFile()
        {
            Site.Delete("List_1302");
            // An empty column counts as success yet writes no folder at all.
            Assert.True(build.CreateListHtml(1302));
            Assert.False(Directory.Exists(Site.PathOf("List_1302")));
        }

        [Fact]
        public void HomePage_FillsBlocksAndWritesFragments()
        {
            Site.Delete("index.shtml", "indexjudge.html", "Friends.html", "Sidebar.html", "RecruitSchool.html");
            // Besides the home page, CreateIndexHtml writes four fragments that the page pulls in
            // through server-side include directives.
            Assert.True(build.CreateIndexHtml());
            string index = Site.Read("index.shtml");
            Assert.Contains("<title>如何参加金程杯？-金程杯</title>", index);
            Assert.Contains("<iframe src=\"http://video.example/embed/1\" title=\"It's the cup\"></iframe>", index);
            Assert.Contains("<h2><a href=\"/List_1132\">前线报道</a></h2>", index);
            // On the home page the image URL is lower-cased in full, including the folders taken
            // from the content prefix.
            Assert.Contains("<a href=\"/List_1132/101.shtml\" target=\"_blank\">\r\n\t<img src=\"http://manager.files.example/evdeniafile/folder/final.jpg\"", index);
            Assert.Contains("<a href=\"/review/111.shtml\" target=\"_blank\">", index);
            // schedule: a 1900 date is not set yet
            Assert.Contains("<li date=\"2027-03-01\">", index);
            Assert.Contains("<li date=\"敬请期待\">\r\n\t\t<ins></ins>\r\n\t\t<p>总决赛<br>\r\n\t\t<span>敬请期待</span>", index);
            Assert.Contains("<!--#include virtual=\"/indexjudge.html\" -->", index);
            foreach (string fragment in new[] { "indexjudge.html", "Friends.html", "Sidebar.html", "RecruitSchool.html" })
            {
                Assert.True(File.Exists(Site.PathOf(fragment)), fragment);
            }
        }

        [Fact]
        public void JudgesFragment_BreaksLongKeywordsAndFallsBackToDefaultPicture()
        {
            Assert.True(build.CreateIndexJudgeHtml());
            string judges = Site.Read("indexjudge.html");
            // The keyword is broken with <br/> after nine characters, and a four-character one is
            // left whole. A judge without a picture gets the default image.
            Assert.Contains("<img src=\"/images/tang.jpg\"  alt=\"张评委\"/></a><article><em>张评委</em><span>注册金融分析师特许<br/>持有人</span>", judges);
            Assert.Contains("<img src=\"http://manager.files.example/InfoSys/upload/li.jpg\"  alt=\"李评委\"/></a><article><em>李评委</em><span>基金经理</span>", judges);
        }

        [Fact]
        public void FriendsFragment_FillsBothPartnerBlocks()
        {
            Assert.True(build.CreateFriendsHtml());
            string friends = Site.Read("Friends.html");
            // An empty partner link becomes "javascript:;", and a partner without a logo gets a
            // default image.
            Assert.Contains("<ul><li><a href=\"javascript:;\" target=\"_blank\"><img src=\"/images/cooperation01.jpg\"  alt=\"上海财经学院\"/></a></li></ul>", friends);
            Assert.Contains("<ul><li><a href=\"http://university.example/\" target=\"_blank\"><img src=\"http://manager.files.example/InfoSys/upload/eu.png\"  alt=\"Example University\"/></a></li></ul>", friends);
        }

        [Fact]
        public void SidebarFragment_HoldsVideoAndTopNews()
        {
            Assert.True(build.CreateSidebarHtml());
            string sidebar = Site.Read("Sidebar.html");
            Assert.Contains("<div class=\"video\"><iframe src=\"http://video.example/embed/1\"", sidebar);
            Assert.Contains("<h2><a href=\"/List_1132\">前线报道", sidebar);
            Assert.Contains("<li><a href=\"/List_1132/102.shtml\" title=\"复赛名单公布\">", sidebar);
            // The sidebar lists only top-flagged articles of the news column.
            Assert.DoesNotContain("103.shtml", sidebar);   // not flagged top
        }

        [Fact]
        public void RecruitFragment_ShowsDatesInOrder()
        {
            Assert.True(build.CreateRecruitSchoolHtml());
            string recruit = Site.Read("RecruitSchool.html");
            Assert.Contains("<li date=\"2027-02-15\">\r\n\t\t<ins></ins>\r\n\t\t<p>春季招生<span>02月15日</span></p>", recruit);
            Assert.Contains("<li date=\"敬请期待\">\r\n\t\t<ins></ins>\r\n\t\t<p>秋季招生<span>敬请期待</span></p>", recruit);
            // An unset recruiting date shows 敬请期待 both as the date attribute and as the text, and
            // the items keep their stored order.
            Assert.True(recruit.IndexOf("春季招生") < recruit.IndexOf("秋季招生"));
        }

        [Fact]
        public void Navbar_ListsSite29TopColumnsWithChildren()
        {
            Assert.True(build.CreateNavbarHtml());
            string navbar = Site.Read("Navbar.html");
            // The navbar opens with the home entry Menu_1, then each top column as Menu_<id> with
            // its children. Here the second child links to its own page name, while GetNavString
            // below gives it /List_1302.
            Assert.StartsWith("\t<li class=\"Menu_1\"><a href=\"/\" title=\"首页\">首页</a></li>\r\n\t<li class=\"Menu_1300\">\r\n\t\t<a href=\"/List_1300\">赛事介绍</a>\r\n\t\t<ul>\r\n\t\t\t<li><a href=\"/List_1301\">比赛规则</a></li>\r\n\t\t\t<li><a href=\"/signup.shtml\">报名须知</a></li>", navbar);
            Assert.Contains("<a href=\"/review\">往届回顾</a>", navbar);
            // Only site-29 columns appear, so the site-23 column is absent.
            Assert.DoesNotContain("合作院校", navbar);   // site 23
            Assert.Equal("<a href=\"/List_1300\" title=\"赛事介绍\">赛事介绍</a><ul class=\"navbar2\"><li><a href=\"/List_1301\">比赛规则</a></li><li><a href=\"/List_1302\">报名须知</a></li></ul>", build.GetNavString(1300));
        }
    }
}
