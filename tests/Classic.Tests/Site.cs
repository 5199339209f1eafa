/*
 * Test harness: SiteFixture runs the stack's start script once for the "site" collection and gives
 * tests direct database access and a view of the mail sink. Browser and Page act as a small
 * browser built on HttpClient, with AngleSharp parsing the markup. A test gets a Page from Get and
 * hands it to Post, which rebuilds the first form's fields from the parsed markup, lays the given
 * values over them, adds the clicked control and sends the result. Every response passes through
 * Read into a new Page. Calls block on async results, and each Browser's cookie container carries
 * the session from one call to the next.
 */
using System.Diagnostics;
using System.Net;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using MySqlConnector;
using Xunit;

namespace Classic.Tests;

/// <summary>Starts the whole stack once (the README's start script) for every test.</summary>
public sealed class SiteFixture
{
    public const string Root = "http://127.0.0.1:8080/";
    /// <summary>
    /// CLASSIC_RUN overrides the run folder, which holds both the mail sink and http-errors.log.
    /// </summary>
    public static readonly string Run = Environment.GetEnvironmentVariable("CLASSIC_RUN") ?? "/tmp/classic-run";
    public const string Db = "Server=127.0.0.1;Port=3307;Database=classic;User ID=classic;Password=classic";

    public SiteFixture()
    {
        // With CLASSIC_NO_START=1 the script is skipped, and Root and Db must already answer.
        if (Environment.GetEnvironmentVariable("CLASSIC_NO_START") == "1") return;  // a stack already running
        // Five levels up from the test assembly's folder is taken to be the folder that holds
        // start.sh.
        var repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        var psi = new ProcessStartInfo("bash", Path.Combine(repo, "start.sh"))
        { RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = repo };
        using var p = Process.Start(psi)!;
        // Output is kept only to go into the exception if the script exits non-zero. WaitForExit
        // makes ExitCode readable.
        string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
        p.WaitForExit();
        if (p.ExitCode != 0) throw new Exception("start.sh failed: " + output);
    }

    /// <summary>
    /// Opens a new connection for each call and returns the first column of the first row, or null
    /// when there are no rows. Each name in args must match an @ name in the sql.
    /// </summary>
    public static object Scalar(string sql, params (string, object)[] args)
    {
        using var c = new MySqlConnection(Db);
        c.Open();
        using var cmd = new MySqlCommand(sql, c);
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        return cmd.ExecuteScalar();
    }

    /// <summary>
    /// Returns the number of rows affected. SignIn checks nothing about this number.
    /// </summary>
    public static int Exec(string sql, params (string, object)[] args)
    {
        using var c = new MySqlConnection(Db);
        c.Open();
        using var cmd = new MySqlCommand(sql, c);
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        return cmd.ExecuteNonQuery();
    }

    /// <summary>The messages the mail sink holds whose text contains every one of the given strings.</summary>
    public static List<string> Mails(params string[] containing)
    {
        var dir = Path.Combine(Run, "mail", "new");
        // A missing sink folder yields an empty list instead of throwing. With no strings given,
        // All is true, so every message comes back.
        if (!Directory.Exists(dir)) return new();
        return Directory.GetFiles(dir).Select(File.ReadAllText)
            .Where(m => containing.All(s => m.Contains(s))).ToList();
    }
}

