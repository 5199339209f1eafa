/*
 * Tests that walk the site's links as a visitor, the admin, a new member and a new dealer would,
 * checking that each linked page opens at its own address with status 200. Each test drives its
 * own Browser, which keeps cookies between requests, so signing in through Admin or SignIn must
 * come before any page that needs it. SignIn writes its account straight into the database through
 * SiteFixture.Exec, while Admin depends on an admin account already being there. Links reads a
 * page's targets, and FollowsAll then fetches each one and compares the address it finally
 * reached, so a redirect to a sign-in or error page fails the test.
 */
using System.Net;
using Xunit;

namespace Classic.Tests;

/// <summary>Getting around: the site map, the admin home, the member and dealer page tops,
/// and the admin pages served from valbeVo/.</summary>
[Collection("site")]
public class NavigationTests
{
    /// <summary>
    /// Eight hex characters from a fresh Guid follow the prefix, so Unique("n") gives a
    /// nine-character name and rows inserted in one run don't clash with rows left by earlier runs.
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    static Browser Admin()
    {
        var b = new Browser();
        // The login page is fetched first so that Post can send back its hidden fields. A failed
        // sign-in stays on login.aspx, so the path assertion below is the check that sign-in
        // worked.
        var home = b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        Assert.Equal("/valbeVo/index.aspx", home.Url.AbsolutePath);
        return b;
    }

    /// <summary>The page's links, resolved against the page's own address.</summary>
    static List<string> Links(Page p) =>
        p.Doc.QuerySelectorAll("a[href]").Select(a => new Uri(p.Url, a.GetAttribute("href")).PathAndQuery).ToList();

    /// <summary>Asserts the page links to each of the pages (paths from the site root) and that each
    /// opens as itself with 200, not a sign-in page or an error.</summary>
    static void FollowsAll(Browser b, Page from, params string[] pages)
    {
        // Links come back as path plus query, so "/" + page matches a link however relatively the
        // page wrote it, and query strings such as ?type=1 must match exactly.
        var links = Links(from);
        foreach (var page in pages)
        {
            Assert.Contains("/" + page, links);
            var p = b.Get(page);
            // A page that redirects to a sign-in page still ends with 200, so the final path and
            // query must also equal the one requested. The message reports the status and the
            // address reached.
            Assert.True(p.Status == HttpStatusCode.OK && p.Url.PathAndQuery == "/" + page,
                page + " answered " + p.Status + " at " + p.Url);
        }
    }

