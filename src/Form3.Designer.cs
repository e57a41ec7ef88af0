using System.ComponentModel;
using System.Windows.Forms;

namespace VaNiiTweetHelper
{
    public partial class Form3
    {
        private IContainer components;

        private Label MessageLabel;

        private Button OKButton;

        private Timer CloseTimer;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            MessageLabel = new System.Windows.Forms.Label();
            OKButton = new System.Windows.Forms.Button();
            CloseTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            MessageLabel.AutoSize = true;
            MessageLabel.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            MessageLabel.Location = new System.Drawing.Point(12, 12);
            MessageLabel.Name = "MessageLabel";
            MessageLabel.Size = new System.Drawing.Size(180, 16);
            MessageLabel.TabIndex = 0;
            MessageLabel.Text = "Posted. (投稿しました)";
            OKButton.Location = new System.Drawing.Point(67, 42);
            OKButton.Name = "OKButton";
            OKButton.Size = new System.Drawing.Size(78, 23);
            OKButton.TabIndex = 1;
            OKButton.Text = "OK";
            OKButton.UseVisualStyleBackColor = true;
            OKButton.Click += new System.EventHandler(OKButton_Click);
            CloseTimer.Interval = 3000;
            CloseTimer.Tick += new System.EventHandler(CloseTimer_Tick);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(212, 77);
            Controls.Add(OKButton);
            Controls.Add(MessageLabel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form3";
            ShowIcon = false;
            Text = "VaNiiTweetHelper";
            Load += new System.EventHandler(Form3_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
