/*
 * Downloads a web page, strips its HTML tags and returns the first non-blank text line containing
 * a key, or null. get_newest_version runs GetHtmlCode on a background task, then passes the page
 * through StripHT and filters its lines.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;


namespace WindowsFormsApp4
{
    public class Version_update_check
    {


        private static string GetHtmlCode(string url)
        {
            string htmlCode = "";
            try
            {
                WebClient client = new WebClient();
                Stream objStream = client.OpenRead(url);
                htmlCode = new StreamReader(objStream, Encoding.GetEncoding("utf-8")).ReadToEnd();
                objStream.Close();
            }
            catch (Exception)
            {
            }
            return htmlCode;
        }

        private static string StripHT(string strHtml)
        {
            // The lazy match removes each tag separately, so "<b>v1</b>" becomes "v1".
            Regex regex = new Regex("<.+?>", RegexOptions.IgnoreCase);
            string strOutput = regex.Replace(strHtml, "");
            strOutput = strOutput.Replace("<", "").Replace(">", "").Replace("&nbsp;", "");
            return strOutput;
        }

        public static string get_newest_version(string key= "copy_bin_v",string url ="https://updates.example/NDT_TOOLS")
        {
            string htmlCode = null;
            Task.Factory.StartNew(() =>
            {
                htmlCode = GetHtmlCode(url);
            }).Wait(30000);
            if (string.IsNullOrEmpty(htmlCode))
            {
                return null;
            }
            var text = StripHT(htmlCode);
            // Splitting only on '\n' leaves any trailing '\r' on the returned line.
            var outvers = text.Split('\n').Where(s => !string.IsNullOrEmpty(s) && !string.IsNullOrWhiteSpace(s)).Where(s=>s.Contains(key)).ToArray();
            if (outvers.Length == 0)
            {
                return null;
            }
            return outvers[0];
        }




    }
}
