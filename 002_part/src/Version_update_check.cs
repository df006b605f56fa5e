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


        private static string GetWebClient(string url)
        {
            string htmlCode = "";
            try
            {
                WebClient client = new WebClient();
                Stream str = client.OpenRead(url);
                htmlCode = new StreamReader(str, Encoding.GetEncoding("utf-8")).ReadToEnd();
                str.Close();
            }
            catch (Exception)
            {
            }
            return htmlCode;
        }

        private static string StripHT(string strHtml)
        {
            Regex regex = new Regex("<.+?>", RegexOptions.IgnoreCase);
            string strOutput = regex.Replace(strHtml, "");
            strOutput = strOutput.Replace("<", "").Replace(">", "").Replace("&nbsp;", "");
            return strOutput;
        }

        public static string get_newest_version(string key= "copy_bin_v",string url ="https://updates.example/NDT_TOOLS")
        {
            string tst1 = null;
            Task.Factory.StartNew(() =>
            {
                tst1 = GetWebClient(url);
            }).Wait(30000);
            if (string.IsNullOrEmpty(tst1))
            {
                return null;
            }
            var tst2 = StripHT(tst1);
            var HTTtext = tst2.Split('\n').Where(s => !string.IsNullOrEmpty(s) && !string.IsNullOrWhiteSpace(s)).ToArray().Where(s=>s.Contains(key)).ToArray();
            if (HTTtext.Length == 0)
            {
                return null;
            }
            return HTTtext[0];
        }




    }
}
