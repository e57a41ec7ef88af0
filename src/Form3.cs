using System;
using System.Windows.Forms;

namespace VaNiiTweetHelper
{
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();
        }

        private void Form3_Load(object sender, EventArgs e)
        {
            // Closes by itself, so a command run started by another program ends unattended.
            CloseTimer.Start();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            CloseTimer.Stop();
            Close();
        }
    }
}
