using System.Net;
using System.Text.RegularExpressions;

namespace UnitMaster.Tests;

/// <summary>Talks to the site as a browser without scripts does: keeps the session cookie and posts back each page's form.</summary>
public sealed class Browser
{
    public static readonly Uri Site = new("http://127.0.0.1:8085/");

    /// <summary>
    /// The cookie container carries the session and sign-in cookies across requests.
    /// </summary>
    private readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = Site };

    public Uri Url { get; private set; } = Site;
    public string Html { get; private set; } = "";

    public async Task Get(string path) => await Load(await client.GetAsync(path));

    public async Task SignIn()
    {
        await Get("frmLogin.aspx");
        await Post(new() { ["txtUserName"] = "tester", ["btnLogin"] = "Sign in" });
    }

    /// <summary>Posts the page's hidden fields with the given ones, as a click on a button or a field change does.</summary>
    public async Task Post(Dictionary<string, string> fields)
    {
        // Matches only hidden inputs written as type, name, id, value in that order, as ASP.NET
        // writes them.
        foreach (Match hidden in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
        {
            // TryAdd lets the caller's fields win, so a given __EVENTTARGET is not replaced by the
            // page's empty one.
            fields.TryAdd(hidden.Groups[1].Value, WebUtility.HtmlDecode(hidden.Groups[2].Value));
        }
        await Load(await client.PostAsync(Url, new FormUrlEncodedContent(fields)));
    }

    /// <summary>What a script link does: __doPostBack(target, argument).</summary>
    public Task PostBack(string target, string argument = "") =>
        Post(new() { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = argument });

    /// <summary>Checks the named units' boxes and clicks Delete.</summary>
    public Task Delete(params string[] names)
    {
        // Checkbox names follow the link's, e.g. "gdvUnits$ctl02$lnkbtnUnitName" gives
        // "gdvUnits$ctl02$Chk".
        var fields = names.ToDictionary(name => Target(name).Replace("lnkbtnUnitName", "Chk"), _ => "on");
        fields["btnDeleteUnit"] = "Delete";
        return Post(fields);
    }

    /// <summary>The grid's units in page order: the name and the link button's postback target.</summary>
    public List<(string Name, string Target)> Units() =>
        Regex.Matches(Html, @"__doPostBack\(&#39;(gdvUnits\$\w+\$lnkbtnUnitName)&#39;,&#39;&#39;\)"">([^<]*)</a>")
            .Select(m => (m.Groups[2].Value, m.Groups[1].Value)).ToList();

    /// <summary>
    /// Single throws when the name is absent or shown twice.
    /// </summary>
    public string Target(string name) => Units().Single(u => u.Name == name).Target;

    /// <summary>
    /// Only the first alert counts; null when the page has none.
    /// </summary>
    public string? Alert() => Regex.Match(Html, @"alert\('(.*?)'\)") is { Success: true } m ? m.Groups[1].Value.Trim() : null;

    /// <summary>
    /// Matches only when display:block is the first style on the div.
    /// </summary>
    public bool Shows(string panel) => Regex.IsMatch(Html, $"<div id=\"{panel}\" style=\"display:block;");

    public string TextArea(string id) =>
        WebUtility.HtmlDecode(Regex.Match(Html, $"<textarea[^>]* id=\"{id}\"[^>]*>([^<]*)</textarea>").Groups[1].Value).Trim();

    private async Task Load(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        // After redirects this is the last request's address, so the next Post goes to the page
        // shown.
        Url = response.RequestMessage!.RequestUri!;
        Html = await response.Content.ReadAsStringAsync();
    }
}
