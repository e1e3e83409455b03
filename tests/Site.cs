using System;
using System.IO;
using SqlServerStandIn;
using Xunit;

namespace IxteVia.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in once, on the schema and the sample data, at the port that
    /// testhost.dll.config names; the tests of the "site" collection run one after another.
    /// </summary>
    public class StandInFixture
    {
        public StandInFixture()
        {
            StandIn.Start(14331, Path.Combine(AppContext.BaseDirectory, "schema.sql"), Path.Combine(AppContext.BaseDirectory, "sample.sql"));
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<StandInFixture>
    {
    }

    /// <summary>The site root: the folder of the program that hosts the library.</summary>
    public static class Site
    {
        public static string PathOf(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
        }

        public static string Read(string file)
        {
            return File.ReadAllText(PathOf(file));
        }

        /// <summary>Removes files left by an earlier test, so that each test sees what it wrote.</summary>
        public static void Delete(params string[] files)
        {
            foreach (string file in files)
            {
                if (Directory.Exists(PathOf(file))) Directory.Delete(PathOf(file), true);
                else File.Delete(PathOf(file));
            }
        }
    }
}
