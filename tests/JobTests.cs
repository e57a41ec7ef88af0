using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace VaNiiTweetHelper.Tests
{
    public class JobTests
    {
        private readonly StubServer stub;

        public JobTests(StubServer stub)
        {
            this.stub = stub;
        }

        /// <summary>A line as home and reply list it: user, full-width space, Tokyo time (day-first, as App.Run's culture), newline, text.</summary>
        private static string Line(JToken item, string text)
        {
            // createdAt is in UTC and Tokyo is nine hours ahead, so 15:30 UTC shows as 00:30 of
            // the next day.
            return (string)item["user"]["username"] + "\u3000" + ((DateTime)item["createdAt"]).AddHours(9).ToString(CultureInfo.GetCultureInfo("en-GB")) + "\n" + text;
        }

        /// <summary>Uploads a one-byte image as bob and returns its drive file id.</summary>
        private string UploadAsBob()
        {
            MultipartFormDataContent upload = new MultipartFormDataContent { { new StringContent("bob-token"), "i" }, { new ByteArrayContent(new byte[] { 1 }), "file", "a.png" } };
            return (string)stub.Send("/drive/files/create", upload)["id"];
        }

        private JToken PostedNote(string text)
        {
            return stub.Timeline().Single(note => (string)note["text"] == text);
        }

        [Fact]
        public void MainWindowShowsTheLoginOfTheConfiguredToken()
        {
            foreach (string token in new[] { "alice-token", "wrong-token" })
            {
                App.Write("config.json", App.Config(stub.Api, token));
                using (Form1 form = new Form1())
                {
                    form.Show();
                    Assert.Equal(token == "alice-token" ? "Status: Login OK" : "Status: Logout", form.Controls["StatusLabel"].Text);
                    Assert.Equal(token == "alice-token" ? "ID: @alice" : "", form.Controls["ScreenNameLabel"].Text);
                }
            }
        }

        [Fact]
        public void VersionNeedsNoLoginAndFailsWithoutTheUpdateServer()
        {
            Form1.JsonConfig config = App.Config(stub.Api, "wrong-token");
            App.AssertResponse("{successed:true,text:['VaNiiMenu 1.0','v0.02','v0.02'],exception:'',sequence:1}", App.Run(config, new { command = "version", sequence = 1 }));
            // Nothing listens on a freshly freed port, so the update check fails and is reported
            // as an exception.
            JObject response = App.Run(config, new { command = "version", sequence = 2 }, "http://127.0.0.1:" + App.FreePort() + "/update.json");
            Assert.False((bool)response["successed"]);
            Assert.NotEqual("", (string)response["exception"]);
        }

        [Fact]
        public void UpdatePostsWithTheConfiguredOptionsUnlessUploadOnly()
        {
            Form1.JsonConfig config = App.Config(stub.Api);
            config.visibility = "followers";
            config.cw = "spoiler";
            config.localOnly = true;
            string text = "update " + Guid.NewGuid();
            App.AssertResponse("{successed:true,text:['OK'],exception:'',sequence:3}", App.Run(config, new { command = "update", status = text, sequence = 3 }));
            JToken note = PostedNote(text);
            Assert.Equal("alice", (string)note["user"]["username"]);
            Assert.Equal("followers", (string)note["visibility"]);
            Assert.Equal("spoiler", (string)note["cw"]);
            Assert.True((bool)note["localOnly"]);
            Assert.Empty(note["fileIds"]);

            config.uploadOnlyDontPost = true;
            int count = stub.Timeline().Count;
            App.AssertResponse("{successed:true,text:['OK'],exception:'',sequence:4}", App.Run(config, new { command = "update", status = text, sequence = 4 }));
            // The count is unchanged, so upload-only posts nothing even when a status is given.
            Assert.Equal(count, stub.Timeline().Count);
        }

        [Fact]
        public void UpdateWithImageAttachesTheUploadedFile()
        {
            string text = "image " + Guid.NewGuid();
            // The image name is relative to the exe folder, the working directory of the run.
            App.AssertResponse("{successed:true,text:['OK'],exception:'',sequence:5}", App.Run(App.Config(stub.Api), new { command = "updateWithImage", status = text, imagePath = "MisskeyTest.png", sequence = 5 }));
            Assert.Single(PostedNote(text)["fileIds"]);

            int count = stub.Timeline().Count;
            JObject response = App.Run(App.Config(stub.Api), new { command = "updateWithImage", status = text, imagePath = "missing.png", sequence = 6 });
            Assert.False((bool)response["successed"]);
            Assert.Contains("missing.png", (string)response["exception"]);
            // A missing image fails before any note is created, so the timeline keeps its count.
            Assert.Equal(count, stub.Timeline().Count);
        }

        [Fact]
        public void HomeListsTheTimelineInTokyoTimeWithRenotes()
        {
            string text = "home " + Guid.NewGuid();
            string id = stub.Note("alice-token", new { text });
            stub.Note("bob-token", new { renoteId = id });
            stub.Note("bob-token", new { fileIds = new[] { UploadAsBob() } });
            // Newest first: [0] is bob's image-only note with no text, [1] is bob's renote shown
            // with alice's text, and [2] is alice's note.
            JArray timeline = stub.Timeline();
            // Tests run one at a time, so nothing is posted between the two reads and the indexes
            // line up.
            JObject response = App.Run(App.Config(stub.Api), new { command = "home", sequence = 7 });
            Assert.True((bool)response["successed"], response.ToString());
            Assert.Equal(timeline.Count, response["text"].Count());
            Assert.Equal(Line(timeline[0], ""), (string)response["text"][0]);
            Assert.Equal(Line(timeline[1], "RT(@alice):" + text), (string)response["text"][1]);
            Assert.Equal(Line(timeline[2], text), (string)response["text"][2]);
        }

        [Fact]
        public void ReplyListsMentionsRepliesAndQuotes()
        {
            string text = "reply " + Guid.NewGuid();
            string id = stub.Note("alice-token", new { text });
            stub.Note("bob-token", new { text = "@alice hello" });
            stub.Note("bob-token", new { text = "a reply", replyId = id });
            stub.Note("bob-token", new { text = "a quote", renoteId = id });
            stub.Note("bob-token", new { renoteId = id, fileIds = new[] { UploadAsBob() } });
            stub.Note("bob-token", new { replyId = id, fileIds = new[] { UploadAsBob() } });
            stub.Note("bob-token", new { renoteId = id });
            // Newest first, the plain renote is not listed. [0] is the reply with only a file, [1]
            // the file-only quote shown as RT, [2] the quote, [3] the reply and [4] the mention.
            JArray notifications = (JArray)stub.Post("/i/notifications", new { i = "alice-token" });
            JObject response = App.Run(App.Config(stub.Api), new { command = "reply", sequence = 8 });
            Assert.True((bool)response["successed"], response.ToString());
            string[] expected = { Line(notifications[0], ""), Line(notifications[1], "RT(@alice):" + text), Line(notifications[2], "a quote"), Line(notifications[3], "a reply"), Line(notifications[4], "@alice hello") };
            // Only the first five are compared, since notes from earlier tests may follow.
            Assert.Equal(expected, response["text"].Take(5).Select(line => (string)line));
        }

        [Fact]
        public void EchoSendsItsFieldsBackAndUnknownCommandsFail()
        {
            // echo returns status as text and imagePath as exception, with the sequence unchanged.
            App.AssertResponse("{successed:true,text:['a status'],exception:'a path',sequence:9}", App.Run(App.Config(stub.Api), new { command = "echo", status = "a status", imagePath = "a path", sequence = 9 }));
            // "post" is not a command, yet the answer still carries the sequence.
            App.AssertResponse("{successed:false,text:['Command Error'],exception:'',sequence:10}", App.Run(App.Config(stub.Api), new { command = "post", sequence = 10 }));
        }
    }
}
