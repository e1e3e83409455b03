using System;
using System.IO;
using System.Text;

namespace TOOL
{
    /// <summary>
    /// 根据模板生成静态页
    /// </summary>
    public class CreatHtml
    {
        public CreatHtml()
        {
        }
        /// <summary>
        /// 生成静态页：模板中的 {特征码i} 替换为 values[i]，i 从 0 到 holderNum-1
        /// </summary>
        /// <param name="placeHolder">模板匹配内容部分特征码</param>
        /// <param name="templatePath">模板路径（网站根目录下）</param>
        /// <param name="values">替换内容，null 为空</param>
        /// <param name="dirPath">生成目录（网站根目录下），"" 为根目录</param>
        /// <param name="fileName">文件名</param>
        /// <param name="holderNum">特征码个数</param>
        /// <param name="extName">后缀</param>
        public void CreateHtml(string placeHolder, string templatePath, string[] values, string dirPath, string fileName, int holderNum, string extName)
        {
            // 网站根目录：承载本类库的程序所在目录
            string root = AppDomain.CurrentDomain.BaseDirectory;
            string html = File.ReadAllText(Path.Combine(root, templatePath.TrimStart('/')), Encoding.UTF8);
            for (int i = 0; i < holderNum; i++)
            {
                html = html.Replace("{" + placeHolder + i + "}", values[i] ?? "");
            }
            string dir = Path.Combine(root, dirPath.TrimStart('/'));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, fileName + "." + extName), html, new UTF8Encoding(false));
        }
    }
}
