using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// All_data keeps its settings in static members and in one ini file: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApp4.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void ConvertWritesTheNfwUpdatesTheBatAndSavesTheIni()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string bin = Path.Combine(dir, "fw_V1.2.3.4.bin");
            // 130 bytes, so the data part ends partway through its 256-byte block and the rest
            // must be fill.
            File.WriteAllBytes(bin, Enumerable.Range(0, 130).Select(i => (byte)(i * 7)).ToArray());
            string bat = Path.Combine(dir, "download.bat");
            File.WriteAllLines(bat, new[] { "@echo off", "flash.exe -f old.nfw -p COM3" });

            using (Form1 form = new Form1())
            {
                // Show raises Load, which fills the controls from All_data before the path check
                // below.
                form.Show();
                TextBox path = (TextBox)form.Controls.Find("textBoxBinPath", true)[0];
                Assert.Equal(All_data.dics["Bin File Path"], path.Text);
                path.Text = bin;
                ((CheckBox)form.Controls.Find("checkBoxAutoUpdateBat", true)[0]).Checked = true;
                ((CheckBox)form.Controls.Find("checkBoxAutoUpdateVersion", true)[0]).Checked = true;
                ((Button)form.Controls.Find("buttonConvert", true)[0]).PerformClick();
            }

            byte[] nfw = File.ReadAllBytes(Path.Combine(dir, "fw_V1.2.3.4.nfw"));
            // Expected layout: a 256-byte header, then the 130 data bytes padded to 256.
            Assert.Equal(512, nfw.Length);
            Assert.Equal(new byte[] { 0xA5, 0x5A, 0x00, 0x01, 0x00, 0x00, 0x00, 0x6D, 1, 2, 3, 4, 0, 0, 1, 0 }, nfw.Take(16));
            // Bytes 16 and 17 are a big-endian word that, added to every data word, makes the
            // total 0 modulo 65536.
            int sum = nfw[16] * 256 + nfw[17];
            for (int i = 256; i < 512; i += 2)
            {
                sum += nfw[i] * 256 + nfw[i + 1];
            }
            Assert.Equal(0, sum % 65536);
            // Unused header bytes 18..255 and the padding after the data must all be 0xFF.
            Assert.All(nfw.Skip(18).Take(238).Concat(nfw.Skip(256 + 130)), b => Assert.Equal(0xFF, b));
            Assert.Equal(new[] { "@echo off", "flash.exe -f fw_V1.2.3.4.nfw -p COM3" }, File.ReadAllLines(bat));
            // The ini file is read from the working directory.
            Assert.Contains("Bin File Path=" + bin, File.ReadAllLines("NDTFWConvert_v3.ini"));
        }
    }
}
