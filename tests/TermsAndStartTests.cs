using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace VaNiiTweetHelper.Tests
{
    public class TermsAndStartTests
    {
        /// <summary>
        /// Nothing listens on a freshly freed loopback port, so every API call fails.
        /// </summary>
        private static string Unreachable => "http://127.0.0.1:" + App.FreePort() + "/api";

        [Fact]
        public void TermsDialogWritesOnlyTheAgreementFlag()
        {
            foreach (bool agree in new[] { true, false })
            {
                Form1.JsonConfig config = App.Config(Unreachable, "my-token");
                // The config starts from the opposite value, so the saved flag can only match if
                // the click wrote it.
                config.isTermAgree_v0_03m = !agree;
                App.Write("config.json", config);
                using (Form2 form = new Form2())
                {
                    form.Show();
                    ((Button)form.Controls[agree ? "AgreeButton" : "DisagreeButton"]).PerformClick();
                }
                Form1.JsonConfig saved = JsonConvert.DeserializeObject<Form1.JsonConfig>(File.ReadAllText(Path.Combine(App.Dir, "config.json")));
                Assert.Equal(agree, saved.isTermAgree_v0_03m);
                // The token stored beside the flag must survive the rewrite.
                Assert.Equal("my-token", saved.accessToken);
            }
        }

        [Fact]
        public void CommandModeAnswersFailuresInResponseJson()
        {
            // Null deletes command.json, which is answered as File not found with sequence 0.
            JObject response = App.Run(App.Config(Unreachable), null);
            App.AssertResponse("{successed:false,text:['Exception'],exception:'File not found',sequence:0}", response);

            // When the command cannot be parsed, no sequence can be read, so 0 is answered.
            response = App.Run(App.Config(Unreachable), "{not json");
            Assert.False((bool)response["successed"]);
            Assert.Equal("Command json parse error", (string)response["exception"]);
            Assert.Equal(0, (int)response["sequence"]);

            Form1.JsonConfig notAgreed = App.Config(Unreachable);
            notAgreed.isTermAgree_v0_03m = false;
            response = App.Run(notAgreed, new { command = "echo", sequence = 7 });
            App.AssertResponse("{successed:false,text:['Exception'],exception:'Not Agree',sequence:7}", response);

            // With an unreachable server the run counts as logged out, even for echo.
            response = App.Run(App.Config(Unreachable), new { command = "echo", sequence = 8 });
            App.AssertResponse("{successed:false,text:['Exception'],exception:'Logout',sequence:8}", response);
        }
    }
}
