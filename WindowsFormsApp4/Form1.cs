using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApp4
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reading All_data here runs its static constructor, which loads the ini or writes the
        /// defaults before the controls are filled.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            textBoxBinPath.Text = All_data.dics["Bin File Path"];
            checkBoxAutoUpdateBat.Checked = All_data.dic["AutoUpdateBat"] == 1;
            checkBoxAutoUpdateVersion.Checked = All_data.dic["AutoUpdateVersion"] == 1;

            // Blocks the UI for up to 30 seconds. Naming url passes the setting even when it is
            // null, replacing the default.
            string newest = Version_update_check.get_newest_version(url: ConfigurationManager.AppSettings["UpdateUrl"]);
            labelNewestVersion.Text = newest == null ? "No newer version information was found." : "Newest version: " + newest;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "bin files (*.bin)|*.bin";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                textBoxBinPath.Text = dialog.FileName;
            }
        }

        private void buttonConvert_Click(object sender, EventArgs e)
        {
            All_data.dics["Bin File Path"] = textBoxBinPath.Text;
            All_data.dic["AutoUpdateBat"] = checkBoxAutoUpdateBat.Checked ? 1 : 0;
            All_data.dic["AutoUpdateVersion"] = checkBoxAutoUpdateVersion.Checked ? 1 : 0;

            // Runs before GenerateNfwFile so the header gets the version parsed from the file
            // name.
            if (All_data.dic["AutoUpdateVersion"] == 1)
            {
                All_data.UpdateFwVersion();
            }
            All_data.GenerateNfwFile();

            labelResult.Text = "";
            if (File.Exists(All_data.dics["Bin File Path"]))
            {
                labelResult.Text = "Converted.";
                if (All_data.dic["AutoUpdateBat"] == 1)
                {
                    // Cleared first because UpdateBatFile sets it only when it rewrites a file.
                    All_data.bat_file_name = null;
                    All_data.UpdateBatFile();
                    labelResult.Text += All_data.bat_file_name == null ? " No .bat file names a .nfw file." : " Updated " + All_data.bat_file_name;
                }
            }
            // The settings are saved on every click, whatever the result.
            All_data.SaveDataToIni();
        }
    }
}
