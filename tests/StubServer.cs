using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: AssemblyFixture(typeof(VaNiiTweetHelper.Tests.StubServer))]

namespace VaNiiTweetHelper.Tests
{
    /// <summary>The Misskey stand-in of stubs/MisskeyStub, started once for the whole run.</summary>
    public sealed class StubServer : IDisposable
    {
        public readonly string Url = "http://127.0.0.1:" + App.FreePort();

        private readonly Process process;

        private readonly HttpClient http = new HttpClient();

        public StubServer()
        {
            // Tests run from tests/bin/<Configuration>/net48; the stand-in is built beside them.
            DirectoryInfo configuration = new DirectoryInfo(App.Dir).Parent;
            string dll = Path.Combine(configuration.Parent.Parent.Parent.FullName, "stubs", "MisskeyStub", "bin", configuration.Name, "net10.0", "MisskeyStub.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --urls " + Url) { UseShellExecute = false, RedirectStandardOutput = true });
            process.BeginOutputReadLine();
            // The update check of every program run, in-process or started by the tests, asks the stand-in.
            Environment.SetEnvironmentVariable("VANII_UPDATE_INFO_URI", Url + "/update.json");
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    http.GetStringAsync(Url + "/update.json").Wait();
                    return;
                }
                catch (AggregateException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("The Misskey stand-in did not start.");
        }

        public string Api => Url + "/api";

        /// <summary>POSTs to an API endpoint as another client would and returns the answer.</summary>
        public JToken Post(string endpoint, object body)
        {
            return Send(endpoint, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
        }

        public JToken Send(string endpoint, HttpContent content)
        {
            HttpResponseMessage response = http.PostAsync(Api + endpoint, content).Result;
            string text = response.Content.ReadAsStringAsync().Result;
            // A status that is not a success fails the test, with the body as the message.
            Assert.True(response.IsSuccessStatusCode, text);
            return JToken.Parse(text);
        }

        public string Note(string token, object fields)
        {
            JObject body = JObject.FromObject(fields);
            body["i"] = token;
            return (string)Post("/notes/create", body)["createdNote"]["id"];
        }

        public JArray Timeline()
        {
            return (JArray)Post("/notes/timeline", new { i = "alice-token" });
        }

        public void Dispose()
        {
            process.Kill();
            http.Dispose();
        }
    }
}