    /// <summary>A new active member or dealer, signed in through its own sign-in page; returns the page it lands on.</summary>
    static Page SignIn(Browser b, string type)
    {
        string user = Unique("n");
        // The type argument also picks the plan: 2 for a dealer and 0 otherwise. The unique name
        // is used as the username and the last name, and it builds the email, so each call makes
        // one separate account.
        SiteFixture.Exec("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, cUserType, intPlanType, intStatus, intCountry) " +
            "values (@u, PasswordHash('t', 'pw12345'), 'Pat', @u, @e, @t, @p, 2, 233)", ("@u", user), ("@e", user + "@example.com"), ("@t", type), ("@p", type == "dealer" ? 2 : 0));
        // Each sign-in page names its button differently. Any type other than "dealer" goes
        // through the member page.
        return type == "dealer"
            ? b.Post(b.Get("dealers.aspx"), "ibtnLogin", ("txtUsername", user), ("txtPassword", "pw12345"))
            : b.Post(b.Get("members.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "pw12345"));
    }

    [Fact]
    public void A_visitor_reaches_every_job_start_page_from_home_and_the_site_map()
    {
        // A new Browser carries no cookies, so every link here is checked as an anonymous visitor
        // sees it.
        var b = new Browser();
        var home = b.Get("home.aspx");
        FollowsAll(b, home, "advanced_search.aspx", "parts.aspx", "post_ad.aspx", "Classic_Car_Price_Guide.aspx", "dealers.aspx",
            "car_forum.aspx", "car_clubs.aspx", "events_calendar.aspx?type=1", "members.aspx", "sitemap.aspx");
        var map = b.Get("sitemap.aspx");
        FollowsAll(b, map, "advanced_search.aspx", "vehicle_locator.aspx", "browse_cars.aspx", "parts.aspx", "post_ad.aspx",
            "Classic_Car_Price_Guide.aspx", "dealers.aspx", "car_forum.aspx", "forum_login.aspx", "forum_registration.aspx",
            "car_clubs.aspx", "featured_clubs.aspx", "1CAR_Clubs.aspx", "submit_car_club.aspx", "events_calendar.aspx?type=1",
            "submit_event.aspx", "members.aspx", "members_registration.aspx", "dealer_registration.aspx", "contact_us.aspx",
            "report_a_bug.aspx", "testimonials.aspx", "tell_a_friend.aspx");
        // the price guide, where a member lands, shows the member's page top to members only
        Assert.DoesNotContain("/members_home.aspx", Links(b.Get("Classic_Car_Price_Guide.aspx")));
    }

    [Fact]
    public void The_admin_home_links_to_each_admin_start_page_and_each_opens_for_the_admin()
    {
        var b = Admin();
        var home = b.Get("valbeVo/index.aspx?nav=AHM");
        // FollowsAll takes paths from the site root, so each admin page gets the valbeVo/ prefix
        // before it is compared with the home page's resolved links.
        FollowsAll(b, home, new[] {
            "admin_list.aspx?nav=ADL", "makes_list.aspx?nav=MAM", "models_list.aspx?nav=MOM", "categories_list.aspx?nav=CAM",
            "businesscategories_list.aspx?nav=BCM", "plans_list.aspx?nav=PPM", "CouponCodes_list.aspx?nav=CCM",
            "members.aspx?nav=UML", "dealers.aspx?nav=UDL", "forgot_password.aspx", "testimonials_list.aspx?nav=TSM",
            "ads_list.aspx?nav=ADM", "post_ad_plan.aspx?nav=ADM", "hvtSubscribers.aspx?nav=HVTS", "clubs_list.aspx?nav=CLM",
            "banner_ads_list.aspx?nav=BNM", "forum_category.aspx?nav=CAT", "forum_moderation.aspx?nav=FMS",
            "bugreport_list.aspx", "Contactus.aspx", "news_letters.aspx", "FileRead.aspx", "hvtmanagement.aspx",
            "Report_AdHits.aspx", "Report_Clublist.aspx", "Report_EmailSent.aspx", "Report_ExpireAds.aspx", "report_HVTHits.aspx",
            "report_Hvt.aspx", "report_couponcode.aspx", "report_googlebase.aspx", "report_member.aspx", "memberReport.aspx",
            "dealers_refferal.aspx", "clubs_referral.aspx", "ad_link.aspx", "add_link.aspx" }.Select(p => "valbeVo/" + p).ToArray());

        Assert.Contains("/logout.aspx", Links(home));
        b.Get("logout.aspx");
        // Asking for the admin home after logout must end on login.aspx. This shows the session
        // really ended, not just that a logout link exists.
        Assert.EndsWith("/login.aspx", b.Get("valbeVo/index.aspx").Url.AbsolutePath);
    }

    [Fact]
    public void The_moved_admin_pages_refuse_a_visitor_and_the_admin_adds_a_forum_category_there()
    {
        var visitor = new Browser();
        // Every page in this list, with or without a query, must send an anonymous Browser to the
        // root login.aspx.
        foreach (var page in new[] { "Contactus.aspx", "view_contactus.aspx?id=1", "forum_category.aspx", "forum_moderation.aspx",
                     "add_forum_category.aspx", "edit_forum_category.aspx?intCatId=1", "addforum.aspx", "edit_forum.aspx?intforumid=1",
                     "viewforum.aspx?forumid=1", "viewtopic.aspx?topicid=1", "upgrade_dealer_payment.aspx?mid=1&uname=x",
                     "adminviewimage.aspx?imagec=a.jpg", "viewimage.aspx?type=c" })
            Assert.Equal("/login.aspx", visitor.Get("valbeVo/" + page).Url.AbsolutePath);
        // This page answers only under valbeVo, so the root path gives 404.
        Assert.Equal(HttpStatusCode.NotFound, visitor.Get("add_forum_category.aspx").Status);

        var b = Admin();
        string name = Unique("Cat ");
        var p = b.Get("valbeVo/forum_category.aspx?nav=CAT");
        // The add page is opened through the list page's own link instead of a typed address, so
        // the link itself is what gets tested.
        p = b.Get(Links(p).First(l => l.EndsWith("/add_forum_category.aspx")));
        p = b.Post(p, "ibtnAddNew", ("txtCategoryName", name));
        Assert.Equal("/valbeVo/forum_category.aspx", p.Url.AbsolutePath);
        // The name is unique, so a count of exactly one shows that the post inserted one row and
        // did not duplicate it.
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblForumCategory where vcCatName=@n", ("@n", name))));

        // the image pages that valbeVo pages open answer there, with the image from the site's folders
        Assert.Equal("../CommunityImages/a.jpg", b.Get("valbeVo/adminviewimage.aspx?imagec=a_imgcrop.jpg").ById("imgView").GetAttribute("src"));
        // The cookie is set in the Browser's container for the site root, and the page is expected
        // to build the image path from it, here b.jpg.
        b.Cookies.Add(new Uri(SiteFixture.Root), new Cookie("vcImage", "b.jpg"));
        Assert.Equal("../BusinessImages/b.jpg", b.Get("valbeVo/viewimage.aspx?type=b").ById("imgView").GetAttribute("src"));
    }

    [Fact]
    public void The_admin_login_forgot_link_opens_the_admins_own_recovery()
    {
        var b = new Browser();
        var login = b.Get("login.aspx");
        // The link is found by its visible text and requested as written, so it resolves against
        // the client's base address at the site root.
        var forgot = b.Get(login.Doc.QuerySelectorAll("a").First(a => a.TextContent == "Forgot password").GetAttribute("href"));
        // Landing under /Admin/ with a txtEmail field shows that the admin's own recovery form
        // opened, not another sign-in page.
        Assert.Equal("/Admin/forgot_password.aspx", forgot.Url.AbsolutePath);
        Assert.NotNull(forgot.ById("txtEmail"));
    }

    [Fact]
    public void A_member_just_signed_in_reaches_each_member_page_from_the_page_top()
    {
        var b = new Browser();
        var landed = SignIn(b, "member");
        // Members land on the price guide. The visitor test checks that the same page shows no
        // member links to someone signed out.
        Assert.Equal("/Classic_Car_Price_Guide.aspx", landed.Url.AbsolutePath);
        FollowsAll(b, landed, "members_home.aspx", "members_my_ads.aspx", "members_my_garage.aspx", "members_my_friends.aspx",
            "members_my_messagecenter.aspx", "members_my_saved_searches.aspx", "members_referral_layout.aspx",
            "members_my_valuation_guide.aspx", "members_update_profile.aspx?type=nav");
        var profile = b.Get("members_update_profile.aspx?type=nav");
        // The profile page has its own links to both profile kinds, and these are followed
        // separately from the page top.
        FollowsAll(b, profile, "members_update_community_profile.aspx?type=nav", "members_update_business_profile.aspx?type=nav");

        Assert.Contains("/logout.aspx", Links(landed));
        b.Get("logout.aspx");
        // Cookie returns null when the cookie is gone, so IsNullOrEmpty covers both a removed
        // cookie and a cleared one.
        Assert.True(string.IsNullOrEmpty(b.Cookie("cUserType")));
    }

    [Fact]
    public void A_dealer_just_signed_in_reaches_each_dealer_page_from_the_page_top()
    {
        var b = new Browser();
        var landed = SignIn(b, "dealer");
        // Dealers land on their ads page, which is also one of the page-top links followed below.
        Assert.Equal("/dealers_our_ads.aspx", landed.Url.AbsolutePath);
        FollowsAll(b, landed, "dealers_my_account.aspx", "dealers_console.aspx", "dealers_our_ads.aspx", "dealers_my_inventory.aspx",
            "manage_website.aspx", "dealers_my_messagecenter.aspx", "dealers_my_friends.aspx", "dealers_our_saved_searches.aspx",
            "dealers_referral_layout.aspx", "traffic_stats.aspx", "dealers_inventory_valuation_guide.aspx",
            "dealers_update_profile.aspx?type=nav");
        var profile = b.Get("dealers_update_profile.aspx?type=nav");
        FollowsAll(b, profile, "dealers_update_business_profile.aspx?type=nav", "dealers_update_community_profile.aspx?type=nav");

        Assert.Contains("/logout.aspx", Links(landed));
        b.Get("logout.aspx");
        Assert.True(string.IsNullOrEmpty(b.Cookie("cUserType")));
    }
}
