using System.ComponentModel;
using System.Windows.Forms;

namespace VaNiiTweetHelper
{
    public partial class Form2
    {
        private IContainer components;

        private TextBox TermTextBox;

        private Button AgreeButton;

        private Button DisagreeButton;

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
            TermTextBox = new System.Windows.Forms.TextBox();
            AgreeButton = new System.Windows.Forms.Button();
            DisagreeButton = new System.Windows.Forms.Button();
            SuspendLayout();
            TermTextBox.Location = new System.Drawing.Point(12, 12);
            TermTextBox.Multiline = true;
            TermTextBox.Name = "TermTextBox";
            TermTextBox.ReadOnly = true;
            TermTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TermTextBox.Size = new System.Drawing.Size(360, 180);
            TermTextBox.TabIndex = 2;
            TermTextBox.Text = "Terms of use (利用規約)\r\n\r\nThis is beta software. Use it at your own risk. The author is not liable for any damage caused by it or for anything posted with it.\r\n本ソフトはベータ版です。自己責任でご利用ください。本ソフトによる損害や投稿内容について作者は責任を負いません。\r\n\r\nFollow the rules of the Misskey server you use, and keep your access token secret.\r\n利用するMisskeyサーバーの規約に従い、アクセストークンは他人に教えないでください。";
            AgreeButton.Location = new System.Drawing.Point(12, 202);
            AgreeButton.Name = "AgreeButton";
            AgreeButton.Size = new System.Drawing.Size(170, 23);
            AgreeButton.TabIndex = 0;
            AgreeButton.Text = "Agree (同意する)";
            AgreeButton.UseVisualStyleBackColor = true;
            AgreeButton.Click += new System.EventHandler(AgreeButton_Click);
            DisagreeButton.Location = new System.Drawing.Point(202, 202);
            DisagreeButton.Name = "DisagreeButton";
            DisagreeButton.Size = new System.Drawing.Size(170, 23);
            DisagreeButton.TabIndex = 1;
            DisagreeButton.Text = "Disagree (同意しない)";
            DisagreeButton.UseVisualStyleBackColor = true;
            DisagreeButton.Click += new System.EventHandler(DisagreeButton_Click);
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(384, 237);
            Controls.Add(DisagreeButton);
            Controls.Add(AgreeButton);
            Controls.Add(TermTextBox);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form2";
            ShowIcon = false;
            Text = "Term of use (利用規約)";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
