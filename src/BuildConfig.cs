using System;
using System.Configuration;
using TOOL;

namespace IxteVia
{
    /// <summary>
    /// 静态生成配置类
    /// </summary>
    public class BuildConfig
    {
       
        public BuildConfig()
        {
        }
       /// <summary>
        /// 连接字符串
        /// </summary>
        public static string connString= ConfigurationManager.ConnectionStrings["NameDB"].ConnectionString;//使用内容管理系统
        public static string connStringLms = ConfigurationManager.ConnectionStrings["LmsNameDB"].ConnectionString;
        /// <summary>
        /// 图片路径
        /// </summary>
        public static string fileUrl = "http://manager.files.example/";//生成静态页时用到
        /// <summary>
        /// Must end with "/" because SetContentLms appends "GFImages/" directly after it.
        /// </summary>
        public static string fileUrlLms = "http://manager.lms.example/";//生成静态页时用到
        /// <summary>
        /// 文章页文件名前缀
        /// </summary>
        public static string htmlArticlePath = "/news/";

        /// <summary>
        /// 新闻列表页文件路径
        /// </summary>
        public static String htmlListPath = "/list/";

        /// <summary>
        /// 新闻列表页文件名前缀
        /// </summary>
        public static String htmlListPageName = "List";

        /// <summary>
        /// 静态页后缀
        /// </summary>
        public static String htmlExName = "shtml";
        /// <summary>
        /// 文章页路径
        /// </summary>
        public static string htmlArticleTemplatePath = "/htmlTemplate/page.html";
        /// <summary>
        /// 列表页路径
        /// </summary>
        public static string htmlListTemplatePath = "/htmlTemplate/list.html";
        /// <summary>
        /// 首页路径
        /// </summary>
        public static string htmlIndexTemplatePath = "/htmlTemplate/index.html";
        /// <summary>
        /// 顶部路径
        /// </summary>
        public static string htmlNavbarTemplatePath = "/htmlTemplate/Navbar.html";
        /// <summary>
        /// 左侧路径
        /// </summary>
        public static string htmlSidebarTemplatePath="/htmlTemplate/Sidebar.html";
        /// <summary>
        /// 友情链接路径
        /// </summary>
        public static string htmlFriendsTemplatePath = "/htmlTemplate/Friends.html";
        /// <summary>
        /// 最新点评路径
        /// </summary>
        public static string htmlIndexJudgeTemplatePath = "/htmlTemplate/indexjudge.html";

        public static string htmlRecruitSchoolTemplatePath = "/htmlTemplate/RecruitSchool.html";

        /// <summary>
        /// 模板匹配内容部分特征码
        /// </summary>
        public static string htmlContentPlaceHolder = "Valbedex";

    }
}
