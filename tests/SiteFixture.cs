/*
 * Builds and runs the whole site once for the "site" test collection and gives tests helpers for
 * HTTP and SQL. The constructor walks up from the test binaries to the folder holding start.sh and
 * builds src. It copies src without obj folders into a new temp folder, removes the copied
 * database file and chooses loopback ports. It then runs start.sh with those values in its
 * environment and polls until a first request gets an answer other than 502. Tests use Client or
 * Admin for HTTP clients, Get, Post and Submit for pages, and Scalar to read or change the copy's
 * SQLite file directly. Dispose stops the servers through start.sh and removes the temp folder.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Xunit;

// Starts a copy of the built site, with a fresh database from src/App_Data/CYNONIA.sql, through
// start.sh (stand-in server, mono-fastcgi-server4 and nginx) on free loopback ports.
public class SiteFixture : IDisposable
{
    /// <summary>
    /// Root is the folder holding start.sh; Site is the served copy; Run is the folder passed as
    /// RUN, from which tests read a log.
    /// </summary>
    public readonly string Root, Site, Run;
    public readonly int Port, StubPort;
    /// <summary>The answer to the site's first request, made for a host that is not local.</summary>
    public readonly HttpResponseMessage First;
    private readonly Process process;

    public SiteFixture()
    {
        Root = AppContext.BaseDirectory;
        // Walks up one folder at a time until start.sh is found.
        while (!File.Exists(Path.Combine(Root, "start.sh")))
            Root = Path.GetDirectoryName(Root);
        // Exec waits for the build to finish, so the copy below holds what the build produced.
        Exec("dotnet", "build \"" + Path.Combine(Root, "src") + "\" -v q -nologo");
        string temp = Path.Combine(Path.GetTempPath(), "cynonia-" + Guid.NewGuid().ToString("N"));
        Site = Path.Combine(temp, "site");
        Run = Path.Combine(temp, "run");
        Copy(Path.Combine(Root, "src"), Site);
        File.Delete(Path.Combine(Site, "App_Data", "CYNONIA.db"));
        // FreePort is called once per port the script needs; FCGI_PORT is not kept because tests
        // never connect to it.
        Port = FreePort();
        StubPort = FreePort();
        ProcessStartInfo start = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "start.sh") + "\"") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.Environment["SITE"] = Site;
        start.Environment["RUN"] = Run;
        start.Environment["PORT"] = Port.ToString();
        start.Environment["FCGI_PORT"] = FreePort().ToString();
        start.Environment["STUB_PORT"] = StubPort.ToString();
        process = Process.Start(start);
        // Redirected output and error are read asynchronously and discarded, so the child process
        // never blocks on a full pipe.
        process.OutputDataReceived += (s, e) => { };
        process.ErrorDataReceived += (s, e) => { };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        // Polls every half second. Connection failures are swallowed while i is below 240, about
        // two minutes, and then propagate. A 502 answer means the front server is up but the
        // application is not yet answering, so the loop continues.
        for (int i = 0; ; i++)
        {
            try
            {
                HttpRequestMessage first = new HttpRequestMessage(HttpMethod.Get, Url("/url/?a=home"));
                // A non-local Host header, with redirects not followed, lets First keep the site's
                // raw answer to its very first request.
                first.Headers.Host = "www.example.com";
                First = client.SendAsync(first).Result;
                if (First.StatusCode != HttpStatusCode.BadGateway)
                    break;
            }
            catch (Exception) when (i < 240) { }
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// Mirrors the directory tree by replacing the source prefix with the target, then copies every
    /// file outside obj folders.
    /// </summary>
    private static void Copy(string from, string to)
    {
        foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
            if (!dir.Contains(Path.DirectorySeparatorChar + "obj"))
                Directory.CreateDirectory(dir.Replace(from, to));
        foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            if (!file.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
                File.Copy(file, file.Replace(from, to));
    }

    private static int FreePort()
    {
        // Port 0 lets the operating system pick a free port, which is read back and then released.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static void Exec(string file, string args)
    {
        using Process p = Process.Start(new ProcessStartInfo(file, args));
        p.WaitForExit();
    }

    public string Url(string path) => "http://127.0.0.1:" + Port + path;

    /// <summary>A client with its own cookies; redirects are not followed.</summary>
    public HttpClient Client() => new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = new Uri(Url("/")) };

    /// <summary>
    /// GetStringAsync throws on a non-success status code, while Post returns the body whatever the
    /// status; both block on Result.
    /// </summary>
    public string Get(HttpClient client, string path) => client.GetStringAsync(path).Result;

    public string Post(HttpClient client, string path, IEnumerable<KeyValuePair<string, string>> fields) =>
        client.PostAsync(path, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;

    /// <summary>Opens a Web Forms page and posts it back with its hidden fields (view state) and the given fields.</summary>
    public string PostBack(HttpClient client, string path, params (string, string)[] fields) => Submit(client, path, path, null, null, fields);

    /// <summary>As PostBack, with the blank placeholder picture under fileName in fileField.</summary>
    public string PostFile(HttpClient client, string path, string fileField, string fileName, params (string, string)[] fields) => Submit(client, path, path, fileField, fileName, fields);

    /// <summary>Opens getPath and posts to postPath, as multipart/form-data, its hidden fields (view state), the given fields
    /// and, when fileField is set, the blank placeholder picture under fileName.</summary>
    public string Submit(HttpClient client, string getPath, string postPath, string fileField, string fileName, params (string, string)[] fields)
    {
        string page = Get(client, getPath);
        MultipartFormDataContent form = new MultipartFormDataContent();
        // Picks up hidden inputs named with two underscores and capitals, such as __VIEWSTATE,
        // written in the exact order type, name, id, value. Their values are HTML-decoded before
        // posting. The given fields are added afterwards.
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\" name=\"(__[A-Z]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
            form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
        foreach (var (name, value) in fields)
            form.Add(new StringContent(value), name);
        if (fileField != null)
        {
            // The same picture is always sent whatever fileName says; the name only chooses the
            // content type, image/jpeg for .jpg and text/plain otherwise.
            ByteArrayContent file = new ByteArrayContent(File.ReadAllBytes(Path.Combine(Site, "uploads", "TemplateICO", "index.jpg")));
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(fileName.EndsWith(".jpg") ? "image/jpeg" : "text/plain");
            form.Add(file, fileField, fileName);
        }
        return client.PostAsync(postPath, form).Result.Content.ReadAsStringAsync().Result;
    }

    /// <summary>A client logged in as the seeded administrator.</summary>
    public HttpClient Admin()
    {
        HttpClient client = Client();
        // The login reply is ignored; the client's cookie container keeps the session that later
        // requests use.
        Post(client, "/Login.aspx", new Dictionary<string, string> { ["UserName"] = "admin", ["PassWord"] = "admin" });
        return client;
    }

    /// <summary>
    /// Each call opens a new connection to the copy's database. ExecuteScalar returns the first
    /// column of the first row, or null when there is none, so the method also serves INSERT and
    /// UPDATE statements. Integer results arrive as long.
    /// </summary>
    public object Scalar(string sql)
    {
        using SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(Site, "App_Data", "CYNONIA.db"));
        conn.Open();
        using SqliteCommand cmd = new SqliteCommand(sql, conn);
        return cmd.ExecuteScalar();
    }

    public void Dispose()
    {
        ProcessStartInfo stop = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "start.sh") + "\" stop");
        stop.Environment["RUN"] = Run;
        Process.Start(stop).WaitForExit();
        // Waits up to ten seconds for the start script to exit, then kills it together with its
        // child processes.
        if (!process.WaitForExit(10000))
            process.Kill(true);
        // Site's parent is the temp folder holding both site and run, so everything is removed at
        // once.
        Directory.Delete(Path.GetDirectoryName(Site), true);
    }
}

/// <summary>
/// Every test class marked [Collection("site")] shares one SiteFixture instance, created once, and
/// xUnit runs these classes one after another.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }
