using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace VaNiiTweetHelper
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }

        private void AgreeButton_Click(object sender, EventArgs e)
        {
            saveAgree(agree: true);
        }

        private void DisagreeButton_Click(object sender, EventArgs e)
        {
            saveAgree(agree: false);
        }

        private void saveAgree(bool agree)
        {
            // Only the agreement flag changes; every other setting in config.json is kept.
            // Form1 reads the result at its next AgreeCheck.
            string path = Application.StartupPath + "\\config.json";
            // A missing or unreadable config.json fails here, before anything is written.
            Form1.JsonConfig config = JsonConvert.DeserializeObject<Form1.JsonConfig>(File.ReadAllText(path, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)));
            config.isTermAgree_v0_03m = agree;
            // The file is written back without a byte-order mark, the same way it was read.
            File.WriteAllText(path, JsonConvert.SerializeObject(config), new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            Close();
        }
    }
}
