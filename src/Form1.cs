/*
 * Runs a Misskey client that works either as a small window or as a one-shot command processor for
 * another program. On load it reads config.json through AgreeCheck and tries to log in with the
 * access token. If the program was started with the argument "command", it reads command.json,
 * performs one action, writes the outcome to response.json and closes. Otherwise it shows the
 * terms dialog when the terms are not yet accepted, then compares the published version with the
 * text of VersionLabel. The API methods share one HttpClient, the loaded config and
 * exceptionString, which holds the server's error body from the most recent failed call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace VaNiiTweetHelper
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Default source of the update information; getVersionInfo uses it only when the
        /// environment variable is not set.
        /// </summary>
        private const string UPDATE_INFO_URI = "https://updates.example/api/vaniitweethelper/update.json";

        /// <summary>
        /// Terms dialog, shown modally at start when the terms are not accepted and again from
        /// TermButton.
        /// </summary>
        private Form2 form2;

        /// <summary>
        /// Dialog shown modally after a command posts a note successfully.
        /// </summary>
        private Form3 form3;

        /// <summary>
        /// Set only through loginState; processCommand refuses every command except "version" while
        /// this is false.
        /// </summary>
        private bool login;

        /// <summary>
        /// Replaced by every AgreeCheck call, so the API methods use whatever config.json held at
        /// the most recent check. It stays null until the first check.
        /// </summary>
        private JsonConfig config;

        /// <summary>
        /// One client shared by all API calls; its 15-second timeout is set in Form1_Load before
        /// any request is sent.
        /// </summary>
        private HttpClient client = new HttpClient();

        /// <summary>
        /// Reset to empty at the start of each API method and set to the server's JSON body when
        /// that call gets an error status, so catch blocks can add the server's reason to the
        /// exception message. After a network failure it stays empty.
        /// </summary>
        private string exceptionString = "";

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Set before startupLogin, which sends the first request; HttpClient does not allow
            // Timeout to change once a request has been sent.
            client.Timeout = TimeSpan.FromSeconds(15);
            // Starts in the logged-out state, so a failed or skipped login leaves the labels
            // saying Logout.
            loginState(ok: false);
            // This must run before processCommand, because processCommand refuses every command
            // except "version" while login is false. Login is set only here.
            startupLogin();
            // processCommand returns false only when the program was not started in command mode.
            // In command mode it has already answered and closed the form, so the dialogs below
            // are skipped.
            if (!processCommand())
            {
                if (!AgreeCheck())
                {
                    // The dialog is modal, so the version check below runs only after it is
                    // closed.
                    form2 = new Form2();
                    form2.ShowDialog();
                }
                // getVersionInfo returns "Not Agree" when the terms are still not accepted after
                // the dialog, and that shows as a failed update check.
                VersionInfoStruct versionInfoStruct = getVersionInfo();
                if (versionInfoStruct.valid)
                {
                    // Any difference counts as an update, not just a higher number; for example, a
                    // published "v0.03" against a label of "v0.02" shows the notice.
                    if (versionInfoStruct.current != VersionLabel.Text)
                    {
                        MessageBox.Show("Update available.\r\nアップデートがあります。\r\n\r\nVersion: " + versionInfoStruct.current, "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show("Update check failed.\r\nアップデートチェックに失敗\r\n\r\n" + versionInfoStruct.exception, "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Keeps the login flag and the status labels in step. Logging out also clears the screen
        /// name, but logging in does not set it, so callers set ScreenNameLabel first.
        /// </summary>
        private void loginState(bool ok)
        {
            if (ok)
            {
                login = true;
                StatusLabel.Text = "Status: Login OK";
                StatusLabel.ForeColor = Color.DarkGreen;
            }
            else
            {
                login = false;
                ScreenNameLabel.Text = "";
                StatusLabel.Text = "Status: Logout";
                StatusLabel.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Logs in only when the terms are accepted. The AgreeCheck call also loads config, which
        /// GetMyScreenName needs for the token and the base URL.
        /// </summary>
        private void startupLogin()
        {
            if (!AgreeCheck())
            {
                return;
            }
            try
            {
                // Blocks the UI thread until the /i request ends or times out after 15 seconds.
                // Any failure, such as an HTTP error status, a network error or a bad token,
                // reaches the catch as an AggregateException and leaves the state logged out.
                string screenName = GetMyScreenName().Result;
                ScreenNameLabel.Text = "ID: @" + screenName;
                loginState(ok: true);
            }
            catch (Exception)
            {
                loginState(ok: false);
            }
        }

        /// <summary>
        /// Writes the answer to one command into response.json beside the executable, replacing any
        /// earlier answer, as UTF-8 without a byte order mark. The text is wrapped in a one-element
        /// array so readers get the same shape as from makeResponseArry. The sequence echoes the
        /// command's number so the caller can match an answer to its request; with a default
        /// command it is 0.
        /// </summary>
        private void makeResponse(CommandStruct cmd, bool successed, string text, string exception)
        {
            string path = Application.StartupPath + "\\response.json";
            ResponseStruct response = default(ResponseStruct);
            response.successed = successed;
            response.text = new string[1] { text };
            response.exception = exception;
            response.sequence = cmd.sequence;
            File.WriteAllText(path, JsonConvert.SerializeObject(response), new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
        }

        /// <summary>
        /// Same as makeResponse but passes a whole array, with one element per timeline line or
        /// version field.
        /// </summary>
        private void makeResponseArry(CommandStruct cmd, bool successed, string[] text, string exception)
        {
            string path = Application.StartupPath + "\\response.json";
            ResponseStruct response = new ResponseStruct
            {
                successed = successed,
                text = text,
                exception = exception,
                sequence = cmd.sequence
            };
            File.WriteAllText(path, JsonConvert.SerializeObject(response), new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
        }

        /// <summary>
        /// Every early return carries empty strings. A downloaded result carries only what its JSON
        /// holds, with null for any string key that is absent.
        /// </summary>
        private VersionInfoStruct getVersionInfo()
        {
            VersionInfoStruct result = default(VersionInfoStruct);
            result.valid = false;
            result.current = "";
            result.VaNiiMenu = "";
            result.exception = "";
            // The network check is skipped until the terms are accepted.
            if (!AgreeCheck())
            {
                result.exception = "Not Agree";
                return result;
            }
            try
            {
                using (WebClient webClient = new WebClient())
                {
                    webClient.Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
                    // On success, valid is whatever the downloaded JSON says. If the key is absent it
                    // stays false, and the result is treated as a failed check.
                    // VANII_UPDATE_INFO_URI, when set, points the check at another server.
                    string uri = Environment.GetEnvironmentVariable("VANII_UPDATE_INFO_URI") ?? UPDATE_INFO_URI;
                    // DownloadData followed by an explicit UTF-8 decode reads the body as UTF-8
                    // whatever charset the server declares. A download error or a JSON error goes
                    // to the catch below.
                    return JsonConvert.DeserializeObject<VersionInfoStruct>(new UTF8Encoding(encoderShouldEmitUTF8Identifier: false).GetString(webClient.DownloadData(uri)));
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept; a timeout or a 404, for example, becomes its text in
                // the error dialog or in the command response.
                result.exception = ex.Message;
                return result;
            }
        }

        /// <summary>
        /// Handles one command per run. It returns false only when the first argument is missing or
        /// is not "command"; every other path writes response.json, closes the form and returns
        /// true. The checks run in this order: command.json exists, it parses, the terms are
        /// accepted, "version" is answered, and then login is required for all other commands.
        /// </summary>
        private bool processCommand()
        {
            string path = Application.StartupPath + "\\command.json";
            if (Environment.GetCommandLineArgs().Length < 2)
            {
                return false;
            }
            if (Environment.GetCommandLineArgs()[1] != "command")
            {
                return false;
            }
            if (!File.Exists(path))
            {
                // No command was read, so the response carries sequence 0.
                makeResponse(default(CommandStruct), successed: false, "Exception", "File not found");
                Close();
                return true;
            }
            // These defaults are kept for the parse-error response, which then reports sequence 0.
            CommandStruct cmd = default(CommandStruct);
            cmd.command = null;
            cmd.imagePath = null;
            cmd.sequence = 0;
            cmd.status = "";
            try
            {
                cmd = JsonConvert.DeserializeObject<CommandStruct>(File.ReadAllText(path, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)));
            }
            catch (Exception ex)
            {
                // Here the message goes in text and the fixed label in exception, the other way
                // round from the other error responses.
                makeResponse(cmd, successed: false, ex.Message, "Command json parse error");
                Close();
                return true;
            }
            if (!AgreeCheck())
            {
                makeResponse(cmd, successed: false, "Exception", "Not Agree");
                Close();
                return true;
            }
            // Answered before the login check, so a caller can query versions without a valid
            // token. On success the text holds three items in order: the VaNiiMenu value, the
            // published version and this program's VersionLabel text.
            if (cmd.command == "version")
            {
                VersionInfoStruct versionInfoStruct = getVersionInfo();
                if (versionInfoStruct.valid)
                {
                    makeResponseArry(cmd, successed: true, new string[3]
                    {
                        versionInfoStruct.VaNiiMenu,
                        versionInfoStruct.current,
                        VersionLabel.Text
                    }, "");
                }
                else
                {
                    makeResponse(cmd, successed: false, "Exception", versionInfoStruct.exception);
                }
                Close();
                return true;
            }
            // startupLogin ran before this method, so login shows whether the /i call succeeded
            // with the current token.
            if (!login)
            {
                makeResponse(cmd, successed: false, "Exception", "Logout");
                Close();
                return true;
            }
            switch (cmd.command)
            {
                case "update":
                    try
                    {
                        // A null file id makes CreateNote post text only. With uploadOnlyDontPost
                        // set, nothing is posted, yet the response still says OK.
                        CreateNote(cmd.status, null).Wait();
                    }
                    catch (Exception ex)
                    {
                        // exceptionString holds the server's error body when the server answered
                        // with an error status. For a network failure it is empty, and only the
                        // exception message follows the newline.
                        makeResponse(cmd, successed: false, "Exception", exceptionString + "\n" + ex.Message);
                        break;
                    }
                    // The response is written before Form3 opens, so a caller reading
                    // response.json does not wait for the dialog to close.
                    makeResponse(cmd, successed: true, "OK", "");
                    form3 = new Form3();
                    form3.ShowDialog();
                    break;
                case "updateWithImage":
                    try
                    {
                        // The upload must finish first because the note refers to the returned
                        // drive file id; if the upload fails, no note is created. CreateNote
                        // resets exceptionString, so a posting error replaces any upload detail.
                        string fileid = UploadImage(cmd.imagePath).Result;
                        CreateNote(cmd.status, fileid).Wait();
                    }
                    catch (Exception ex)
                    {
                        makeResponse(cmd, successed: false, "Exception", exceptionString + "\n" + ex.Message);
                        break;
                    }
                    makeResponse(cmd, successed: true, "OK", "");
                    form3 = new Form3();
                    form3.ShowDialog();
                    break;
                case "home":
                    {
                        List<string> list;
                        try
                        {
                            // Each element of the response array is one note, formatted by
                            // GetTimeline.
                            list = GetTimeline("/notes/timeline").Result;
                        }
                        catch (Exception ex)
                        {
                            makeResponse(cmd, successed: false, "Exception", exceptionString + "\n" + ex.Message);
                            break;
                        }
                        makeResponseArry(cmd, successed: true, list.ToArray(), "");
                        break;
                    }
                case "reply":
                    {
                        List<string> list;
                        try
                        {
                            // Returns only mentions, replies and quotes, formatted like timeline
                            // lines.
                            list = GetNotification().Result;
                        }
                        catch (Exception ex)
                        {
                            makeResponse(cmd, successed: false, "Exception", exceptionString + "\n" + ex.Message);
                            break;
                        }
                        makeResponseArry(cmd, successed: true, list.ToArray(), "");
                        break;
                    }
                case "echo":
                    // Returns status as the text and imagePath in the exception slot, so a caller
                    // can test the file exchange without touching the network.
                    makeResponse(cmd, successed: true, cmd.status, cmd.imagePath);
                    break;
                default:
                    // An unknown or missing command name gets this fixed error.
                    makeResponse(cmd, successed: false, "Command Error", "");
                    break;
            }
            Close();
            return true;
        }

        /// <summary>
        /// Shows the terms dialog again on request; the agreement itself is read from config.json
        /// by AgreeCheck.
        /// </summary>
        private void TermButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Please read and agree once more.\r\n再度読み同意してください。", "VaNiiTweetHelper", MessageBoxButtons.OK, MessageBoxIcon.None);
            form2 = new Form2();
            form2.ShowDialog();
        }

        private void VersionLabel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Manual check of reading. Shows the home timeline lines, separated by newlines, in one
        /// message box. On error it shows the server body, if any, followed by the exception
        /// message.
        /// </summary>
        private void ReadTestButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> result = GetTimeline("/notes/timeline").Result;
                MessageBox.Show(string.Join("\n", result));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + exceptionString + ex.Message);
            }
        }

        /// <summary>
        /// Manual check of posting. Uploads MisskeyTest.png, resolved against the current working
        /// directory, then posts a note with that image and the current local time, so the user can
        /// see which visibility and other settings take effect.
        /// </summary>
        private void WriteTestButton_Click(object sender, EventArgs e)
        {
            try
            {
                string fileid = UploadImage("MisskeyTest.png").Result;
                CreateNote("画像投稿test from VaNiiTweetHelperForMisskey\n意図した公開範囲や状態になっているかなどを確認してください。\n" + DateTime.Now, fileid).Wait();
                MessageBox.Show("OK. File:" + fileid);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + exceptionString + ex.Message);
            }
        }

        /// <summary>
        /// Calls /i with the token from config and returns the account's username; config must
        /// already be loaded by AgreeCheck. ConfigureAwait(false) lets the continuations run on the
        /// thread pool, which matters because the callers block the UI thread with .Result.
        /// </summary>
        private async Task<string> GetMyScreenName()
        {
            exceptionString = "";
            StringContent httpContent = new StringContent(JsonConvert.SerializeObject(new AccessTokenOnly
            {
                i = config.accessToken
            }), Encoding.UTF8, "application/json");
            Console.WriteLine("API Call...");
            using (HttpResponseMessage responce = await client.PostAsync(config.baseUrl + "/i", httpContent).ConfigureAwait(continueOnCapturedContext: false))
            {
                Console.WriteLine(responce.StatusCode);
                dynamic resultJson = JsonConvert.DeserializeObject<dynamic>(await responce.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
                Console.WriteLine(resultJson);
                // The body is parsed before the status check so that an error response's JSON can
                // become both exceptionString and the exception message. A body that is not JSON
                // fails in the parse above instead.
                if (responce.StatusCode != HttpStatusCode.OK)
                {
                    exceptionString = resultJson.ToString();
                    throw new Exception(resultJson.ToString());
                }
                return resultJson.Value<string>("username");
            }
        }

        /// <summary>
        /// Posts a note to /notes/create with visibility, cw and localOnly taken from config. When
        /// uploadOnlyDontPost is set it returns without sending any request, so callers treat the
        /// post as done.
        /// </summary>
        private async Task CreateNote(string text, string fileid)
        {
            exceptionString = "";
            if (config.uploadOnlyDontPost)
            {
                return;
            }
            string json = JsonConvert.SerializeObject(new TextNote
            {
                i = config.accessToken,
                visibility = config.visibility,
                text = text,
                cw = config.cw,
                localOnly = config.localOnly
            });
            // A non-empty file id switches to the body with fileIds, which holds exactly that one
            // id; a null or empty id keeps the text-only body. A null cw is written as null, since
            // both note classes use the default serializer settings.
            if (!string.IsNullOrEmpty(fileid))
            {
                json = JsonConvert.SerializeObject(new ImagetNote
                {
                    i = config.accessToken,
                    visibility = config.visibility,
                    text = text,
                    fileIds = new string[1] { fileid },
                    cw = config.cw,
                    localOnly = config.localOnly
                });
            }
            StringContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");
            Console.WriteLine("API Call...");
            using (HttpResponseMessage responce = await client.PostAsync(config.baseUrl + "/notes/create", httpContent).ConfigureAwait(continueOnCapturedContext: false))
            {
                Console.WriteLine(responce.StatusCode);
                dynamic resultJson = JsonConvert.DeserializeObject<dynamic>(await responce.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
                Console.WriteLine(resultJson);
                if (responce.StatusCode != HttpStatusCode.OK)
                {
                    exceptionString = resultJson.ToString();
                    throw new Exception(resultJson.ToString());
                }
            }
        }

        /// <summary>
        /// Uploads a local image to the drive and returns the new file's id. The multipart body has
        /// three parts: i (the token), file (the bytes) and name (the file name).
        /// </summary>
        private async Task<string> UploadImage(string path)
        {
            exceptionString = "";
            MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
            string mediaType = "image/jpeg";
            // Only a .png extension, in any letter case, is labelled image/png; for example,
            // "a.PNG" matches. Every other extension, including .gif or none at all, is sent as
            // image/jpeg.
            if (Path.GetExtension(path).ToLower() == ".png")
            {
                mediaType = "image/png";
            }
            StringContent stringContent = new StringContent(config.accessToken, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            stringContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data");
            stringContent.Headers.ContentDisposition.Name = "i";
            multipartFormDataContent.Add(stringContent);
            // The whole file is read into memory, and a missing file throws here before any
            // request is sent.
            ByteArrayContent byteArrayContent = new ByteArrayContent(File.ReadAllBytes(path));
            byteArrayContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data");
            byteArrayContent.Headers.ContentDisposition.Name = "file";
            byteArrayContent.Headers.ContentDisposition.FileName = Path.GetFileName(path);
            byteArrayContent.Headers.ContentType = new MediaTypeHeaderValue(mediaType);
            multipartFormDataContent.Add(byteArrayContent);
            StringContent nameContent = new StringContent(Path.GetFileName(path), new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            nameContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data");
            nameContent.Headers.ContentDisposition.Name = "name";
            multipartFormDataContent.Add(nameContent);
            Console.WriteLine("API Call...");
            using (HttpResponseMessage responce = await client.PostAsync(config.baseUrl + "/drive/files/create", multipartFormDataContent).ConfigureAwait(continueOnCapturedContext: false))
            {
                Console.WriteLine(responce.StatusCode);
                dynamic resultJson = JsonConvert.DeserializeObject<dynamic>(await responce.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
                Console.WriteLine(resultJson);
                // Both 200 and 201 count as success for this endpoint, while the other calls
                // accept only 200.
                if (responce.StatusCode != HttpStatusCode.OK && responce.StatusCode != HttpStatusCode.Created)
                {
                    exceptionString = resultJson.ToString();
                    throw new Exception(resultJson.ToString());
                }
                return (resultJson as JContainer).Value<string>("id");
            }
        }

        /// <summary>
        /// Posts the token to the given endpoint and turns the returned array of notes into display
        /// lines. Each line holds the username, a full-width space, the local creation time, a
        /// newline and the text.
        /// </summary>
        private async Task<List<string>> GetTimeline(string endpoint)
        {
            exceptionString = "";
            StringContent httpContent = new StringContent("{\"i\":\"" + config.accessToken + "\"}", Encoding.UTF8, "application/json");
            Console.WriteLine("API Call...");
            using (HttpResponseMessage responce = await client.PostAsync(config.baseUrl + endpoint, httpContent).ConfigureAwait(continueOnCapturedContext: false))
            {
                Console.WriteLine(responce.StatusCode);
                dynamic resultJson = JsonConvert.DeserializeObject<dynamic>(await responce.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
                if (responce.StatusCode != HttpStatusCode.OK)
                {
                    exceptionString = resultJson.ToString();
                    throw new Exception(resultJson.ToString());
                }
                List<string> list = new List<string>();
                foreach (JToken item in resultJson as JArray)
                {
                    string text = item.Value<string>("text");
                    // The line starts with the author of the outer note, not the author of the
                    // renoted note.
                    string userName = item.Value<JContainer>("user").Value<string>("username");
                    // A note with null text and a renote is treated as a renote, and the line is
                    // built from the inner note, e.g. "RT(@bob):hello". If the renote's own text is
                    // also null, the line ends with "RT(@bob):". A note with neither (an image-only
                    // post) keeps an empty text.
                    JContainer renote = item.Value<JContainer>("renote");
                    if (text == null && renote != null)
                    {
                        string renoteUserName = renote.Value<JContainer>("user").Value<string>("username");
                        text = "RT(@" + renoteUserName + "):" + renote.Value<string>("text");
                    }
                    // createdAt is read as UTC and shifted to Tokyo Standard Time, which is UTC+9;
                    // for example, 03:00 UTC shows as 12:00. The text form of the time follows the
                    // machine's current culture.
                    DateTime dateTime = TimeZoneInfo.ConvertTimeFromUtc(item.Value<DateTime>("createdAt"), TimeZoneInfo.FindSystemTimeZoneById("Tokyo Standard Time"));
                    string line = userName + "\u3000" + dateTime + "\n" + text;
                    list.Add(line);
                }
                return list;
            }
        }

        /// <summary>
        /// Reads mention, reply and quote notifications and formats each one as GetTimeline does.
        /// The user and createdAt come from the notification, and the text comes from its note.
        /// </summary>
        private async Task<List<string>> GetNotification()
        {
            exceptionString = "";
            StringContent httpContent = new StringContent("{\"i\":\"" + config.accessToken + "\",\"includeTypes\": [\"mention\",\"reply\",\"quote\"]}", Encoding.UTF8, "application/json");
            Console.WriteLine("API Call...");
            using (HttpResponseMessage responce = await client.PostAsync(config.baseUrl + "/i/notifications", httpContent).ConfigureAwait(continueOnCapturedContext: false))
            {
                Console.WriteLine(responce.StatusCode);
                dynamic resultJson = JsonConvert.DeserializeObject<dynamic>(await responce.Content.ReadAsStringAsync().ConfigureAwait(continueOnCapturedContext: false));
                if (responce.StatusCode != HttpStatusCode.OK)
                {
                    exceptionString = resultJson.ToString();
                    throw new Exception(resultJson.ToString());
                }
                List<string> list = new List<string>();
                foreach (JToken item in resultJson as JArray)
                {
                    string text = item.Value<JContainer>("note").Value<string>("text");
                    string userName = item.Value<JContainer>("user").Value<string>("username");
                    // The renoted note sits in the notification's "note", as GetTimeline
                    // reads it from the note itself.
                    JContainer renote = item.Value<JContainer>("note").Value<JContainer>("renote");
                    if (text == null && renote != null)
                    {
                        string renoteUserName = renote.Value<JContainer>("user").Value<string>("username");
                        text = "RT(@" + renoteUserName + "):" + renote.Value<string>("text");
                    }
                    // This is the notification's time, which need not match the time of its note.
                    DateTime dateTime = TimeZoneInfo.ConvertTimeFromUtc(item.Value<DateTime>("createdAt"), TimeZoneInfo.FindSystemTimeZoneById("Tokyo Standard Time"));
                    string line = userName + "\u3000" + dateTime + "\n" + text;
                    list.Add(line);
                }
                return list;
            }
        }

        /// <summary>
        /// Loads config.json from beside the executable into config on every call and returns the
        /// terms-agreement flag. When the file is missing, it first writes a default one whose
        /// agreement flag is false. A first run therefore reports "not agreed" and leaves a
        /// template for the user to fill in.
        /// </summary>
        private bool AgreeCheck()
        {
            string path = Application.StartupPath + "\\config.json";
            if (!File.Exists(path))
            {
                config = new JsonConfig();
                File.WriteAllText(path, JsonConvert.SerializeObject(config), new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            }
            string value = File.ReadAllText(path, new UTF8Encoding(encoderShouldEmitUTF8Identifier: false));
            // Keys absent from the file keep JsonConfig's field initializers; for example, a file
            // without baseUrl still gets the default API base.
            config = JsonConvert.DeserializeObject<JsonConfig>(value);
            return config.isTermAgree_v0_03m;
        }
    }
}
