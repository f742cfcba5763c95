/*
 * Checks the menu setup page end to end through Browser. The tests cover the slot trees on the
 * first two tabs, expansion to deeper levels, editing a slot from the program list, and adding and
 * editing programs on the third tab. Each test asserts both the returned HTML and the rows written
 * to the database. Every test opens a fresh page, but writes are never rolled back, so later tests
 * see earlier changes.
 */
using System.Net;
using Xunit;

public class MenuSetupTests
{
    [Fact]
    public void OpensTreeOneWithVoidLabelsAndHighlightAndSwitchesTabs()
    {
        Browser page = new();
        Assert.Contains(">M11<", page.Html);
        // Only first-level slots render on opening, and children such as M111 appear after
        // expansion.
        Assert.DoesNotContain(">M111<", page.Html);
        Assert.Contains("labL1MENU_VOID\" style=\"color:Black;\">否<", page.Html);
        // The void label is black for one value and red for the other, so the opening tree holds
        // slots of both kinds.
        Assert.Contains("labL1MENU_VOID\" style=\"color:Red;\">是<", page.Html);
        Assert.Contains("<tr onmouseover=\"defcolor=this.style.backgroundColor;", page.Html);
        // Tab "1" shows the second tree, whose control names carry a 2 suffix.
        page.Click("ASPxPageControl1", "1");
        Assert.Contains("labL12MENU_VOID\" style=\"color:Black;\">否<", page.Html);
        Assert.DoesNotContain(">M11<", page.Html);
        page.Click("ASPxPageControl1", "2");
        Assert.Contains("ASPxGridView1", page.Html);
        Assert.Contains(">SYS_MenuSetup<", page.Html);
    }

    [Fact]
    public void RedirectsUserWithoutTheRight()
    {
        Browser page = new("guest");
        // A user without the right gets a 302 to MainPage instead of the page.
        Assert.Equal(HttpStatusCode.Found, page.Response.StatusCode);
        Assert.EndsWith("/MainPage.aspx?Sel=SYS_MenuSetup", page.Response.Headers.Location!.ToString());
    }

    [Theory]
    [InlineData("0", "ASPxGridView2", "ASPxGridView3", "labL3MENU_VOID", "M1111")]
    [InlineData("1", "ASPxGridView22", "ASPxGridView32", "labL32MENU_VOID", "M2111")]
    public void ExpandsSlotsThreeLevelsDeep(string tab, string level1, string level2, string level3Label, string level3)
    {
        Browser page = new();
        page.Expand(tab, level1);
        // level3[..^1] drops the last character, so M1111 gives M111, the slot that expanding
        // level1 reveals.
        Assert.Contains(">" + level3[..^1] + "<", page.Html);
        Assert.DoesNotContain(">M121<", page.Html);
        page.Click(level2, "expand|0");
        Assert.Contains(">" + level3 + "<", page.Html);
        Assert.Contains(level3Label + "\" style=\"color:", page.Html);
    }

    [Theory]
    [InlineData("0", "ASPxGridView4", "M1111", "ASPxGridView2", "ASPxGridView3")]
    [InlineData("1", "ASPxGridView32", "M211", "ASPxGridView22")]
    public void EditingSlotTakesTextAndKeyFromProgram(string tab, string grid, string slot, params string[] path)
    {
        Browser page = new();
        page.Expand(tab, path);
        page.Click(grid, "Edit|0");
        // In edit mode the ID and text fields are read-only and grey, and the text comes from the
        // chosen program.
        Assert.Matches(grid + "\\$MENU_ID\" readonly=\"readonly\"[^>]*background-color:LightGr", page.Html);
        Assert.Matches(grid + "\\$MENU_TEXT\" readonly=\"readonly\"[^>]*background-color:LightGr", page.Html);
        // The expected row uses P0001 as URL_KEY, so the program whose URL is SYS_MenuSetup must
        // be P0001.
        page.Click(grid, "Update|0", (grid + "$MENU_URL", "SYS_MenuSetup"), (grid + "$MENU_VOID", "0"));
        string text = Browser.Db("SELECT PROC_TEXT FROM SYS_PROCDAT WHERE MsgId = 'P0001'");
        Assert.Equal("SYS_MenuSetup|" + text + "|P0001|0",
            Browser.Db("SELECT CONCAT_WS('|', MENU_URL, MENU_TEXT, URL_KEY, MENU_VOID) FROM SYS_MENU WHERE MENU_ID = '" + slot + "'"));
        Assert.Contains(">" + slot + "</td><td>SYS_MenuSetup</td><td>" + text + "<", page.Html);
    }

