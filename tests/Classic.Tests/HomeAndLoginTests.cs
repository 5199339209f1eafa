/*
 * Drives the site end to end through a Browser that carries cookies between its Get and Post
 * calls, covering admin sign-in and sign-out, the anonymous home page, newsletter signup, banners
 * and a database error. Each test makes its own Browser, so no cookie passes from one test to
 * another. Database rows are arranged and read back with SiteFixture's static Exec and Scalar
 * helpers. The "site" collection makes xUnit run these tests one at a time against the shared
 * database, which the table rename and the banner switch-offs depend on.
 */
using Xunit;

namespace Classic.Tests;

[Collection("site")]
public class HomeAndLoginTests
{
    /// <summary>
    /// Fetches the login form first and hands that page to Post, which fills in the two credentials
    /// and clicks ibtnLogin; the default password is the admin's valid one.
    /// </summary>
    static Page SignInAsAdmin(Browser b, string password = "admin123")
    {
        var page = b.Get("login.aspx");
        return b.Post(page, "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", password));
    }

    [Fact]
    public void Admin_signs_in_to_the_admin_home_with_its_cookies()
    {
        var b = new Browser();
        var page = SignInAsAdmin(b);
        Assert.EndsWith("/valbeVo/index.aspx", page.Url.AbsolutePath);
        Assert.Equal("Admin", b.Cookie("cUserType"));
        Assert.Equal("admin", b.Cookie("vcUserName"));
        // intAdmin comes back from the procedure's OUTPUT parameter
        Assert.Equal(SiteFixture.Scalar("select intAdmin from tblAdmin where vcUsername='admin'").ToString(), b.Cookie("intAdmin"));
        Assert.NotNull(b.Cookie(".CLASSICAUTH"));
        // the home page dispatches a signed-in admin to the admin home
        Assert.EndsWith("/valbeVo/index.aspx", b.Get("index.aspx").Url.AbsolutePath);
    }

    [Fact]
    public void A_wrong_password_or_an_empty_field_keeps_the_admin_out()
    {
        var b = new Browser();
        // A rejected password leaves the visitor on login.aspx with the error text and no
        // cUserType cookie.
        var page = SignInAsAdmin(b, "wrong");
        Assert.EndsWith("/login.aspx", page.Url.AbsolutePath);
        Assert.Contains("Username/Password are not valid", page.Text);
        Assert.Null(b.Cookie("cUserType"));

        // An empty password is stopped before any credential check, so only the required-field
        // message appears and not the invalid-credentials text.
        page = b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", ""));
        Assert.Contains("Please enter the password", page.Text);
        Assert.DoesNotContain("not valid", page.Text);
        Assert.Null(b.Cookie(".CLASSICAUTH"));
        // Without the auth ticket, a request for the admin area ends on login.aspx.
        Assert.EndsWith("/login.aspx", b.Get("valbeVo/index.aspx").Url.AbsolutePath);
    }

    [Fact]
    public void Signing_out_clears_the_ticket_and_the_cookies()
    {
        var b = new Browser();
        SignInAsAdmin(b);
        var page = b.Get("logout.aspx");
        Assert.Equal("/thankyou.aspx", page.Url.AbsolutePath);
        Assert.Equal("?type=exp", page.Url.Query);
        // This accepts either a removed or an emptied cUserType cookie, while the auth ticket must
        // be gone entirely.
        Assert.True(string.IsNullOrEmpty(b.Cookie("cUserType")));
        Assert.Null(b.Cookie(".CLASSICAUTH"));
        Assert.EndsWith("/login.aspx", b.Get("valbeVo/index.aspx").Url.AbsolutePath);
        // The Log=1 query is what makes the login page show the signed-out message.
        Assert.Contains("You Have Successfully Logged Out", b.Get("login.aspx?Log=1").Text);
    }

    [Fact]
    public void An_anonymous_visitor_gets_the_home_page_and_signs_up_for_the_newsletter()
    {
        var b = new Browser();
        // An empty path for a visitor who is not signed in resolves to home.aspx.
        var home = b.Get("");
        Assert.Equal("/home.aspx", home.Url.AbsolutePath);
        string email = "news" + Guid.NewGuid().ToString("N")[..8] + "@example.com";
        var page = b.Post(home, "ImgbtnSignup", ("txtName", "Reader"), ("txtEmail", email));
        Assert.Equal("/thankyou.aspx", page.Url.AbsolutePath);
        Assert.Contains("Thank you for subscribing", page.Text);
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblNewsLetterSignUp where vcEmail=@e", ("@e", email))));

        // Each retry fetches a fresh home page; the same address is refused the second time, and a
        // malformed one fails validation.
        page = b.Post(b.Get("home.aspx"), "ImgbtnSignup", ("txtName", "Reader"), ("txtEmail", email));
        Assert.Contains("Email Id already Exists", page.ById("lblMessage").TextContent);
        page = b.Post(b.Get("home.aspx"), "ImgbtnSignup", ("txtName", "Reader"), ("txtEmail", "not-an-address"));
        Assert.Contains("Please Enter Valid Email", page.ById("lblMessage").TextContent);
    }

    [Fact]
    public void The_home_page_shows_a_member_and_footer_banners_and_its_quick_search_opens_the_results()
    {
        // Footer ads are switched off so that only the inserted left ad is active; the right slot
        // then has none and shows images/banner_bot.gif instead.
        SiteFixture.Exec("update tblBannerAds set intStatus = 0 where vcPage like 'FooterAd%'");
        SiteFixture.Exec("insert into tblBannerAds (vcName, intType, vcFileName, vcWebAddress, vcPage, intStatus) " +
                         "values ('Advertiser', 3, 'footer-left.gif', 'http://example.com/', 'FooterAdLeft', 1)");
        SiteFixture.Exec("insert into tblMember (vcUsername, vcFirstName, intStatus) values ('featured', 'Featured', 2)");
        var b = new Browser();
        var home = b.Get("home.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, home.Status);
        Assert.EndsWith("BannerAds/footer-left.gif", home.ById("ibtnFooterBannerAdLeft").GetAttribute("src"));
        Assert.EndsWith("images/banner_bot.gif", home.ById("ibtnFooterBannerAdRight").GetAttribute("src"));
        // Checks that the fallback image is actually served, not only referenced.
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Get(home.ById("ibtnFooterBannerAdRight").GetAttribute("src")).Status);
        var profile = b.Get(home.Doc.QuerySelector("#featuredMember a[href*='members_profile.aspx']").GetAttribute("href"));
        Assert.Equal(System.Net.HttpStatusCode.OK, profile.Status);
        var page = b.Post(home, "ibtnSubmit", ("txtMake", "Ford"), ("txtModel", "Model"), ("txtFYear", "1950"), ("txtTYear", "1968"));
        Assert.Equal("/search_results.aspx", page.Url.AbsolutePath);
        Assert.Equal(System.Net.HttpStatusCode.OK, page.Status);
    }

    [Fact]
    public void A_database_error_reaches_the_page_as_the_data_class_message()
    {
        // The renamed table makes the signup insert fail, and finally restores the name even when
        // the assertion fails, so later tests still find the table.
        SiteFixture.Exec("rename table tblNewsLetterSignUp to tblNewsLetterSignUpOff");
        try
        {
            var b = new Browser();
            var page = b.Post(b.Get("home.aspx"), "ImgbtnSignup", ("txtName", "Reader"), ("txtEmail", "closed@example.com"));
            Assert.Contains("Table 'classic.tblnewslettersignup' doesn't exist", page.ById("lblMessage").TextContent);
        }
        finally
        {
            SiteFixture.Exec("rename table tblNewsLetterSignUpOff to tblNewsLetterSignUp");
        }
    }

    [Fact]
    public void A_right_banner_for_the_page_shows_and_counts_its_clicks()
    {
        string file = "right" + Guid.NewGuid().ToString("N")[..8] + ".gif";
        // Other banners for dealers_help.aspx are switched off so the inserted one is the banner
        // the page shows.
        SiteFixture.Exec("update tblBannerAds set intStatus = 0 where vcPage = 'dealers_help.aspx'");
        SiteFixture.Exec("insert into tblBannerAds (vcName, vcEmailAddress, intType, vcFileName, vcWebAddress, vcPage, vcBannerName, intStatus, intClicks) " +
                         "values ('Advertiser', 'ad@example.com', 1, @f, 'http://example.com/', 'dealers_help.aspx', 'Test banner', 1, 0)", ("@f", file));
        // The random file name is unique, so it picks out the generated id of the inserted row.
        var id = SiteFixture.Scalar("select intBannerId from tblBannerAds where vcFileName=@f", ("@f", file));
        var b = new Browser();
        var page = b.Get("dealers_help.aspx");
        var img = page.ById("ibtnBannerAd");
        Assert.EndsWith("BannerAds/" + file, img.GetAttribute("src"));
        // Clicking the banner posts back, and its intClicks goes from the inserted 0 to 1.
        b.Post(page, "ibtnBannerAd");
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select intClicks from tblBannerAds where intBannerId=@i", ("@i", id))));
    }
}
