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
    public void The_editor_sample_posts_its_text_back_encoded()
    {
        var b = new Browser();
        var page = b.Get("FredCK/FCKeditorV2/Samples/sample03.aspx");
        Assert.Null(page.ById("txtSubmitted"));
        var editor = page.Doc.QuerySelector("textarea")!.GetAttribute("name")!;
        var back = b.Post(page, "btnSubmit", (editor, "<b>Bold & fast</b>"));
        Assert.Equal("&lt;b&gt;Bold &amp; fast&lt;/b&gt;", back.ById("txtSubmitted").TextContent);
    }
}
