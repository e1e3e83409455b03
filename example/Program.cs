/*
 * A command-line driver that chooses one static-page build by its first argument and, for page,
 * list and nav, parses the second argument as an integer id. Build commands call a method of one
 * BuildHtml instance, then print the command, its true/false result and the application base
 * directory, which is where the pages are written. They exit with 0 on true and 1 on false. "nav"
 * prints a navigation string, "student" lists the properties of the student a condition matches,
 * and anything else prints usage and exits with 2.
 */
using System;
using IxteVia;
using IxteVia.Model;

namespace IxteVia.Example
{
    /// <summary>
    /// 示例：替后台发布时调用静态生成，用法 Example 命令 [参数]
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            BuildHtml build = new BuildHtml();
            // A missing second argument becomes "", so page, list or nav without an id throws a
            // FormatException from int.Parse rather than printing the usage text.
            string arg = args.Length > 1 ? args[1] : "";
            bool result;
            switch (args.Length > 0 ? args[0] : "")
            {
                case "index": result = build.CreateIndexHtml(); break;
                case "page": result = build.CreatePageHtml(int.Parse(arg)); break;
                case "list": result = build.CreateListHtml(int.Parse(arg)); break;
                case "navbar": result = build.CreateNavbarHtml(); break;
                case "judges": result = build.CreateIndexJudgeHtml(); break;
                case "friends": result = build.CreateFriendsHtml(); break;
                case "sidebar": result = build.CreateSidebarHtml(); break;
                case "recruit": result = build.CreateRecruitSchoolHtml(); break;
                case "nav":
                    Console.WriteLine(build.GetNavString(int.Parse(arg)));
                    return 0;
                case "student":
                    // The argument is a SQL condition such as S_Name='zhangsan'. A null model
                    // means no row matched, and that gives exit code 1.
                    LmsStudentModel student = BuildData.GetStuentModel(arg);
                    if (student == null)
                    {
                        Console.WriteLine("no student matched: " + arg);
                        return 1;
                    }
                    // Reflection prints every public property as "Name: value", and a null value
                    // prints nothing after the colon.
                    foreach (var property in typeof(LmsStudentModel).GetProperties())
                    {
                        Console.WriteLine(property.Name + ": " + property.GetValue(student));
                    }
                    return 0;
                default:
                    Console.WriteLine("usage: Example index | page N | list N | navbar | nav N | judges | friends | sidebar | recruit | student \"<where>\"");
                    return 2;
            }
            // Only the build cases reach this line, because nav, student and default return
            // earlier, so result is always assigned here.
            Console.WriteLine(args[0] + ": " + result + ", site root " + AppDomain.CurrentDomain.BaseDirectory);
            return result ? 0 : 1;
        }
    }
}
