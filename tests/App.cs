using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: Xunit.v3.Parallelization(Mode = Xunit.Sdk.ParallelMode.None)]

namespace VaNiiTweetHelper.Tests
{
    /// <summary>Runs the program the way its callers do, from the folder it was copied into.</summary>
    public static class App
    {
        public static readonly string Dir = Application.StartupPath;

        public static Form1.JsonConfig Config(string baseUrl, string token = "alice-token")
        {
            return new Form1.JsonConfig { isTermAgree_v0_03m = true, baseUrl = baseUrl, accessToken = token };
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static void AssertResponse(string expected, JObject response)
        {
            Assert.True(JToken.DeepEquals(JObject.Parse(expected), response), response.ToString());
        }

        /// <summary>Writes a file beside the exe (a string as it is, else as JSON); null deletes it.</summary>
        public static void Write(string file, object content)
        {
            string path = Path.Combine(Dir, file);
            if (content == null)
            {
                File.Delete(path);
            }
            else
            {
                File.WriteAllText(path, content as string ?? JsonConvert.SerializeObject(content));
            }
        }

        /// <summary>Writes config.json and command.json, runs "mono exe command", reads response.json.</summary>
        public static JObject Run(Form1.JsonConfig config, object command, string updateUri = null)
        {
            Write("config.json", config);
            Write("command.json", command);
            Write("response.json", null);
            ProcessStartInfo start = new ProcessStartInfo("mono", "VaNiiTweetHelper.exe command") { WorkingDirectory = Dir, UseShellExecute = false };
            // A day-first culture, so that no date passes by being read month-first.
            start.EnvironmentVariables["LANG"] = "en_GB.UTF-8";
            if (updateUri != null)
            {
                start.EnvironmentVariables["VANII_UPDATE_INFO_URI"] = updateUri;
            }
            using (Process process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000), "program did not end");
            }
            return JObject.Parse(File.ReadAllText(Path.Combine(Dir, "response.json")));
        }
    }
}