/// <summary>
/// Classes marked [Collection("site")] share one SiteFixture instance, and xUnit runs their tests
/// one at a time rather than in parallel.
/// </summary>
[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<SiteFixture> { }

/// <summary>A page as the browser got it.</summary>
public sealed class Page
{
    public Uri Url;
    public HttpStatusCode Status;
    public string Html;
    public IDocument Doc;

    /// <summary>
    /// Gives an empty string when the parsed document has no body.
    /// </summary>
    public string Text => Doc.Body?.TextContent ?? "";
    /// <summary>
    /// The fallback matches prefixed ids, so "imgView" also finds "main_imgView". When several
    /// match, the first in document order wins. Returns null when nothing matches.
    /// </summary>
    public IElement ById(string id) => Doc.GetElementById(id)
        ?? Doc.QuerySelectorAll("[id]").FirstOrDefault(e => e.Id.EndsWith("_" + id));
}

/// <summary>A browser: keeps cookies, follows redirects, posts forms back with their hidden fields.</summary>
public sealed class Browser
{
    /// <summary>
    /// The container is public so that tests can read cookies or add them, as the image test does.
    /// </summary>
    public readonly CookieContainer Cookies = new();
    readonly HttpClient http;

    public Browser()
    {
        // With redirects followed, the Page's Url is the final address reached, which is what the
        // navigation tests compare against.
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true })
        { BaseAddress = new Uri(SiteFixture.Root), Timeout = TimeSpan.FromMinutes(3) };
    }

    /// <summary>
    /// Returns null when no cookie with that name exists for the site root.
    /// </summary>
    public string Cookie(string name) => Cookies.GetCookies(new Uri(SiteFixture.Root))[name]?.Value;

    /// <summary>
    /// Blocks on the async call, so a slow page holds the test for up to the three-minute timeout.
    /// </summary>
    public Page Get(string url) => Read(http.GetAsync(url).Result);

    /// <summary>Posts the page's form back: every field as the page has it, then the given values,
    /// then the clicked control (an ImageButton as name.x/name.y, a button by its value).</summary>
    public Page Post(Page page, string click, params (string name, string value)[] values)
        => PostFiles(page, click, new(), values);

    /// <summary>Posts the form back as Post does, with files for its file inputs (by control id).</summary>
    public Page PostFiles(Page page, string click, Dictionary<string, (string fileName, byte[] data)> files,
        params (string name, string value)[] values)
    {
        // Only the page's first form is posted.
        var form = page.Doc.Forms.First();
        var fields = new List<KeyValuePair<string, string>>();
        foreach (var e in form.Elements)
        {
            string name = e.GetAttribute("name");
            if (string.IsNullOrEmpty(name)) continue;
            string type = (e.GetAttribute("type") ?? "").ToLowerInvariant();
            switch (e.LocalName)
            {
                // Button-like and file inputs are left out here. The clicked control is added
                // later, and file inputs become multipart parts.
                case "input" when type is "submit" or "image" or "button" or "file" or "reset":
                    break;
                case "input" when type is "checkbox" or "radio":
                    // Only checked boxes are sent, and one without a value sends "on".
                    if (e.HasAttribute("checked")) fields.Add(new(name, e.GetAttribute("value") ?? "on"));
                    break;
                case "input":
                    fields.Add(new(name, e.GetAttribute("value") ?? ""));
                    break;
                case "textarea":
                    fields.Add(new(name, e.TextContent));
                    break;
                case "select":
                    // With no option selected, the first option is sent. An option without a value
                    // sends its text, and an empty select sends nothing.
                    var opt = e.QuerySelector("option[selected]") ?? e.QuerySelector("option");
                    if (opt != null) fields.Add(new(name, opt.GetAttribute("value") ?? opt.TextContent));
                    break;
            }
        }
        foreach (var (name, value) in values)
        {
            // Each given name is mapped to its posted name, and earlier entries for that name are
            // removed, so the given value replaces the page's value and doesn't join it.
            string full = NameOf(form, name);
            fields.RemoveAll(f => f.Key == full);
            fields.Add(new(full, value));
        }
        if (click != null)
        {
            // image inputs are not among form.Elements
            var c = form.QuerySelectorAll("[name]").FirstOrDefault(e => e.GetAttribute("name") == NameOf(form, click));
            string n = NameOf(form, click);
            // An image input is sent as name.x and name.y, both 1. Any other control sends its
            // value, and a name matching no element is still sent with an empty value.
            if (c != null && (c.GetAttribute("type") ?? "").ToLowerInvariant() == "image")
            { fields.Add(new(n + ".x", "1")); fields.Add(new(n + ".y", "1")); }
            else fields.Add(new(n, c?.GetAttribute("value") ?? ""));
        }
        string action = form.GetAttribute("action") ?? "";
        // An empty action posts back to the page's own path and query. A relative action is
        // resolved against the page's address.
        var target = new Uri(page.Url, action == "" ? page.Url.PathAndQuery : action);
        bool multipart = (form.GetAttribute("enctype") ?? "").Contains("multipart");
        HttpContent content;
        // Multipart is used when the form declares it or when any file is given, even if the form
        // is plain.
        if (multipart || files.Count > 0)
        {
            var m = new MultipartFormDataContent();
            foreach (var f in fields) m.Add(new StringContent(f.Value), f.Key);
            // every file input goes as a part, an empty one where no file is given, as browsers send it
            foreach (var f in form.QuerySelectorAll("input[type=file]"))
            {
                string n = f.GetAttribute("name");
                // When no file matches, the result is the default pair with a null Key, which
                // produces an empty part below.
                var given = files.FirstOrDefault(x => NameOf(form, x.Key) == n);
                var part = new ByteArrayContent(given.Key == null ? Array.Empty<byte>() : given.Value.data);
                // The name and filename are quoted by hand to match the form-data header layout.
                part.Headers.ContentDisposition = new System.Net.Http.Headers.ContentDispositionHeaderValue("form-data")
                { Name = "\"" + n + "\"", FileName = "\"" + (given.Key == null ? "" : given.Value.fileName) + "\"" };
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                m.Add(part);
            }
            content = m;
        }
        else content = new FormUrlEncodedContent(fields);
        return Read(http.PostAsync(target, content).Result);
    }

    /// <summary>A control's posted name: the id as given, or the name that ends with it.</summary>
    static string NameOf(IHtmlFormElement form, string id)
    {
        // Looks for an exact name first, then a name ending in "$" or ":" followed by the id, and
        // otherwise returns the id unchanged. For example, "ibtnLogin" becomes "ctl00$ibtnLogin"
        // when that is the first such name.
        var all = form.QuerySelectorAll("[name]").Select(e => e.GetAttribute("name")).ToList();
        return all.FirstOrDefault(n => n == id)
            ?? all.FirstOrDefault(n => n.EndsWith("$" + id) || n.EndsWith(":" + id)) ?? id;
    }

    Page Read(HttpResponseMessage r)
    {
        string html = r.Content.ReadAsStringAsync().Result;
        // The request URI is read after any redirects, so Url shows where the response actually
        // came from.
        var page = new Page
        {
            Url = r.RequestMessage!.RequestUri!, Status = r.StatusCode, Html = html,
            Doc = new HtmlParser().ParseDocument(html)
        };
        // a server error's text, kept for CI to print when a test fails
        if ((int)r.StatusCode >= 500)
            File.AppendAllText(Path.Combine(SiteFixture.Run, "http-errors.log"), $"{(int)r.StatusCode} {page.Url}\n{page.Text}\n");
        return page;
    }
}
