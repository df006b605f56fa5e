/*
 * Keeps the firmware format parameters in two static dictionaries. The static constructor fills
 * them with defaults and then overwrites them from an ini file, which is written out with the
 * defaults if it is missing. GenerateNfwFile pads the bin file at the stored path to a multiple of
 * 128 bytes, checksums it, and writes a 256-byte header followed by the data to a .nfw file beside
 * it. UpdateFwVersion copies version numbers from the bin file name into dic, and UpdateBatFile
 * rewrites the .nfw name in a batch file in the same folder. The header reads dic at generation
 * time, so a version update must run before GenerateNfwFile to be included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;



namespace WindowsFormsApp4
{
    public class All_data
    {
        /// <summary>
        /// GenerateNfwFile casts each value to a byte, so only its low 8 bits reach the header
        /// unless the field is split across several bytes.
        /// </summary>
        public static Dictionary<string, int> dic;    // parameters for firmware format
        public static Dictionary<string, string> dics;    // parameters for firmware format, for string type
        /// <summary>
        /// This is a relative path, so the ini file is read and written in the process's current
        /// working directory.
        /// </summary>
        private const string Ini_dir = "NDTFWConvert_v3.ini";    // storing the format parameters of firmware format
        /// <summary>
        /// The defaults are added before InitDataFromFile runs, because that method only overwrites
        /// keys that already exist in dic.
        /// </summary>
        static All_data()
        {
             dic = new Dictionary<string, int>();    // parameters for firmware format
             dics = new Dictionary<string, string>();    // parameters for firmware format, for string type
            dic.Add("File_Header_1", 0xa5);
            dic.Add("File_Header_2", 0x5a);
            dic.Add("File_Version_high", 0x00);
            dic.Add("File_Version_low", 0x01);
            dic.Add("TBD", 0x0000);
            dic.Add("Project_ID_high", 0x00);
            dic.Add("Project_ID_low", 0x6d);     //109
            dic.Add("FW_main_version_high", 0x00);
            dic.Add("FW_main_version_low", 0x01);
            dic.Add("FW_customer_version_high", 0x00);
            dic.Add("FW_customer_version_low", 0x01);
            dic.Add("FW_data_length", 0x00);
            dic.Add("FW_checksum", 0x00);
            dic.Add("AutoUpdateBat", 1);
            dic.Add("AutoUpdateVersion", 0);

            dics.Add("Bin File Path", "D:\\");

            InitDataFromFile();
        }
        public static void InitDataFromFile()
        {
            try
            {
                StreamReader sr = new StreamReader(Ini_dir);
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();

                    // The path is trimmed but keeps its inner spaces, so folders with spaces
                    // survive. The same line also passes the next check, where its key BinFilePath
                    // is not in dic and is ignored.
                    if(line.Contains("Bin File Path"))
                    {
                        string dictValue = line.Substring(line.IndexOf("=") + 1);
                        dictValue = dictValue.Trim();     // remove leading and trailing space characters
                        dics["Bin File Path"] = dictValue;
                    }

                    // Section headers such as [Settings] have no '=' and are skipped. For example,
                    // 'FW_main_version_low = 3' gives the key FW_main_version_low and the value 3.
                    if (line.Contains("="))
                    {
                        string dictKey = line.Substring(0, line.IndexOf("="));
                        string key = dictKey.Replace(" ", "");     // remove space character

                        string dictValue = line.Substring(line.IndexOf("=") + 1);
                        dictValue = dictValue.Replace(" ", "");     // remove space character

                        if (dic.ContainsKey(key))                    // if the parameter exists, convert its value to an int
                        {
                            try
                            {
                                // Values are read as decimal, which matches how SaveDataToIni
                                // writes them.
                                int value = Convert.ToInt32(dictValue, 10);
                                dic[key] = value;                        // and rewrite each parameters from .ini file
                            }
                            catch (Exception) { }                          // a value that is no number is passed over
                        }
                    }

                }

                sr.Close();
            }
            catch (FileNotFoundException)                             // if file doesn't exist save configurations to Ini file
            {
                // The new ini file then holds the defaults set in the static constructor.
                SaveDataToIni();
            }

        }
        public static void SaveDataToIni()              // update configurations to Ini file
        {

            StreamWriter sw = new StreamWriter(Ini_dir);
            sw.WriteLine("[VALDATEC Force Touch Firmware File Format]");

            // save all parameters
            foreach (string key in dic.Keys)
            {
                // Numbers are written in decimal, so 0xa5 appears as 165.
                sw.WriteLine(key + "=" + dic[key]);
            }

            sw.WriteLine("[Settings]");
            // save all parameters, for string type
            foreach (string key in dics.Keys)
            {
                sw.WriteLine(key + "=" + dics[key]);
            }
            sw.Close();
        }
        public static void GenerateNfwFile()
        {
            try
            {
                FileStream bin = new FileStream(dics["Bin File Path"], FileMode.Open, FileAccess.Read);
                // The length is rounded up to the next multiple of 128, and at least one byte is
                // always added. A 300-byte bin gives 300 + 128 - 44 = 384, and a 256-byte bin also
                // gives 384.
                byte[] buffer = new byte[(bin.Length + 128 - bin.Length % 128)];
                for (int i = (int)bin.Length; i < buffer.Length; i++)    // fill the empty with 0xff => buffer[i] = 0xff
                {
                    buffer[i] = 0xff;
                }

                bin.Read(buffer, 0, (int)bin.Length);

                Int16 checksum = 0;

                // The data is summed as big-endian 16-bit words, and the buffer length is even, so
                // no byte is left over. The Int16 cast wraps the running sum to 16 bits.
                for (int i = 0; i < (buffer.Length / 2); i++)
                {
                    int temp = buffer[i * 2] * 256 + buffer[i * 2 + 1];
                    checksum = (Int16)(checksum + temp);
                }

                // The negated sum makes the words plus the checksum total zero mod 65536. For
                // example, words 0x0102 and 0x0304 sum to 0x0406, and the stored low 16 bits are
                // 0xFBFA.
                dic["FW_checksum"] = 0 - checksum;
                // The recorded length is the padded size, not the original bin size.
                dic["FW_data_length"] = buffer.Length;
                bin.Close();

                // format header
                byte[] header = new byte[256];
                // Bytes 18 to 255 are not set below and stay 0xff.
                for (int i = 0; i < header.Length; i++)
                {
                    header[i] = 0xff;
                }

                header[0] = (byte)dic["File_Header_1"];
                header[1] = (byte)dic["File_Header_2"];

                header[2] = (byte)dic["File_Version_high"];
                header[3] = (byte)dic["File_Version_low"];

                // TBD is written as a big-endian 16-bit value taken from its low two bytes.
                header[4] = (byte)(dic["TBD"] >> 8);
                header[5] = (byte)(dic["TBD"]);
                header[6] = (byte)dic["Project_ID_high"];
                header[7] = (byte)dic["Project_ID_low"];
                header[8] = (byte)dic["FW_main_version_high"];
                header[9] = (byte)dic["FW_main_version_low"];
                header[10] = (byte)dic["FW_customer_version_high"];
                header[11] = (byte)dic["FW_customer_version_low"];

                // The data length is written big-endian over four bytes, so 384 gives 00 00 01 80.
                header[12] = (byte)((dic["FW_data_length"] & 0xff000000) >> 24);
                header[13] = (byte)((dic["FW_data_length"] & 0x00ff0000) >> 16);
                header[14] = (byte)((dic["FW_data_length"] & 0x0000ff00) >> 8);
                header[15] = (byte)((dic["FW_data_length"] & 0x000000ff));

                header[16] = (byte)((dic["FW_checksum"] & 0xff00) >> 8);
                header[17] = (byte)((dic["FW_checksum"] & 0x00ff));



                // The output uses the bin file's folder and name with the extension replaced, and
                // FileMode.Create overwrites an existing .nfw.
                FileStream nfw = new FileStream(Path.ChangeExtension(dics["Bin File Path"], ".nfw"), FileMode.Create, FileAccess.Write);

                nfw.Write(header, 0, header.Length);
                nfw.Write(buffer, 0, buffer.Length);

                nfw.Close();

            }
            catch
            {
                // Any exception in this method ends here with this message, not only a bad path.
                MessageBox.Show("invalid bin file path");
            }
        }
        public static void UpdateBatFile()
        {
            // Only .bat files directly in the bin file's folder are searched.
            string[] bat_dirs = Directory.GetFiles(Path.GetDirectoryName(dics["Bin File Path"]), "*.bat", SearchOption.TopDirectoryOnly);

            string[] filelines = new string[50];
            bool isLinesRevised = false;    // find that line
            foreach (string batfile in bat_dirs)
            {
                StreamReader sr = new StreamReader(batfile);              

                int i = 0;

                while (!sr.EndOfStream)
                {
                    // The array doubles when full, so files longer than 50 lines are read whole.
                    if (i == filelines.Length) Array.Resize(ref filelines, filelines.Length * 2);
                    filelines[i] = sr.ReadLine();

                    if (filelines[i].Contains(".nfw"))
                    {
                        isLinesRevised = true;
                        // The name to replace starts after the last space before the first .nfw in
                        // the line. With no space, last_space is -1 and all text before .nfw is
                        // replaced. For example, 'tool old.nfw' with bin path D:\fw\1.2.3.4.bin
                        // becomes 'tool 1.2.3.4.nfw'.
                        int last_space = filelines[i].Substring(0, filelines[i].IndexOf(".nfw")).LastIndexOf(" ");
                        string new_bin_name = Path.GetFileNameWithoutExtension(dics["Bin File Path"]);
                        filelines[i] = filelines[i].Substring(0, last_space+1) + new_bin_name + filelines[i].Substring(filelines[i].IndexOf(".nfw"));
                    }

                    i++;
                }

                sr.Close();



                // A file is rewritten only when one of its lines contained .nfw, and the loop
                // stops after the first such file, so later batch files stay unchanged.
                if (isLinesRevised)
                {
                    StreamWriter sw = new StreamWriter(batfile);
                    for (int j = 0; j < i; j++)
                    {
                        sw.WriteLine(filelines[j]);
                    }
                    sw.Close();
                    break;
                }
            }
        }
        public static void UpdateFwVersion()
        {
            string[] versionStr ;

            // For example, FW_V1.2.3.4.bin gives the parts FW_V1, 2, 3 and 4, which become 1, 2, 3
            // and 4 once only digits are kept.
            string fwVersion_FromFileName = Path.GetFileNameWithoutExtension(dics["Bin File Path"]);
            versionStr = fwVersion_FromFileName.Split('.');

            
            for (int i = 0; i < versionStr.Length; i++)
            {
                versionStr[i] = Regex.Replace(versionStr[i], "[^0-9]+", "");
            }
            if (versionStr.Contains("")) return;    // a part without digits holds no version
            // Four parts set both the main and customer versions, and two parts set only the
            // customer version. Any other count leaves dic unchanged.
            if (4 == versionStr.Length)
            {
                dic["FW_main_version_high"] = Convert.ToInt32(versionStr[0]);
                dic["FW_main_version_low"] = Convert.ToInt32(versionStr[1]);
                dic["FW_customer_version_high"] = Convert.ToInt32(versionStr[2]);
                dic["FW_customer_version_low"] = Convert.ToInt32(versionStr[3]);
            }else if (2 == versionStr.Length)
            {
                dic["FW_customer_version_high"] = Convert.ToInt32(versionStr[0]);
                dic["FW_customer_version_low"] = Convert.ToInt32(versionStr[1]);
            }
        }
    }
}
