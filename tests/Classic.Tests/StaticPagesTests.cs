/*
 * Checks pages that need no sign-in: a static page, the markup sent to a desktop browser for
 * client-side validation, and an editor sample's postback round trip.
 */
using Xunit;

namespace Classic.Tests;

[Collection("site")]
public class StaticPagesTests
{
    [Fact]
    public void A_static_page_is_served_through_the_host()
    {
        var page = new Browser().Get("privacy_policy.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
        Assert.Contains("privacy policy", page.Text);
    }

    [Fact]
    public void A_browser_gets_client_validation_and_buttons_that_submit_only_through_it()
    {
        // A plain HttpClient sends a desktop browser's user agent, so the page is rendered as a
        // browser receives it, with the validation script in place.
        using var http = new HttpClient { BaseAddress = new Uri(SiteFixture.Root) };
        http.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/156.0.0.0 Safari/537.36");
        var doc = new AngleSharp.Html.Parser.HtmlParser().ParseDocument(http.GetStringAsync("contact_us.aspx").Result);
        Assert.Contains("WebForm_OnSubmit", doc.Forms[0].GetAttribute("onsubmit"));
        Assert.Contains("valrName", doc.Body!.InnerHtml);
        // the click script validates; the image input's own submit posts (a second, script submit went past the validators)
        var button = doc.GetElementById("ibtnSubmit")!;
        Assert.DoesNotContain("blank.gif", button.OuterHtml);   // shown as its text
        // The tail of the click script's argument list is pinned exactly, so any change to how the
        // button's script is generated fails here.
        Assert.EndsWith(",false,true,false,false,\"\")", button.GetAttribute("onclick"));
    }

    [Fact]
    public void The_editor_sample_posts_its_text_back_encoded()
    {
        var b = new Browser();
        var page = b.Get("FredCK/FCKeditorV2/Samples/sample03.aspx");
        // Before any post, the page has no txtSubmitted element.
        Assert.Null(page.ById("txtSubmitted"));
        var editor = page.Doc.QuerySelector("textarea")!.GetAttribute("name")!;
        var back = b.Post(page, "btnSubmit", (editor, "<b>Bold & fast</b>"));
        // The posted markup comes back encoded as text, with & turned into &amp;, rather than
        // rendered as HTML.
        Assert.Equal("&lt;b&gt;Bold &amp; fast&lt;/b&gt;", back.ById("txtSubmitted").TextContent);
    }
}
