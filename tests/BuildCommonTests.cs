/*
 * Unit tests of BuildCommon's static helpers. Each test checks one helper's output on fixed
 * inputs, with no database or files.
 */
using System;
using System.Data;
using Xunit;

namespace IxteVia.Tests
{
    public class BuildCommonTests
    {
        [Fact]
        public void GetPagedTable_CutsPagesAndZeroMeansAll()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID", typeof(int));
            for (int i = 1; i <= 4; i++) dt.Rows.Add(i);
            // Page 0 returns the same table object rather than a copy. Pages count from 1 with
            // three rows each, so four rows give pages of 3, 1 and 0 rows.
            Assert.Same(dt, BuildCommon.GetPagedTable(dt, 0, 3));
            Assert.Equal(3, BuildCommon.GetPagedTable(dt, 1, 3).Rows.Count);
            DataTable last = BuildCommon.GetPagedTable(dt, 2, 3);
            // Page 2 starting with ID 4 shows that paging keeps the source table's row order.
            Assert.Equal(4, last.Rows[0]["ID"]);
            Assert.Single(last.Rows);
            Assert.Empty(BuildCommon.GetPagedTable(dt, 3, 3).Rows);
        }

        [Fact]
        public void SetContent_PointsFilesAtFileServerAndRestoresQuotes()
        {
            // A root-relative file path gets the file server's host put in front, and "&acute"
            // becomes an apostrophe. SetContentLms does the same for its own image folder and
            // host.
            Assert.Equal("<img src=\"http://manager.files.example/EvdeniaFile/Folder/a.jpg\">It's", BuildCommon.SetContent("<img src=\"/EvdeniaFile/Folder/a.jpg\">It&acutes"));
            Assert.Equal("<img src=\"http://manager.lms.example/GFImages/a.jpg\">It's", BuildCommon.SetContentLms("<img src=\"/GFImages/a.jpg\">It&acutes"));
        }

        [Fact]
        public void CutString_AddsEllipsisOnlyWhenLonger()
        {
            Assert.Equal("金程杯...", BuildCommon.CutString("金程杯比赛", 3));
            Assert.Equal("金程杯", BuildCommon.CutString("金程杯", 3));
        }

        [Fact]
        public void GetImageUrl_FirstImageOrEmpty()
        {
            // The tag is matched case-insensitively, only the first image counts, and the URL
            // comes back lower-cased: "/A/b.jpg" gives "/a/b.jpg".
            Assert.Equal("/a/b.jpg", BuildCommon.getImageUrl("<p>x</p><IMG alt='x' src='/A/b.jpg'><img src=\"/c.jpg\">"));
            Assert.Equal("", BuildCommon.getImageUrl("<p>no picture</p>"));
        }

        [Fact]
        public void GetStarImg_FillsFiveStars()
        {
            string three = BuildCommon.GetStarImg(3);
            Assert.Equal(3, three.Split("icon-star-full").Length - 1);
            Assert.Equal(2, three.Split("icon-star-empty").Length - 1);
            Assert.DoesNotContain("icon-star-empty", BuildCommon.GetStarImg(5));
        }

        [Fact]
        public void DateStringFromNow_Buckets()
        {
            DateTime old = DateTime.Now.AddDays(-90);
            // Ninety days is past the relative buckets, so the short date is given. Counts round
            // down: 3.5 days gives 3天前 and 2.5 hours gives 2小时前. A time in the future still gives
            // 1秒前.
            Assert.Equal(old.ToShortDateString(), BuildCommon.DateStringFromNow(old));
            Assert.Equal("1个月前", BuildCommon.DateStringFromNow(DateTime.Now.AddDays(-40)));
            Assert.Equal("3天前", BuildCommon.DateStringFromNow(DateTime.Now.AddDays(-3.5)));
            Assert.Equal("2小时前", BuildCommon.DateStringFromNow(DateTime.Now.AddHours(-2.5)));
            Assert.Equal("1秒前", BuildCommon.DateStringFromNow(DateTime.Now.AddSeconds(1)));
        }
    }
}
