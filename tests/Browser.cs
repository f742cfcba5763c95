/*
 * Drives the running site over HTTP for the tests. The constructor fetches the menu setup page
 * signed in as the given user, and each Click rebuilds the form from the last Html, posts it back
 * and replaces Html with the reply, so calls must follow the order in which a user would click. Db
 * reads one value straight from the test database so a test can check what a postback stored. All
 * tests share one site and one database, so parallel runs are turned off.
 */
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Works the running site as a browser does: opens the start URL, then follows the page's own postback links.
public class Browser
{
    const string Url = "http://127.0.0.1:8080/sys_menusetup.aspx?Sel=SYS_MenuSetup&user=";
    /// <summary>
    /// Redirects are not followed, so a 302 and its Location header stay visible in Response.
    /// </summary>
    readonly HttpClient client = new(new HttpClientHandler { AllowAutoRedirect = false });
    readonly string user;
    public HttpResponseMessage Response;
    public string Html;

    public Browser(string user = "admin")
    {
        this.user = user;
        // The user= query value is what the sign-in module puts in the session on every request.
        Response = client.GetAsync(Url + user).Result;
        Html = Response.Content.ReadAsStringAsync().Result;
    }

    // posts the form back as __doPostBack does for the control whose name ends with control, with fields changed
    public void Click(string control, string argument, params (string Name, string Value)[] changes)
    {
        // Group 1 captures the whole postback target, including any prefix before the control
        // name, and becomes __EVENTTARGET.
        Match link = Regex.Match(Html, @"__doPostBack\('([^']*" + Regex.Escape(control) + ")','" + Regex.Escape(argument) + @"'\)");
        Assert.True(link.Success, control + " offers no " + argument);
        Dictionary<string, string> form = new() { ["__EVENTTARGET"] = link.Groups[1].Value, ["__EVENTARGUMENT"] = argument };
        foreach (Match input in Regex.Matches(Html, "<input [^>]*>"))
            form.TryAdd(Attribute(input.Value, "name"), Attribute(input.Value, "value"));
        foreach (Match select in Regex.Matches(Html, "<select name=\"([^\"]+)\".*?</select>", RegexOptions.Singleline))
        {
            Match selected = Regex.Match(select.Value, "<option value=\"([^\"]*)\" selected");
            // A select with no selected option posts its first option, as a browser does.
            form[select.Groups[1].Value] = (selected.Success ? selected : Regex.Match(select.Value, "<option value=\"([^\"]*)\"")).Groups[1].Value;
        }
        foreach ((string name, string value) in changes)
            form[form.Keys.Single(k => k.EndsWith(name))] = value;
        HttpResponseMessage response = client.PostAsync(Url + user, new FormUrlEncodedContent(form)).Result;
        // Only Html is updated here, so Response still holds the constructor's reply.
        Html = response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
    }

    public void Expand(string tab, params string[] grids)
    {
        // Tab "0" is never clicked, because it is the tab the page opens on.
        if (tab != "0")
            Click("ASPxPageControl1", tab);
        foreach (string grid in grids)
            Click(grid, "expand|0");
    }

    /// <summary>
    /// A missing attribute yields an empty string, because a failed match has an empty group.
    /// </summary>
    static string Attribute(string tag, string name) =>
        WebUtility.HtmlDecode(Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value);

    public static string Db(string sql)
    {
        using MySqlConnection connection = new("Server=127.0.0.1;Port=3307;Database=menusetup;User ID=root");
        connection.Open();
        // ExecuteScalar returns the first column of the first row, and Convert.ToString turns a
        // null from no row into an empty string.
        return Convert.ToString(new MySqlCommand(sql, connection).ExecuteScalar())!;
    }
}
