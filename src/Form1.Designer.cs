using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VaNiiTweetHelper
{
    public partial class Form1
    {
        public class JsonConfig
        {
            public bool isTermAgree_v0_03m;

            public string baseUrl = "https://misskey.io/api";

            public string accessToken = "############　ここにMisskeyのアクセストークンを入れてください ############";

            public string visibility = "home";

            public string cw;

            public bool localOnly;

            public bool uploadOnlyDontPost;
        }

        private struct CommandStruct
        {
            public string command;

            public string status;

            public string imagePath;

            public int sequence;
        }

        private struct ResponseStruct
        {
            public bool successed;

            public string[] text;

            public string exception;

            public int sequence;
        }

        public class AccessTokenOnly
        {
            [JsonProperty("i")]
            public string i { get; set; }
        }

        public class TextNote
        {
            [JsonProperty("i")]
            public string i { get; set; }

            [JsonProperty("visibility")]
            public string visibility { get; set; }

            [JsonProperty("text")]
            public string text { get; set; }

            [JsonProperty("cw")]
            public string cw { get; set; }

            [JsonProperty("localOnly")]
            public bool localOnly { get; set; }
        }

        public class ImagetNote
        {
            [JsonProperty("i")]
            public string i { get; set; }

            [JsonProperty("visibility")]
            public string visibility { get; set; }

            [JsonProperty("text")]
            public string text { get; set; }

            [JsonProperty("cw")]
            public string cw { get; set; }

            [JsonProperty("localOnly")]
            public bool localOnly { get; set; }

            [JsonProperty("fileIds")]
            public string[] fileIds { get; set; }
        }

        private struct VersionInfoStruct
        {
            public bool valid;

            public string current;

            public string VaNiiMenu;

            public string exception;
        }

        private IContainer components;

        private Label StatusLabel;

        private Label ScreenNameLabel;

        private Label VersionLabel;

        private Button TermButton;

        private Button ReadTestButton;

        private Label label1;

        private Label label2;

        private Label label3;

        private Button WriteTestButton;

        private Label label4;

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
            StatusLabel = new System.Windows.Forms.Label();
            ScreenNameLabel = new System.Windows.Forms.Label();
            VersionLabel = new System.Windows.Forms.Label();
            TermButton = new System.Windows.Forms.Button();
            ReadTestButton = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            WriteTestButton = new System.Windows.Forms.Button();
            label4 = new System.Windows.Forms.Label();
            SuspendLayout();
            StatusLabel.AutoSize = true;
            StatusLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            StatusLabel.ForeColor = System.Drawing.Color.Fuchsia;
            StatusLabel.Location = new System.Drawing.Point(12, 138);
            StatusLabel.Name = "StatusLabel";
            StatusLabel.Size = new System.Drawing.Size(174, 21);
            StatusLabel.TabIndex = 22;
            StatusLabel.Text = "Status: Unknown";
            ScreenNameLabel.AutoSize = true;
            ScreenNameLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            ScreenNameLabel.ForeColor = System.Drawing.Color.Black;
            ScreenNameLabel.Location = new System.Drawing.Point(12, 159);
            ScreenNameLabel.Name = "ScreenNameLabel";
            ScreenNameLabel.Size = new System.Drawing.Size(31, 13);
            ScreenNameLabel.TabIndex = 23;
            ScreenNameLabel.Text = "---";
            VersionLabel.AutoSize = true;
            VersionLabel.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            VersionLabel.ForeColor = System.Drawing.Color.Black;
            VersionLabel.Location = new System.Drawing.Point(169, 179);
            VersionLabel.Name = "VersionLabel";
            VersionLabel.Size = new System.Drawing.Size(42, 13);
            VersionLabel.TabIndex = 24;
            VersionLabel.Text = "v0.02";
            VersionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            VersionLabel.Click += new System.EventHandler(VersionLabel_Click);
            TermButton.Location = new System.Drawing.Point(12, 175);
            TermButton.Name = "TermButton";
            TermButton.Size = new System.Drawing.Size(151, 23);
            TermButton.TabIndex = 25;
            TermButton.Text = "Term of use (利用規約)";
            TermButton.UseVisualStyleBackColor = true;
            TermButton.Click += new System.EventHandler(TermButton_Click);
            ReadTestButton.Location = new System.Drawing.Point(16, 24);
            ReadTestButton.Name = "ReadTestButton";
            ReadTestButton.Size = new System.Drawing.Size(78, 23);
            ReadTestButton.TabIndex = 26;
            ReadTestButton.Text = "TL取得テスト";
            ReadTestButton.UseVisualStyleBackColor = true;
            ReadTestButton.Click += new System.EventHandler(ReadTestButton_Click);
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            label1.Location = new System.Drawing.Point(1, 106);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(210, 21);
            label1.TabIndex = 27;
            label1.Text = "その後再起動して反映";
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            label2.Location = new System.Drawing.Point(37, 50);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(149, 21);
            label2.TabIndex = 28;
            label2.Text = "config.jsonにて";
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            label3.Location = new System.Drawing.Point(14, 71);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(194, 21);
            label3.TabIndex = 29;
            label3.Text = "通信設定してください";
            WriteTestButton.Location = new System.Drawing.Point(108, 24);
            WriteTestButton.Name = "WriteTestButton";
            WriteTestButton.Size = new System.Drawing.Size(78, 23);
            WriteTestButton.TabIndex = 30;
            WriteTestButton.Text = "テスト投稿";
            WriteTestButton.UseVisualStyleBackColor = true;
            WriteTestButton.Click += new System.EventHandler(WriteTestButton_Click);
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(58, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(77, 12);
            label4.TabIndex = 31;
            label4.Text = "Beta software";
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(212, 201);
            Controls.Add(label4);
            Controls.Add(WriteTestButton);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(ReadTestButton);
            Controls.Add(TermButton);
            Controls.Add(VersionLabel);
            Controls.Add(ScreenNameLabel);
            Controls.Add(StatusLabel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            ShowIcon = false;
            Text = "VaNiiTweetHelper for Misskey";
            Load += new System.EventHandler(Form1_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
