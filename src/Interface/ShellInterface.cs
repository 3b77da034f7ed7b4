/*
 * Gives the shell's services to callers through one lazily created ShellInstance, which implements
 * IShellService. Most members forward to shell utilities, the extension service, image lists and
 * the message log in Globals. AiPromptRequest posts a prompt to a completions endpoint and records
 * token usage in a Tokens table, creating the table first if needed. It then splits code and notes
 * out of the reply. Validate and Validate2 run a trial check that keeps an email and a
 * "platform|temp|date" key in the registry, asks the user for an email and looks up or creates a
 * user record on a remote site.
 */
using ExtensionInterfaces;
using Microsoft.CSharp.RuntimeBinder;
using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using UI.Forms;

namespace Interface
{
    public static class ShellService
    {
        /// <summary>
        /// Holds the shared instance. It is created on the first read of Instance and reused
        /// afterwards.
        /// </summary>
        private static ShellInstance _shellInstance;
        public static ShellInstance Instance
        {
            get
            {
                if (_shellInstance == null)
                {
                    _shellInstance = new ShellInstance();
                }
                return _shellInstance;
            }
        }
    }
    public class ShellInstance : ShellInterface.IShellService
    {
        public bool CloseSystem(bool quiet = false)
        {
            return Shell.Classes.Utilities.CloseSystem(quiet);
        }
        public void PinOutput(bool close)
        {
            Shell.Classes.Utilities.PinOutput(close);
        }
        public bool Interpreter(string[] lines, bool silent = false)
        {
            // Each call builds a new interpreter over the given lines and returns its Run result.
            return (new Shell.Main.Classes.Drawing.Scripting.Interpreter(lines, silent).Run());
        }
        /// <summary>
        /// Returns what the extension service gives for the name. The element factory treats a null
        /// result as meaning no extension is registered.
        /// </summary>
        public T GetExtension<T>(string name)
        {
            return Shell.Classes.ExtensionService.Get<T>(name);
        }
        public bool ExtensionExists(string name)
        {
            return Shell.Classes.ExtensionService.Contains(name);
        }
        public string Culture
        {
            get { return Globals.Active.Culture; }
        }
        public void SaveAllDrawings()
        {
            Shell.Classes.Drawing.DrawingUtil.SaveAll();
        }
        public void RemoveSystem(string name, string guid)
        {
            Shell.Classes.Utilities.RemoveSystem(Globals.Active.PlatformService, name, guid);
        }
        public System.Resources.ResourceManager ResourceManager
        {
            get { return Shell.Resources.Images.ResourceManager; }
        }
        public System.Drawing.Image Refresh
        {
            get { return Shell.Resources.Images.refresh; }
        }
        public int BuildNumber
        {
            get
            {
                // Gives 0 when no system is selected. The two properties below give an empty
                // string in that case.
                return Globals.Active.SelectedSystem != null ? Globals.Active.SelectedSystem.BuildNumber : 0;
            }
        }
        public string SelectedSystemName
        {
            get
            {
                return Globals.Active.SelectedSystem != null ? Globals.Active.SelectedSystem.Name : "";
            }
        }
        public string SelectedSystemGuid
        {
            get
            {
                return Globals.Active.SelectedSystem != null ? Globals.Active.SelectedSystem.ElementGuid : "";
            }
        }
        public System.Windows.Forms.ImageList FlagImageList
        {
            get { return Globals.Images.FlagImageList; }
        }
        public System.Windows.Forms.ImageList Get(string[] icons)
        {
            return Globals.Images.Get(icons);
        }
        public System.Drawing.Image Get(string icon)
        {
            return Globals.Images.Get(icon);
        }
        public System.Drawing.Icon GetIcon(string icon)
        {
            return Globals.Images.GetIcon(icon);
        }
        public Nevron.UI.WinForm.Controls.NTreeNode GetParentNode(string imageName, System.Collections.ArrayList list, ref Nevron.UI.WinForm.Controls.NTreeViewEx treeview)
        {
            return Shell.Classes.Tree.TreeUtil.GetParentNode(imageName, list, ref treeview);
        }
        public void LoadSystem(string guid)
        {
            Shell.Classes.Utilities.LoadSystem(Globals.Active.PlatformService, guid);
        }
        public void LoadSystem(string name, object system)
        {
            Shell.Classes.Utilities.LoadSystem(Globals.Active.PlatformService, name, null, true);
        }
        public void Log(Exception ex)
        {
            Globals.Message.Log(ex);
        }
        public void Log(string type, string message, string source)
        {
            Globals.Message.Log(type, message, source);
        }
        private void Log(Globals.MessageType type, string message, string source)
        {
            Globals.Message.Log(type, message, source);
        }
        /// <summary>
        /// Maps the type text to a message type without regard to case. "error"/"builderror" give
        /// Error, "warning"/"buildwarning" give Warning, "success"/"buildsuccess" give
        /// BuildSuccess, and anything else stays Info. For example, "BuildWarning" becomes
        /// "buildwarning", which gives Warning. The type argument must not be null, because ToLower
        /// is called on it.
        /// </summary>
        public void Log(string type, string message)
        {
            Globals.MessageType mtype = Globals.MessageType.Info;
            switch (type.ToLower())
            {
                case "error":
                case "builderror":
                    mtype = Globals.MessageType.Error;
                    break;
                case "warning":
                case "buildwarning":
                    mtype = Globals.MessageType.Warning;
                    break;
                case "success":
                case "buildsuccess":
                    mtype = Globals.MessageType.BuildSuccess;
                    break;
            }

            Globals.Message.Log(mtype, message);
        }
        public void Log(string message)
        {
            Globals.Message.Log(message);
        }
        /// <summary>
        /// Blocks on .Result to wait for the post and the read. Success returns the first choice's
        /// text; any exception returns its message instead, so the caller gets a string either way.
        /// </summary>
        public string AiRequest(string prompt)
        {
            string result = string.Empty;
            try
            {
                var request = new { prompt = prompt, model = "gpt-4o-mini", max_tokens = 1000 };
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer YOUR_OPENAI_API_KEY");

                    HttpResponseMessage apiResponse = client.PostAsync("https://api.openai.com/v1/completions", 
                        new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json")).Result;
                    string res = apiResponse.Content.ReadAsStringAsync().Result;
                    var data = JsonConvert.DeserializeObject<dynamic>(res);
                    // The response is read through dynamic binding. If the reply has no choices,
                    // the access throws and the catch returns the exception message.
                    result = data.choices[0].text;
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Status starts true and becomes false on a non-success HTTP status, on a reply with no
        /// choices, or on any exception; ErrorMessage then holds the body or the exception text. On
        /// success the raw body is kept in Response, the first choice's text in ChoiceText and the
        /// total tokens in Cost. Token usage is saved before the code is extracted.
        /// </summary>
        public ShellInterface.AiResponse AiPromptRequest(ShellInterface.AiRequest request)
        {
            ShellInterface.AiResponse response = new ShellInterface.AiResponse() { Prompt = request.Prompt, Model = request.Model, Status = true };

            try
            {
                var invokeRequest = new { prompt = request.Prompt, model = request.Model, max_tokens = 1000 };
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer YOUR_OPENAI_API_KEY");

                    HttpResponseMessage apiResponse = client.PostAsync("https://api.openai.com/v1/completions", 
                        new StringContent(JsonConvert.SerializeObject(invokeRequest), Encoding.UTF8, "application/json")).Result;

                    response.StatusCode = apiResponse.StatusCode;
                    if (!apiResponse.IsSuccessStatusCode)
                    {
                        response.Status = false;
                        response.ErrorMessage = apiResponse.Content.ReadAsStringAsync().Result;
                        return response;
                    }

                    response.Response = apiResponse.Content.ReadAsStringAsync().Result;
                    // An empty body deserializes to null, so it is handled by the check below.
                    ShellInterface.ChatCompletionResponse resp = JsonConvert.DeserializeObject<ShellInterface.ChatCompletionResponse>(response.Response);
                    if (resp == null || resp.Choices == null || resp.Choices.Count == 0)
                    {
                        response.Status = false;
                        response.ErrorMessage = "No choices returned in response.";
                        return response;
                    }

                    response.Model = resp.Model;
                    response.Cost = resp.Usage?.Total_Tokens;
                    response.ChoiceText = resp.Choices[0].text;
                    // The system name is null when nothing is selected. Usage may also be null;
                    // SaveTokens then fails while building its insert and only logs the error, so
                    // this request still succeeds.
                    SaveTokens(Globals.Active.SelectedSystem?.Name, resp.Model, resp.Usage);
                    // Extraction runs after the token row is saved, so a failure here still leaves
                    // the usage recorded.
                    PopulateAiResponse(response);
                }
            }
            catch (Exception ex)
            {
                response.Status = false;
                response.ErrorMessage = ex.Message;
                return response;
            }
            return response;
        }

        /// <summary>
        /// The platform name from GetPlatform loses every "MT", so "MT5" becomes "5" and the fence
        /// tag becomes "```mql5". When that tag is present, the text after it up to the next
        /// closing fence is the code. A "//" comment on the code's first line moves into Note and
        /// Comments, and any text after the fence is added to Note. Without the tag, the whole
        /// reply is taken as code with comment-closing tokens removed. Blank lines are stripped
        /// last in both cases.
        /// </summary>
        private void PopulateAiResponse(ShellInterface.AiResponse response)
        {
            try
            {
                string platform = Globals.Active.PlatformService.GetPlatform().Replace("MT", "").Trim();

                string mqlTag = "```mql" + platform;
                string closeTag = "```";

                if (!string.IsNullOrEmpty(response.ChoiceText))
                {
                    if (response.ChoiceText.Contains(mqlTag))
                    {
                        // split[1] is the text after the first tag. Text after any later tag sits
                        // in later elements and is not read.
                        string[] split = response.ChoiceText.Split(new string[] { mqlTag }, StringSplitOptions.None);

                        if (split.Length >= 2)
                        {
                            string[] code = split[1].Split(new string[] { closeTag }, StringSplitOptions.None);
                            // Split always returns at least one element, so code[0] is always
                            // present.
                            if (code.Length >= 1)
                            {
                                response.Code = code[0].Trim();
                                // look for a comment block at the start
                                int ix1 = response.Code.IndexOf("//");
                                if (ix1 >= 0) 
                                {
                                    // now look for the next line
                                    int ix2 = response.Code.IndexOf("\n");
                                    if (ix2 > 0)
                                    {
                                        if (ix2 > ix1)
                                        {
                                            response.Note = response.Code.Substring(ix1, ix2 - ix1) + Environment.NewLine;
                                            response.Comments = response.Note;
                                            response.Code = response.Code.Substring(ix2).Trim();
                                        }
                                    }
                                }
                                response.Code = response.Code.Replace("\n",Environment.NewLine).Trim();
                                // Text after the closing fence, such as an explanation, is trimmed
                                // and added to whatever Note already holds.
                                if (code.Length >= 2) response.Note += code[1].Trim();
                            }
                        }
                    }
                    else
                    {
                        //assume all code
                        response.Code = response.ChoiceText.Trim();
                        response.Code = response.Code.Replace("**/","");
                        response.Code = response.Code.Replace("*/", "");
                        response.Code = response.Code.Replace("*\\", "");
                    }
                }
                // In multiline mode, this removes each line that holds only whitespace, together
                // with the line breaks that follow it. If ChoiceText was empty, Code keeps the
                // value it had before this method.
                response.Code = Regex.Replace(response.Code, @"^\s+$[\r\n]*", string.Empty, RegexOptions.Multiline);
            }
            catch (Exception ex)
            {
                Log(ex);
                response.Status = false;
                response.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Queries information_schema for a dbo table named Tokens. The CREATE runs only when the
        /// query returns a result table with zero rows. Failures are logged, not rethrown, so
        /// SaveTokens still tries its insert.
        /// </summary>
        private void CreateTokenTable()
        {
            //see if table exists
            try
            {
                string existsSql = "SELECT TABLE_NAME FROM information_schema.tables WHERE table_schema = 'dbo' AND table_name = 'Tokens'";

                string sql = "CREATE TABLE Tokens ( Date     VARCHAR(512), Platform      VARCHAR(512)," +
                    "System      VARCHAR(512), Model      VARCHAR(512), PromptTokens INT, CompletionTokens INT, TotalTokens INT )";

                DataSet ds = Shell.Classes.Utilities.ExecuteSqlQuery(existsSql, TokenConnectionString);
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        int result = Shell.Classes.Utilities.ExecuteSql(sql, TokenConnectionString);
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        /// <summary>
        /// Runs after every successful AI reply and adds one row per call. In each text value, a
        /// single quote is doubled so it stays inside its SQL literal; for example, a'b becomes
        /// a''b. A null value interpolates as empty text, which gives ''.
        /// </summary>
        public void SaveTokens(string system, string model, ShellInterface.Usage usage)
        {
            try
            {
                CreateTokenTable();
                string platform = Globals.Active.PlatformService.GetPlatform();
                string safePlatform = platform == null ? null : platform.Replace("'", "''");
                string safeSystem = system == null ? null : system.Replace("'", "''");
                string safeModel = model == null ? null : model.Replace("'", "''");
                // The date is written with DateTime.Now.ToString() in the current culture, into a
                // VARCHAR column. The three token counts go in unquoted, so a null usage throws
                // here and the error is only logged.
                string sql = $"INSERT INTO Tokens\r\n(Date,Platform,System,Model,PromptTokens,CompletionTokens,TotalTokens)\r\nVALUES\r\n(\r\n'{DateTime.Now.ToString()}',\r\n'{safePlatform}',\r\n'{safeSystem}',\r\n'{safeModel}',\r\n{usage.Prompt_Tokens},\r\n{usage.Completion_Tokens},\r\n{usage.Total_Tokens}\r\n)";

                Shell.Classes.Utilities.ExecuteSql(sql, TokenConnectionString);
                // Runs after every insert so that the total covers the new row.
                SaveTotal();
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }
        /// <summary>
        /// Adds up TotalTokens over every row of the table named "Table" in the GetTokens result,
        /// skipping null values. Field&lt;int&gt; needs the column to be an int, as CREATE TABLE
        /// defines it. When GetTokens returns null, nothing is computed.
        /// </summary>
        public void SaveTotal()
        {
            try
            {
                DataSet ds = GetTokens();
                if (ds != null)
                {
                    DataTable table = ds.Tables["Table"];
                    int totalTokenSum = table.AsEnumerable()
                        .Where(row => !row.IsNull("TotalTokens"))  // Ensure TotalTokens is not null
                        .Sum(row => row.Field<int>("TotalTokens"));
                }
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }
        /// <summary>
        /// The MT5 setting is chosen only when the platform is "MT5" in any letter case; every
        /// other value uses the default connection string. A null platform throws on ToUpper.
        /// </summary>
        private string TokenConnectionString
        {
            get
            {
                //get platform
                string platform = Globals.Active.PlatformService.GetPlatform();
                if (platform.ToUpper() == "MT5") return Shell.Properties.Settings.Default.dalsafen_configurationConnectionStringMT5;
                else return Shell.Properties.Settings.Default.dalsafen_configurationConnectionString;
            }
        }
        /// <summary>
        /// Gives null when the query fails with ExecutionFailureException. Any other exception is
        /// logged and also gives null, because ds is never assigned.
        /// </summary>
        public DataSet GetTokens()
        {
            DataSet ds = null;
            try
            {
                ds = Shell.Classes.Utilities.ExecuteSqlQuery("SELECT * FROM Tokens", TokenConnectionString);
            }
            catch (Microsoft.SqlServer.Management.Common.ExecutionFailureException)
            {
                return null;
            }
            catch (Exception ex)
            {
                Log(ex);
            }
            return ds;
        }
        public void ShowHelp(string text)
        {
            Globals.Active.ShowHelp(""); 
        }
        /// <summary>
        /// Selects the task list before focusing it, which brings the errors and warnings list
        /// forward.
        /// </summary>
        public void FocusErrorAndWarnings()
        {
            Globals.Forms.TaskListListView.Select();
            Globals.Forms.TaskListListView.Focus();
        }

        /// <summary>
        /// Empty values are replaced by placeholders, then one line is logged in the form
        /// email=count:machine:email&amp;action=...&amp;data=... The counter is static and goes up
        /// on every call, so for example the first call from machine M with email x logs
        /// "email=1:M:x&amp;action=...". Exceptions are logged rather than thrown.
        /// </summary>
        public void DataLog(string email, string action, string data)
        {
            try
            {
                if (string.IsNullOrEmpty(email)) email = "unknown";
                if (string.IsNullOrEmpty(action)) action = "unknown action";
                if (string.IsNullOrEmpty(data)) data = "no data";
                string machine = Environment.MachineName;
                string user = $"{_count}:{machine}:{email}";
                _count++;
                Log("email=" + user + "&action=" + action + "&data=" + data);
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        /// <summary>
        /// ok starts false and ends true only in these cases: a newly entered email starts a trial
        /// that ends five days from now; a stored key whose date has not yet passed; or an expired
        /// trial whose remote status date has year 9999, which renews the key 1000 years ahead. A
        /// key with fewer than three '|' parts leaves ok false.
        /// </summary>
        public void Validate(ref bool ok,string platform)
        {
            try
            {
                ok = false;
                // there is a five day trial period per platform
                string email = Shell.vRegistry.GetEmail();
                DataLog(email, "Start IE-EA Builder", platform);
                if (string.IsNullOrEmpty(email))
                {
                    form_EnterValue form = new form_EnterValue(this, Globals.Active.PlatformService, "Enter Email", null, 275);
                    var dialogResult = form.ShowDialog();
                    string value = form.Value;
                    DataLog(value, "User entered email", platform);
                    if (dialogResult == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(value))
                    {
                        DataLog(value, "User clicked OK", platform);
                        //save email in registry
                        Shell.vRegistry.SetEmail(value);

                        // set the five day trial
                        DateTime expiration = System.DateTime.Now;
                        expiration = expiration.AddDays(5); 
                        // ToShortDateString uses the current culture, and the DateTime.Parse calls
                        // below read the date back in the same culture.
                        string dt = expiration.ToShortDateString();
                        string key = platform + "|temp|" + dt;
                        Shell.vRegistry.SetKey(key);
                        DataLog(value, "Status set in reg", key);
                        ok = true;
                    }
                    else
                    {
                        // user cancelled or didn't enter an email
                        DataLog(value, "User did not enter email or canceled", platform);
                        ok = false;
                    }
                }
                else
                {
                    // email exists - see if it is expired
                    string key = Shell.vRegistry.GetKey();
                    string []parts = key.Split('|');   // platform|temp|date
                    if (parts.Length > 2)
                    {
                        var itemDate = DateTime.Parse(parts[2]);
                        if (System.DateTime.Now > itemDate)
                        {
                            DataLog(email, "Trial expired",platform);
                            // Without checkOnly, AddOrGetUser creates the user when none is found
                            // and returns today's date. A first remote lookup therefore does not
                            // return year 9999, and ok stays false.
                            string status = AddOrGetUser(email);
                            DataLog(email, "Wordpress date $" + status, platform);
                            if (!string.IsNullOrEmpty(status))
                            {
                                // An unparsable status throws here, and the catch sets ok to
                                // false.
                                if (DateTime.Parse(status).Year == 9999)
                                {
                                    //create new date far in the future
                                    DateTime expiration = System.DateTime.Now;
                                    expiration = expiration.AddYears(1000);
                                    string dt = expiration.ToShortDateString();
                                    string key1 = platform + "|temp|" + dt;
                                    Shell.vRegistry.SetKey(key1);
                                    DataLog(email, "Status set in reg from wordpress", key1);
                                    ok = true;
                                }
                                else
                                {
                                    DataLog(email, "Trial expired, Wordpress is trial", platform);
                                    ok = false;
                                }
                            }
                            else
                            {
                                DataLog(email, "Trial expired, Wordpress is trial", platform);
                                ok = false;
                            }
                        }
                        else ok = true;          //not expired - trial is valid
                    }
                    else
                    {
                        // ok stays at the false set at the start of the method.
                        DataLog(email, "Malformed status",platform);
                        DataLog(email,"In trial period",key);
                    }
                }
            }
            catch (Exception ex)
            {
                DataLog("exception", "error", ex.Message);
                Log(ex);
                ok = false;
            }
        }

        /// <summary>
        /// Unlike Validate, this ends with ok true on every path except cancelling the email prompt
        /// or an exception. When the email is already stored, the key is only logged. For a new
        /// email, an existing remote record whose date is still ahead returns at once. Otherwise
        /// the user is looked up or created, and the email and a key holding the returned status
        /// are stored.
        /// </summary>
        public void Validate2(ref bool ok, string platform)
        {
            try
            {
                string email = Shell.vRegistry.GetEmail();
                DataLog(email, "Start IE-EA Builder", platform);
                if (string.IsNullOrEmpty(email))
                {
                    form_EnterValue form = new form_EnterValue(this, Globals.Active.PlatformService, "Enter Email", null, 275);
                    var dialogResult = form.ShowDialog();
                    string value = form.Value;
                    DataLog(value, "get email from user", platform);
                    if (dialogResult == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(value))
                    {
                        string exists = AddOrGetUser(value, true);

                        // if we have a valid date that is still in the future, the user has access
                        if (!string.IsNullOrEmpty(exists))
                        {
                            // Accepts only month-day-year with hyphens and one- or two-digit
                            // parts, read with the invariant culture. A slug in any other format
                            // throws, and the catch sets ok to false.
                            DateTime statusDate = DateTime.ParseExact(exists, new string[] { "M-d-yyyy", "MM-dd-yyyy" }, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
                            if (DateTime.Now < statusDate)
                            {
                                ok = true;
                                return;
                            }
                        }
                        // Each read of _code makes a new noun-plus-number value, so key1 is never
                        // empty and the block below always runs.
                        string key1 = _code;
                        DataLog(value, "code created", key1);
                        if (!string.IsNullOrEmpty(key1))
                        {
                            string status = AddOrGetUser(value, false);
                            ok = true;
                            Shell.vRegistry.SetEmail(value);
                            // status is the existing user's slug when one was found; otherwise it
                            // is today's short date, written when the user was created.
                            string key = platform + "|temp|" + status;
                            Shell.vRegistry.SetKey(key);
                            DataLog(value, "code set in reg", key);
                        }
                    }
                    else
                    {
                        // user cancelled or didn't enter an email
                        DataLog(value, "user did not enter email",platform);
                        ok = false;
                        return;
                    }
                }
                else
                {
                    string key = Shell.vRegistry.GetKey();
                    string[] parts = key.Split('|');  
                    DataLog(email, "user exists", key);
                }
            }
            catch (Exception ex)
            {
                DataLog("exception", "error", ex.Message);
                Log(ex);
                ok = false;
                return;
            }
            ok = true;
        }

        /// <summary>
        /// Forms basic-auth credentials from the welcome page title and reads the slug of the first
        /// user that the search finds for _testUser. It uses that slug as the SMTP password, mails
        /// a newly generated _code to the given address and returns that same code.
        /// </summary>
        private string SendUserRequest(string email)
        {
            string code = "";
            string adminPassword = "";

            // build the site credentials from the welcome page title
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                string content = wc.DownloadString(_welcomeUrl);
                // Lazily captures the text of the first title element after any leading
                // whitespace, ignoring case. With no title element, Value is empty.
                code = System.Text.RegularExpressions.Regex.Match(content, @"\<title\b[^>]*\>\s*(?<Title>[\s\S]*?)\</title\>", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups["Title"].Value; ;
                // Hyphens are removed, the text is trimmed, spaces become underscores, the result
                // is lowercased and a fixed suffix is added. For example, the title "My Site -
                // Home" becomes "My Site  Home", then "My_Site__Home", then "my_site__home" plus
                // the suffix.
                code = code.Replace("-", "").Trim().Replace(" ", "_").ToLower() + @"200#";
            }

            // get the mail password from the test user
            using (HttpClient httpClient = new HttpClient())
            {
                // Encode credentials to Base64
                byte[] credentialsBytes = System.Text.Encoding.ASCII.GetBytes($"welcome:{code}");

                // Create a new AuthenticationHeaderValue with the encoded credentials
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentialsBytes));

                HttpResponseMessage visitorResponse = httpClient.GetAsync(this._userSearchUrl + this._testUser + "&_fields[]=slug").Result;
                string visitor = visitorResponse.Content.ReadAsStringAsync().Result;
                List<Slug> list = JsonConvert.DeserializeObject<List<Slug>>(visitor);
                // list[0] throws when the search returns no users.
                adminPassword = list[0].slug;

            }

            // send smtp email
            SmtpClient client = new SmtpClient(this._smtpClient, this._smtpPort)
            {
                Credentials = new System.Net.NetworkCredential(this._returnEmail, adminPassword),
                EnableSsl = true
            };
            string key = _code;
            client.Send(this._returnEmail, email, "Your priteTo access code", key);
            return key;
        }
        
        /// <summary>
        /// Searches remote users by email using the same basic-auth credentials as SendUserRequest,
        /// and returns the first match's slug, which callers read as a status date. When there is
        /// no match, checkOnly returns "". Otherwise a user is posted with the email as the
        /// username, a random password and today's short date as the slug, and that date is
        /// returned. The post's response status is not read.
        /// </summary>
        private string AddOrGetUser(string email, bool checkOnly = false)
        {
            
            string dateFive = System.DateTime.Now.ToShortDateString();
            // Set TLS 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            string code = "";
            // build the site credentials from the welcome page title
            using (System.Net.WebClient wc = new System.Net.WebClient())
            {
                string content = wc.DownloadString(this._welcomeUrl);
                code = System.Text.RegularExpressions.Regex.Match(content, @"\<title\b[^>]*\>\s*(?<Title>[\s\S]*?)\</title\>", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups["Title"].Value; ;
                code = code.Replace("-", "").Trim().Replace(" ", "_").ToLower() + @"200#";
            }

            using (HttpClient httpClient = new HttpClient())
            {
                WpUserRequest wpUser = new WpUserRequest()
                {
                    username = email,
                    password = CreateAccountPassword(),
                    email = email,
                    slug = dateFive
                };

                // Encode credentials to Base64
                byte[] credentialsBytes = System.Text.Encoding.ASCII.GetBytes($"welcome:{code}");

                // Create a new AuthenticationHeaderValue with the encoded credentials
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentialsBytes));

                // A null email becomes an empty search term, and the email is escaped for use in
                // the query string.
                HttpResponseMessage visitorResponse = httpClient.GetAsync(this._userSearchUrl + Uri.EscapeDataString(email ?? "")).Result;
                string visitor = visitorResponse.Content.ReadAsStringAsync().Result;
                List<WpUserResponse> list = JsonConvert.DeserializeObject<List<WpUserResponse>>(visitor);
                if ((list != null) && (list.Count > 0))
                {
                    // user already exists
                    return list[0].slug;
                }

                //user does not exist so there is no status date
                if (checkOnly) return "";


                string content = JsonConvert.SerializeObject(wpUser);

                StringContent stringContent = new StringContent(content, System.Text.Encoding.UTF8, "application/json");

                // send content and date
                HttpResponseMessage response = httpClient.PostAsync(this._userUrl, stringContent).Result;
            }
            return dateFive;
        }
        /// <summary>
        /// 32 random bytes encoded as Base64 give a 44-character password.
        /// </summary>
        private static string CreateAccountPassword()
        {
            using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                byte[] bytes = new byte[32];
                rng.GetBytes(bytes);
                return Convert.ToBase64String(bytes);
            }
        }
        private string _siteUrl
        {
            get { return "https://www.priteto.example/"; }
        }

        private string _welcomeUrl
        {
            get { return this._siteUrl + "welcome-user/"; }
        }
        private string _userUrl
        {
            get { return this._siteUrl + "wp-json/wp/v2/users"; }
        }

        /// <summary>
        /// The search term is added directly after "?search=" by the callers.
        /// </summary>
        private string _userSearchUrl
        {
            get { return this._userUrl + "?search="; }
        }
        private string _returnEmail
        {
            get { return "support@priteto.example"; }
        }
        private string _smtpClient
        {
            get
            {
                return "smtp.office365.com";
            }
        }
        private int _smtpPort
        {
            get
            {
                return 587;
            }
        }
        public string _testUser = "userTest5@priteto.example";
        /// <summary>
        /// Thirty words from which _code picks.
        /// </summary>
        private string[] _nouns = new string[] {"Tree", "River", "Mountain", "Book", "Chair", "Lamp", "Window", "Elephant", "Bicycle", "Cloud", "Spoon", "Castle", "Rocket", "Bridge", "Puzzle", "Mirror", "Violin", "Planet", "Feather", "Clock", "Ocean", "Jewel", "Tower", "Shadow", "Whisper", "Notebook", "Compass", "Lantern", "Rainbow", "Telescope" };

        /// <summary>
        /// Each read takes 8 new random bytes. The first four, modulo 29, pick a noun index from 0
        /// to 28; the last four, modulo 8888, plus 1111 give a number from 1111 to 9998. For
        /// example, 100 and 9000 give index 13, "Bridge", and 112 + 1111 = 1223, so the code is
        /// "Bridge1223".
        /// </summary>
        public string _code
        {
            get
            {
                using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
                {
                    byte[] bytes = new byte[8];
                    rng.GetBytes(bytes);
                    int ix1 = (int)(BitConverter.ToUInt32(bytes, 0) % (uint)(_nouns.Length - 1));
                    int ix2 = 1111 + (int)(BitConverter.ToUInt32(bytes, 4) % 8888u);
                    return _nouns[ix1] + ix2.ToString();
                }
            }
        }

        /// <summary>
        /// Static, so one counter is shared by every instance. It starts at 1 and only DataLog
        /// increments it.
        /// </summary>
        private static int _count = 1;
    }

    /// <summary>
    /// Holds only the slug field, because the test-user search asks for that one field.
    /// </summary>
    public class Slug
    {
        public string slug;
    }
    /// <summary>
    /// Serialized as the JSON body for creating a user. The slug field carries the status date.
    /// </summary>
    public class WpUserRequest
    {
        public string username;
        public string password;
        public string email;
        public string slug;
    }

    /// <summary>
    /// Deserialized from the user search results. Of these fields, only slug is read here.
    /// </summary>
    public class WpUserResponse
    {
        public int id;
        public string name;
        public string url;
        public string link;
        public string description;
        public string slug;
    }
}
