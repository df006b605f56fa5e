/*
 * Downloads a web page as text, strips its HTML markup, and returns the first non-blank line that
 * contains a key, or null. get_newest_version runs GetHtmlCode on a background task, waits for it,
 * passes the text through StripHT, then splits and filters the lines.
 */
using System;
using System.Linq;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace WindowsFormsApp4
{
    public class Version_update_check
    {
        static private string GetHtmlCode(string url)
        {
            string htmlCode = "";
            // Any exception, such as a network error or a bad URL, is swallowed, so the caller
            // gets an empty string and must treat it as failure.
            try { 

            //实例化WebClient类对象  
            WebClient webClient = new WebClient();
            //使用OpenRead方法读取字节流  
            Stream objStream = webClient.OpenRead(url);
            //通过StreamReader类读取字节流  
            StreamReader streamReader = new StreamReader(objStream, Encoding.GetEncoding("utf-8"));
            //通过ReadToEnd()方法将字节流转化为string  
            htmlCode = streamReader.ReadToEnd();
            objStream.Close();
            }
            catch (Exception)
            {
            }
            return htmlCode;
        }

        private static string StripHT(string strHtml)
        {
            //从HTML代码中去掉所有的HTML标记符，实现了将含有HTML格式的文本转化成纯文本格式的方法。
            Regex regex = new Regex("<.+?>", RegexOptions.IgnoreCase);//定义正则表达式用来匹配标签
            // The lazy pattern removes each tag separately, and because '.' does not match a
            // newline, a tag split across lines is left behind. For example,
            // "<b>copy_bin_v1.2</b>" becomes "copy_bin_v1.2".
            string strOutput = regex.Replace(strHtml, "");//将正则条件替换为空
            // Removes any stray angle brackets that the pattern left.
            strOutput = strOutput.Replace("<", "");
            strOutput = strOutput.Replace(">", "");
            strOutput = strOutput.Replace("&nbsp;", "");
            return strOutput;
        }


        public static string get_newest_version(string key = "copy_bin_v", string url = "https://releases.example/NDT_TOOLS")
        {
            //获取html的字符串
            string htmlCode = null;
            
            Task.Factory.StartNew(() =>
            {
                htmlCode = GetHtmlCode(url);
            }).Wait(30000);

            // Both a failed download and an unfinished one reach this check and give null.
            if (string.IsNullOrEmpty(htmlCode))
            {
                return null;
            }
            else
            {

                //去html标签
                string text = StripHT(htmlCode);
                //保留版本号

                string[] lines = text.Split('\n');

                string[] nonEmptyLines = lines.Where(s => !string.IsNullOrEmpty(s) && !string.IsNullOrWhiteSpace(s)).ToArray();

                // The match is case-sensitive, and the whole line is kept. That line can include
                // surrounding text, spaces, or a trailing '\r'.
                string[] outvers = nonEmptyLines.Where(s => s.Contains(key)).ToArray();

                if (outvers.Length==0)
                {
                    return null;

                }
                else
                    return outvers[0];



            }

        }


    }




}
