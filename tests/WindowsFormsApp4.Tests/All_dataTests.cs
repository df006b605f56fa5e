using System.IO;
using System.Linq;
using Xunit;

namespace WindowsFormsApp4.Tests
{
    public class All_dataTests
    {
        /// <summary>
        /// Relies on static state: dic keeps the values set by earlier calls and tests.
        /// </summary>
        [Fact]
        public void UpdateFwVersionWithTwoPartsSetsOnlyTheCustomerVersion()
        {
            int high = All_data.dic["FW_main_version_high"], low = All_data.dic["FW_main_version_low"];
            All_data.dics["Bin File Path"] = Path.Combine(Path.GetTempPath(), "fw_V7.12.bin");

            All_data.UpdateFwVersion();

            Assert.Equal(7, All_data.dic["FW_customer_version_high"]);
            Assert.Equal(12, All_data.dic["FW_customer_version_low"]);
            Assert.Equal(high, All_data.dic["FW_main_version_high"]);
            Assert.Equal(low, All_data.dic["FW_main_version_low"]);

            // "firmware" has no digits, so this call changes nothing and the low part stays 12.
            All_data.dics["Bin File Path"] = Path.Combine(Path.GetTempPath(), "my.firmware.bin");
            All_data.UpdateFwVersion();
            Assert.Equal(12, All_data.dic["FW_customer_version_low"]);
        }

        [Fact]
        public void AnUpperCaseBinIsKeptAndItsNfwIsNamedEverywhere()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // The upper-case extension checks that ChangeExtension still yields .nfw and that the
            // bin is left as written.
            string bin = Path.Combine(dir, "FW_V1.2.3.4.BIN");
            byte[] image = Enumerable.Range(0, 130).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(bin, image);
            File.WriteAllLines(Path.Combine(dir, "download.bat"), new[] { "flash.exe -f old.nfw" });
            All_data.dics["Bin File Path"] = bin;

            All_data.UpdateFwVersion();
            All_data.GenerateNfwFile();
            All_data.UpdateBatFile();

            Assert.Equal(image, File.ReadAllBytes(bin));
            // Header bytes 8 to 11 hold main high, main low, customer high and customer low.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(Path.Combine(dir, "FW_V1.2.3.4.nfw")).Skip(8).Take(4));
            Assert.Equal(new[] { "flash.exe -f FW_V1.2.3.4.nfw" }, File.ReadAllLines(Path.Combine(dir, "download.bat")));
        }

        [Fact]
        public void UpdateBatFileRewritesABatOfMoreThanFiftyLines()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string bat = Path.Combine(dir, "download.bat");
            // Sixty lines exceed the initial 50-entry buffer, forcing a resize.
            string[] lines = Enumerable.Range(0, 60).Select(i => "echo " + i).ToArray();
            lines[55] = "flash.exe -f old.nfw";
            File.WriteAllLines(bat, lines);
            // The bin need not exist; UpdateBatFile uses only its folder and name.
            All_data.dics["Bin File Path"] = Path.Combine(dir, "new_firmware.bin");

            All_data.UpdateBatFile();

            lines[55] = "flash.exe -f new_firmware.nfw";
            Assert.Equal(lines, File.ReadAllLines(bat));
            Assert.Equal(bat, All_data.bat_file_name);
        }

        [Fact]
        public void InitDataFromFileWritesAMissingIniAndReadsEditedValuesPassingOverNonNumbers()
        {
            // The ini lives in the working directory; deleting it makes InitDataFromFile write the
            // defaults, with 0x6d saved as 109.
            File.Delete("NDTFWConvert_v3.ini");
            All_data.InitDataFromFile();
            Assert.Contains("Project_ID_low=109", File.ReadAllLines("NDTFWConvert_v3.ini"));

            int customerLow = All_data.dic["FW_customer_version_low"];
            // No section headers are needed, since only lines with "=" are read. "abc" keeps the
            // old value, and the path keeps its inner space because it is only trimmed.
            File.WriteAllLines("NDTFWConvert_v3.ini", new[] { "FW_main_version_high = 7", "FW_customer_version_low = abc", "Bin File Path = /tmp/my fw/a.bin" });

            All_data.InitDataFromFile();

            Assert.Equal(7, All_data.dic["FW_main_version_high"]);
            Assert.Equal(customerLow, All_data.dic["FW_customer_version_low"]);
            Assert.Equal("/tmp/my fw/a.bin", All_data.dics["Bin File Path"]);
        }
    }
}
