/*
 * Holds the firmware header fields and settings as shared static dictionaries, loads them from an
 * ini file when the class is first used, and writes them back on request. GenerateNfwFile reads
 * the bin named by "Bin File Path", pads it, fills the length and checksum fields of dic, and
 * writes a 256-byte header plus the data to a .nfw file beside it. UpdateFwVersion sets the
 * version fields from the bin's file name, and UpdateBatFile points a .bat script in the same
 * folder at the new name. All methods share this static state, so results depend on which ran
 * before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

namespace WindowsFormsApp4
{
    public class All_data
    {
        /// <summary>
        /// Integer header fields and flags, keyed by the names used in the ini; values are saved as
        /// decimal and cut to bytes in the header.
        /// </summary>
        public static Dictionary<string, int> dic = new Dictionary<string, int>();
        /// <summary>
        /// String settings; only "Bin File Path" is used here.
        /// </summary>
        public static Dictionary<string, string> dics = new Dictionary<string, string>();
        public static string bat_file_name;//record the path of the revised bat file.
        /// <summary>
        /// A relative path, so the ini is looked up in the process's current working directory.
        /// </summary>
        private const string Ini_dir = @"NDTFWConvert_v3.ini";
        /// <summary>
        /// Defaults go in before InitDataFromFile, so ini values overwrite them and keys missing
        /// from the ini keep them.
        /// </summary>
        static All_data()
        {
            dic.Add("File_Header_1", 0xA5);
            dic.Add("File_Header_2", 0x5A);
            dic.Add("File_Version_high", 0x00);
            dic.Add("File_Version_low", 0x01);
            dic.Add("TBD", 0x00);
            dic.Add("Project_ID_high", 0x00);
            dic.Add("Project_ID_low", 0x6D);
            dic.Add("FW_main_version_high", 0x00);
            dic.Add("FW_main_version_low", 0x01);
            dic.Add("FW_customer_version_high", 0x00);
            dic.Add("FW_customer_version_low", 0x01);
            dic.Add("FW_data_length", 0);
            dic.Add("FW_checksum", 0);

            dic.Add("AutoUpdateBat",1);//to check whether the user want ot update bat file. 0:not update; 1:update
            dic.Add("AutoUpdateVersion",0);//to check whether the user want ot update Fw version. 0:not update; 1:update
            dics.Add("Bin File Path", @"D:\");//to record the path of the bin file. 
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

                    // Only the ends are trimmed, so inner spaces in the path stay; a matching line
                    // without "=" gives IndexOf -1, making the whole trimmed line the path.
                    if (line.Contains("Bin File Path"))
                    {
                        string dictValue = line.Substring(line.IndexOf("=") + 1);
                        dictValue = dictValue.Trim();
                        dics["Bin File Path"] = dictValue;
                    }

                    // Spaces vanish from key and value, so " FW_main_version_low = 2 " sets
                    // FW_main_version_low to 2; the path line becomes "BinFilePath", which is not
                    // in dic and is skipped, as are unknown keys.
                    if (line.Contains("="))
                    {
                        string dictKey = line.Substring(0, line.IndexOf("="));
                        string key = dictKey.Replace(" ", "");
                        string dictValue = line.Substring(line.IndexOf("=") + 1);
                        dictValue = dictValue.Replace(" ", "");
                        if (dic.ContainsKey(key))
                        {
                            try
                            {
                                // Decimal parsing matches what SaveDataToIni writes; a value that
                                // fails to parse keeps the default.
                                int value = Convert.ToInt32(dictValue, 10);
                                dic[key] = value;
                            }
                            catch (Exception) { }
                        }
                    }
                }
                sr.Close();
            }
            catch (FileNotFoundException)
            {
                // A missing ini is created from the current defaults, so the next start finds it.
                SaveDataToIni();
            }
        }

        /// <summary>
        /// Overwrites the whole file, including the computed FW_data_length and FW_checksum; the
        /// section lines are ignored when reading.
        /// </summary>
        public static void SaveDataToIni()
        {
            StreamWriter sw = new StreamWriter(Ini_dir);
            sw.WriteLine("[VALDATEC Force Touch Firmware File Format]");
            foreach (string key in dic.Keys)
            {
                sw.WriteLine(key + "=" + dic[key]);
            }

            sw.WriteLine("[Settings]");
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
                FileStream fs = new FileStream(dics["Bin File Path"], FileMode.Open, FileAccess.Read);
                // Rounds up to a multiple of 128: a 300-byte bin gives 384 bytes, the 84 extra set
                // to 0xFF below.
                byte[] data = new byte[ fs.Length + (128 - fs.Length % 128) ];
                for(int i = (int)fs.Length ; i < data.Length ; i++)
                {
                    data[i] = 0xFF;
                }
                
                fs.Read(data, 0, (int)fs.Length);
                
                // Sums the data as big-endian 16-bit words, wrapping in a short; the even length
                // puts every byte in a pair.
                short checksum = 0;
                for(int i=0 ; i < data.Length/2 ; i++)
                {
                    int v = data[2 * i] * 256 + data[2 * i + 1];
                    checksum += (short)v;
                }
                // Negating makes the words plus checksum sum to zero mod 65536: words 0x0001 and
                // 0x0002 give 3, so -3, stored as 0xFF 0xFD.
                dic["FW_checksum"] = 0 - checksum;
                dic["FW_data_length"] = data.Length;
                fs.Close();

                // Only bytes 0 to 17 are set, the rest stay 0xFF; each field keeps its low 8 bits,
                // multi-byte values are big-endian.
                byte[] head_info = new byte[256];
                for (int i = 0; i < head_info.Length; i++)
                {
                    head_info[i] = 0xFF;
                }

                
                head_info[0] = (byte)dic["File_Header_1"];
                head_info[1] = (byte)dic["File_Header_2"];
                head_info[2] = (byte)dic["File_Version_high"];
                head_info[3] = (byte)dic["File_Version_low"];
                head_info[4] = (byte)(dic["TBD"] >> 8);
                head_info[5] = (byte)(dic["TBD"]);
                head_info[6] = (byte)dic["Project_ID_high"];
                head_info[7] = (byte)dic["Project_ID_low"];
                head_info[8] = (byte)dic["FW_main_version_high"];
                head_info[9] = (byte)dic["FW_main_version_low"];
                head_info[10] = (byte)dic["FW_customer_version_high"];
                head_info[11] = (byte)dic["FW_customer_version_low"];
                head_info[12] = (byte)(dic["FW_data_length"] >> 24);
                head_info[13] = (byte)(dic["FW_data_length"] >> 16);
                head_info[14] = (byte)(dic["FW_data_length"] >> 8);
                head_info[15] = (byte)(dic["FW_data_length"] >> 0);
                head_info[16] = (byte)(dic["FW_checksum"] >> 8);
                head_info[17] = (byte)(dic["FW_checksum"]);


                // D:\fw\1.2.3.4.bin gives D:\fw\1.2.3.4.nfw; an existing file is replaced.
                FileStream nfw_fs = new FileStream(Path.ChangeExtension(dics["Bin File Path"], ".nfw"),FileMode.Create,FileAccess.Write);
                nfw_fs.Write(head_info,0,head_info.Length);
                nfw_fs.Write(data,0, data.Length);
                nfw_fs.Close();
            }
            catch {
                MessageBox.Show("invalid bin file path");
                }
            return;
        }

        /// <summary>
        /// Rewrites only the first .bat in the bin's folder having a ".nfw" line, then records its
        /// path; if none match, nothing is written and bat_file_name keeps its value. I/O errors
        /// are not caught here.
        /// </summary>
        public static void UpdateBatFile()
        {
            string folder_dir = Path.GetDirectoryName(dics["Bin File Path"]);
            string[] bat_dirs = Directory.GetFiles(folder_dir,"*.bat", SearchOption.TopDirectoryOnly);
            // The buffer doubles when full and is reused for each .bat; cnt marks the current
            // file's lines.
            string[] lines = new string[50];
            bool isLinesRevised = false;
            
            foreach(string path in bat_dirs)
            {
                StreamReader sr = new StreamReader(path);
                int cnt = 0;
                while(!sr.EndOfStream)
                {
                    if (cnt == lines.Length) Array.Resize(ref lines, lines.Length * 2);
                    lines[cnt] = sr.ReadLine();
                    if (lines[cnt].Contains(".nfw"))
                    {
                        isLinesRevised = true;
                        // Replaces the word ending at the first ".nfw": "flash.exe -f old.nfw -v"
                        // becomes "flash.exe -f 1.2.3.4.nfw -v"; with no space before it,
                        // last_space is -1 and everything before ".nfw" is replaced.
                        int last_space = lines[cnt].Substring(0, lines[cnt].IndexOf(".nfw")).LastIndexOf(" ");
                        string new_bin_name = Path.GetFileNameWithoutExtension(dics["Bin File Path"]);
                        lines[cnt] = lines[cnt].Substring(0, last_space + 1) + new_bin_name + lines[cnt].Substring(lines[cnt].IndexOf(".nfw"));
                    }
                    cnt++;
                }
                sr.Close();

                if (isLinesRevised)
                {
                    StreamWriter sw = new StreamWriter(path);
                    for(int i = 0; i < cnt; i++)
                    {
                        sw.WriteLine(lines[i]);
                    }
                    sw.Close();
                    bat_file_name = path;
                    break;
                }
            }
        }

        public static void UpdateFwVersion()
        {
            string[] ver_str;
            string name = Path.GetFileNameWithoutExtension(dics["Bin File Path"]);
            ver_str = name.Split('.');
            for (int i = 0; i < ver_str.Length; i++)
            {
                ver_str[i] = Regex.Replace(ver_str[i], @"[^0-9]+", "");
            }
            // A piece without digits, or a count other than 2 or 4, leaves every version field
            // unchanged.
            if (ver_str.Contains("")) return;
            if(4 == ver_str.Length){
                // Numbers above 255 are stored whole, but only their low byte reaches the header:
                // 300 becomes 0x2C.
                dic["FW_main_version_high"] = Convert.ToInt32(ver_str[0]);
                dic["FW_main_version_low"] = Convert.ToInt32(ver_str[1]);
                dic["FW_customer_version_high"] = Convert.ToInt32(ver_str[2]);
                dic["FW_customer_version_low"] = Convert.ToInt32(ver_str[3]);
            }
            else if(2 == ver_str.Length){
                dic["FW_customer_version_high"] = Convert.ToInt32(ver_str[0]);
                dic["FW_customer_version_low"] = Convert.ToInt32(ver_str[1]);
            }
        }
    }
}
