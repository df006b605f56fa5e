using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace WindowsFormsApp4.Tests
{
    public class Version_update_checkTests
    {
        [Fact]
        public void GetNewestVersionFindsTheFirstLineWithTheKeyOrNull()
        {
            // Port 0 makes the OS choose a free port; the probe is stopped so HttpListener can
            // bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            string[] pages =
            {
                "<html><body><ul>\n<li><a href=\"a\">readme.txt</a></li>\n<li><a href=\"b\">copy_bin_v3.2.zip</a></li>\n<li><a href=\"c\">copy_bin_v3.1.zip</a></li>\n</ul></body></html>",
                "<html><body><ul>\n<li><a href=\"a\">readme.txt</a></li>\n</ul></body></html>",
            };
            // The server answers exactly two requests, in order, whatever path is asked for.
            Task.Run(() =>
            {
                foreach (string page in pages)
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(page);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            // Two entries match, and the earlier one wins, so lines are not compared by version.
            Assert.Equal("copy_bin_v3.2.zip", Version_update_check.get_newest_version(url: prefix + "NDT_TOOLS"));
            // A page with no matching line gives null.
            Assert.Null(Version_update_check.get_newest_version(url: prefix + "NDT_TOOLS"));
            listener.Stop();
        }
    }
}