    [Fact]
    public void ProgramNoneVoidsSlot()
    {
        Browser page = new();
        page.Expand("1", "ASPxGridView22", "ASPxGridView32");
        page.Click("ASPxGridView42", "Edit|0");
        page.Click("ASPxGridView42", "Update|0", ("ASPxGridView42$MENU_URL", "0000"), ("ASPxGridView42$MENU_VOID", "0"));
        // Choosing program 0000 blanks URL, text and key and stores MENU_VOID 1, although 0 was
        // posted. CONCAT_WS skips NULLs, so "|||1" means three empty strings.
        Assert.Equal("|||1", Browser.Db("SELECT CONCAT_WS('|', MENU_URL, MENU_TEXT, URL_KEY, MENU_VOID) FROM SYS_MENU WHERE MENU_ID = 'M2111'"));
        Assert.Contains("labL32MENU_VOID\" style=\"color:Red;\">是<", page.Html);
    }

    [Fact]
    public void AddsProgramUnderNewIdAndOffersItToSlots()
    {
        Browser page = new();
        page.Click("ASPxPageControl1", "2");
        page.Click("ASPxGridView1", "New|-1");
        // The new key is read-only because the server assigns it, and a GUID is checked below.
        Assert.Matches("ASPxGridView1\\$MsgId\" readonly=\"readonly\"[^>]*background-color:LightGr", page.Html);
        page.Click("ASPxGridView1", "Update|-1", ("$PROC_URL", "SYS_Test"), ("$PROC_TEXT", "測試"));
        string id = Browser.Db("SELECT MsgId FROM SYS_PROCDAT WHERE PROC_URL = 'SYS_Test'");
        Assert.True(Guid.TryParse(id, out _));
        Assert.Contains(">" + id + "</td><td>SYS_Test</td><td>測試<", page.Html);
        page.Click("ASPxPageControl1", "0");
        page.Click("ASPxGridView2", "Edit|0");
        // The new program is offered in the slot editor as an option with its URL as value and its
        // text as label.
        Assert.Contains("<option value=\"SYS_Test\">測試</option>", page.Html);
    }

    [Fact]
    public void EditingProgramRefreshesSlotTextsAndRecordsStatus()
    {
        Browser page = new();
        page.Click("ASPxPageControl1", "2");
        page.Click("ASPxGridView1", "Edit|1");
        page.Click("ASPxGridView1", "Update|1", ("$PROC_TEXT", "設定二"));
        // M11 takes the new text, so row 1 must be the program that M11 points to.
        Assert.Equal("設定二", Browser.Db("SELECT MENU_TEXT FROM SYS_MENU WHERE MENU_ID = 'M11'"));
        string slots = Browser.Db("SELECT COUNT(*) FROM SYS_MENU WHERE URL_KEY IN (SELECT MsgId FROM SYS_PROCDAT)");
        // The status row names the event and counts the slots linked to any program. With 5 such
        // slots the text reads "ASPxGridView1_RowUpdated : 5 (admin)".
        Assert.Equal("SYS_MenuSetup|ASPxGridView1_RowUpdated : " + slots + " (admin)",
            Browser.Db("SELECT CONCAT_WS('|', PROC_URL, STATUS_TEXT) FROM SYS_STATUS"));
        page.Click("ASPxPageControl1", "0");
        Assert.Contains(">M11</td><td>SYS_MenuSetup</td><td>設定二<", page.Html);
    }
}
