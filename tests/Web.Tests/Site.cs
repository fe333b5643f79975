/*
 * Runs an isolated copy of the web application for tests, reached over HTTP, with its mail caught
 * locally. The constructor climbs up from the test's base directory to the application folder,
 * copies its top-level files and bin into a fresh temp directory, and starts an SMTP sink thread.
 * It then rewrites the copied web.config's port="2525" to the sink's port and launches AspNetHost
 * under mono on a free port, with JET_DATA_DIR set to the temp directory. Get and Submit both go
 * through Send, which shares one cookie-keeping HttpClient and updates Url. Scalar opens the
 * database file in that directory directly, and Dispose stops everything and deletes it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace Web.Tests
{
    /// <summary>
    /// A copy of the built site (its web.config pointed at this fixture's SMTP sink) served by AspNetHost
    /// on a free port, with its database in a temp JET_DATA_DIR; a browser-like client for its pages.
    /// </summary>
    public sealed class Site : IDisposable
    {
        /// <summary>
        /// The temp root holds the copied site under "site" and is also passed as JET_DATA_DIR, so
        /// the registration.mdb that Scalar opens lives here.
        /// </summary>
        private readonly string cDir = Path.Combine(Path.GetTempPath(), "webapp-" + Guid.NewGuid().ToString("N"));
        private readonly Process oHost;
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
        /// Start.
        /// </summary>
        private readonly TcpListener oSmtp = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// The cookie container carries session cookies from one request to the next, so a series
        /// of Get and Submit calls behaves like one browser session.
        /// </summary>
        private readonly HttpClient oHttp = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        /// <summary>
        /// The sink thread adds to this queue while tests read it; each entry is the DATA text of
        /// one message, headers included.
        /// </summary>
        public readonly ConcurrentQueue<string> Mails = new ConcurrentQueue<string>();
        public readonly string Root;
        /// <summary>
        /// Url stays null until the first successful Send, and Get falls back to Root until then.
        /// </summary>
        public Uri Url;

        public Site()
        {
            string cSite = AppDomain.CurrentDomain.BaseDirectory;
            // The loop climbs parent directories until one contains 006_WebApplication/web.config.
            // TrimEnd keeps a trailing slash from making GetDirectoryName return the same
            // directory.
            while (!File.Exists(Path.Combine(cSite, "006_WebApplication", "web.config")))
                cSite = Path.GetDirectoryName(cSite.TrimEnd('/'));
            cSite = Path.Combine(cSite, "006_WebApplication");
            // Only the top level and bin are copied, not other subfolders. Creating site/bin
            // creates site as well.
            Directory.CreateDirectory(Path.Combine(cDir, "site", "bin"));
            foreach (string cFile in Directory.GetFiles(cSite))
                File.Copy(cFile, Path.Combine(cDir, "site", Path.GetFileName(cFile)));
            foreach (string cFile in Directory.GetFiles(Path.Combine(cSite, "bin")))
                File.Copy(cFile, Path.Combine(cDir, "site", "bin", Path.GetFileName(cFile)));
            // The listener has to be started before its port can be read for the web.config
            // rewrite below.
            oSmtp.Start();
            new Thread(SmtpSink) { IsBackground = true }.Start();
            string cConfig = Path.Combine(cDir, "site", "web.config");
            // This is a plain text replacement, so a web.config without exactly port="2525" is
            // left unchanged.
            File.WriteAllText(cConfig, File.ReadAllText(cConfig).Replace("port=\"2525\"", "port=\"" + ((IPEndPoint)oSmtp.LocalEndpoint).Port + "\""));

            // A free port is found by binding to 0 and then releasing it, so the host can bind
            // that port itself.
            TcpListener oFree = new TcpListener(IPAddress.Loopback, 0);
            oFree.Start();
            int nPort = ((IPEndPoint)oFree.LocalEndpoint).Port;
            oFree.Stop();
            Root = "http://127.0.0.1:" + nPort + "/";
            // The host gets the site directory "." and the port as arguments. Its stdout is
            // redirected so the constructor can read its first line.
            var oStart = new ProcessStartInfo("mono", "bin/AspNetHost.exe . " + nPort) { WorkingDirectory = Path.Combine(cDir, "site"), UseShellExecute = false, RedirectStandardOutput = true };
            oStart.EnvironmentVariables["JET_DATA_DIR"] = cDir;
            oHost = Process.Start(oStart);
            // This blocks until the host prints its first line, and startup fails unless that line
            // starts with "Serving".
            if (!oHost.StandardOutput.ReadLine().StartsWith("Serving"))
                throw new InvalidOperationException("the host did not start");
        }

        public void Dispose()
        {
            // WaitForExit makes sure the host process has ended before its working directory is
            // deleted.
            oHost.Kill();
            oHost.WaitForExit();
            oSmtp.Stop();
            // An IOException during deletion is ignored, so the temp tree may be left behind.
            try { Directory.Delete(cDir, true); } catch (IOException) { }
        }

        /// <summary>Receives mail like an SMTP server and keeps each message's text.</summary>
        private void SmtpSink()
        {
            // Stopping the listener in Dispose makes AcceptTcpClient throw, and the empty catch
            // then ends the thread quietly.
            try
            {
                // Connections are served one at a time, each until QUIT or end of stream.
                while (true)
                    using (TcpClient oClient = oSmtp.AcceptTcpClient())
                    using (var oIn = new StreamReader(oClient.GetStream()))
                    using (var oOut = new StreamWriter(oClient.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        oOut.WriteLine("220 sink");
                        string cLine;
                        while ((cLine = oIn.ReadLine()) != null && !cLine.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase))
                        {
                            // Every command other than DATA and QUIT, such as HELO, MAIL FROM or
                            // RCPT TO, gets 250 without any checks.
                            if (!cLine.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                            {
                                oOut.WriteLine("250 ok");
                                continue;
                            }
                            oOut.WriteLine("354 go on");
                            var oMail = new System.Text.StringBuilder();
                            // Lines are collected until a line holding only "." and are kept as
                            // sent; dot-stuffing is not undone.
                            while ((cLine = oIn.ReadLine()) != null && cLine != ".")
                                oMail.AppendLine(cLine);
                            Mails.Enqueue(oMail.ToString());
                            oOut.WriteLine("250 ok");
                        }
                        oOut.WriteLine("221 bye");
                    }
            }
            catch (Exception) { }
        }

        /// <summary>Runs SQL on the site's database; its values are the parameters @p1, @p2 ...</summary>
        public object Scalar(string cSql, params object[] aValues)
        {
            // A new connection is opened on each call, with the file read through the SQLite
            // provider.
            using (var oConn = new SqliteConnection("Data Source=" + Path.Combine(cDir, "registration.mdb")))
            {
                oConn.Open();
                using (var oCmd = new SqliteCommand(cSql, oConn))
                {
                    // For example, Scalar("SELECT COUNT(*) FROM t WHERE a=@p1 AND b=@p2", x, y)
                    // binds x to @p1 and y to @p2.
                    for (int i = 0; i < aValues.Length; i++)
                        oCmd.Parameters.AddWithValue("@p" + (i + 1), aValues[i]);
                    return oCmd.ExecuteScalar();
                }
            }
        }

        /// <summary>Gets a page (relative to the site root or to the last page); Url is where it ended up.</summary>
        public string Get(string cUrl)
        {
            // A relative cUrl resolves against the last page reached, or against Root on the first
            // call; an absolute one is used as it is.
            return Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(Root), cUrl)));
        }

        /// <summary>Posts the page's form back to its action: its inputs as rendered, with the given name/value pairs over them.</summary>
        public string Submit(string cPage, params string[] aFields)
        {
            var oForm = new Dictionary<string, string>();
            // Only self-closing "<input .../>" tags match, so select and textarea fields are not
            // posted. Hidden inputs are included, and a repeated name keeps its last value.
            foreach (Match oInput in Regex.Matches(cPage, "<input ([^>]*)/>"))
            {
                string cType = Attr(oInput.Value, "type");
                // Submit and image buttons are left out so that no button value is posted by
                // default.
                if (cType != "submit" && cType != "image")
                    oForm[Attr(oInput.Value, "name")] = Attr(oInput.Value, "value") ?? "";
            }
            // aFields alternates name and value, as in Submit(page, "txtName", "Jane"). An odd
            // count makes aFields[i + 1] throw IndexOutOfRangeException.
            for (int i = 0; i < aFields.Length; i += 2)
                oForm[aFields[i]] = aFields[i + 1];
            // The first action attribute in the page is used, resolved against Url, so a page must
            // already have been fetched.
            var oPost = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, Attr(cPage, "action")));
            oPost.Content = new FormUrlEncodedContent(oForm);
            return Send(oPost);
        }

        public static string Attr(string cHtml, string cName)
        {
            // Only double-quoted values are found, and only the first match counts; the value is
            // HTML-decoded, and null means the attribute is absent. cName goes into the pattern
            // unescaped.
            Match oMatch = Regex.Match(cHtml, "\\b" + cName + "=\"([^\"]*)\"");
            return oMatch.Success ? WebUtility.HtmlDecode(oMatch.Groups[1].Value) : null;
        }

        private string Send(HttpRequestMessage oRequest)
        {
            // The default handler follows redirects, so RequestMessage.RequestUri below is the
            // final address.
            using (HttpResponseMessage oResponse = oHttp.SendAsync(oRequest).Result)
            {
                string cBody = oResponse.Content.ReadAsStringAsync().Result;
                // A non-success status throws with the status and body, so a failing test shows
                // the server's error page.
                if (!oResponse.IsSuccessStatusCode)
                    throw new InvalidOperationException(oResponse.StatusCode + " " + cBody);
                // Url changes only after a successful response.
                Url = oResponse.RequestMessage.RequestUri;
                return cBody;
            }
        }
    }
}
