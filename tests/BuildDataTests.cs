using System;
using System.Data;
using IxteVia.Model;
using Xunit;

namespace IxteVia.Tests
{
    [Collection("site")]
    public class BuildDataTests
    {
        [Fact]
        public void Student_FoundByCondition()
        {
            // GetStuentModel takes a SQL condition as text, so string values need SQL quotes, as
            // here.
            LmsStudentModel student = BuildData.GetStuentModel("S_Name='zhangsan'");
            Assert.Equal(1, student.S_ID);
            Assert.Equal("张三", student.S_RealName);
            Assert.Equal(200120, student.S_MailCode);
            Assert.Equal(new DateTime(2025, 9, 1, 8, 30, 0), student.S_RegDate);
            Assert.Equal(120, student.S_Money);
            // empty text keeps the field's default; a NULL number too
            Assert.Null(BuildData.GetStuentModel("S_ID=2").S_NickName);
            // S_MailCode is checked with Assert.Null, so it is a nullable number that stays null
            // when the column is NULL.
            Assert.Null(BuildData.GetStuentModel("S_ID=2").S_MailCode);
        }

        [Fact]
        public void Student_NoneMatched_GivesNull()
        {
            Assert.Null(BuildData.GetStuentModel("S_ID=9"));
        }

        [Fact]
        public void InfoContent_ByColumn_TopFlagAndLimit()
        {
            // The call asks for two top-flagged articles of column 1132 and gets 101, then 102.
            // The bit column comes back as a boolean that prints as True, and the date column
            // comes back as a DateTime.
            DataTable top = BuildData.GetInfoContent(2, 1132, true);
            Assert.Equal(new object[] { 101, 102 }, new[] { top.Rows[0]["InfoContentPKID"], top.Rows[1]["InfoContentPKID"] });
            Assert.Equal("True", top.Rows[0]["InfoContentIsTop"].ToString());
            Assert.Equal(new DateTime(2026, 11, 20, 10, 0, 0), top.Rows[0]["InfoContentReliseTime"]);
            // A count of 0 means no limit, so column 1132 gives all four of its passed articles.
            Assert.Equal(4, BuildData.GetInfoContent(0, 1132, false).Rows.Count);   // 105 is not passed
            // a column takes in its child columns' articles
            Assert.Equal(131, BuildData.GetInfoContent(0, 1300, false).Rows[0]["InfoContentPKID"]);
        }

        [Fact]
        public void InfoContent_ByCondition_Site23InOrder()
        {
            // This overload takes a raw condition and a sort column. Only the two site-23 articles
            // match, and they come back in InfoContentOrder. A count of 1 with an empty condition
            // and sort still returns one row.
            DataTable dt = BuildData.GetInfoContent(0, "InfoContentColumID in (1278, 1132)", "InfoContentOrder");
            Assert.Equal(new object[] { 161, 162 }, new[] { dt.Rows[0]["InfoContentPKID"], dt.Rows[1]["InfoContentPKID"] });
            Assert.Equal(2, dt.Rows.Count);
            Assert.Single(BuildData.GetInfoContent(1, "", "").Rows);
        }

        [Fact]
        public void InfoContentInfo_OnlyPassedArticle()
        {
            // The article row carries its column's name, that column's type id and the name of the
            // parent column. An article that is not passed gives an empty table rather than null.
            DataTable dt = BuildData.GetInfoContentInfo(131);
            Assert.Equal("比赛规则", dt.Rows[0]["InfoColumnName"]);
            Assert.Equal(1300, dt.Rows[0]["InfoColumnTypeID"]);
            Assert.Equal("赛事介绍", dt.Rows[0]["InfoColumnFartherName"]);
            Assert.Equal(0, BuildData.GetInfoContentInfo(105).Rows.Count);
        }

        [Fact]
        public void ColumnPageNameAndName()
        {
            // A column maps to "/List_<id>" unless it has its own page name, such as "/review". An
            // unknown id gives "" for both the page name and the column name.
            Assert.Equal("/List_1132", BuildData.GetColumnPageName(1132));
            Assert.Equal("/review", BuildData.GetColumnPageName(1275));
            Assert.Equal("", BuildData.GetColumnPageName(9999));
            Assert.Equal("评委风采", BuildData.GetColumnName(1281));
            Assert.Equal("", BuildData.GetColumnName(9999));
        }
    }
}
