/*
 * End-to-end tests that drive the classifieds site through its pages with Browser, seed and check
 * rows in the shared database through SiteFixture, and steer a local payment gateway stub over
 * HTTP. Every test makes its own members, makes, models, categories and coupons with NewName-based
 * tags, so rows left by other tests in the same database don't change its counts. Catalog and Ad
 * write rows directly. SignUp, SignIn and the post-ad steps go through the real forms. Before each
 * charge, ApproveNext or Drain sets what the stub will answer, and LastCharge reads back what the
 * site sent.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Classic.Tests;

/// <summary>Ads posted, paid for, given photos and renewed by sellers; vehicles and parts found,
/// viewed, printed, shown to a friend, garaged and asked about by buyers.</summary>
[Collection("site")]
public class AdsTests
{
    /// <summary>
    /// Base address of the gateway stub: a POST to approve-next approves the next charge, a POST
    /// with DRAIN=1 uses up leftover approvals, and a GET returns the text of the last charge.
    /// </summary>
    const string Gateway = "http://127.0.0.1:8081/";

    /// <summary>A small valid PNG (8x6) for the photo upload.</summary>
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAIAAABxZ0isAAAAEklEQVR4nGP4z8CAFWEXpZMEADMoL9HswQX5AAAAAElFTkSuQmCC");

    /// <summary>
    /// A GUID in "N" format is 32 hex digits with no hyphens, so this gives "a" plus 12 of them, 13
    /// characters in all. It serves as username, catalog tag and coupon suffix.
    /// </summary>
    static string NewName() => "a" + Guid.NewGuid().ToString("N")[..12];

    /// <summary>
    /// Also reads single non-count values such as intStatus, so Assert.Equal(1L, Count("select
    /// intStatus ...")) checks the status itself and not a row count.
    /// </summary>
    static long Count(string sql, params (string, object)[] args) => Convert.ToInt64(SiteFixture.Scalar(sql, args));

    /// <summary>
    /// The appended select returns the auto-increment id of the row just inserted. It relies on
    /// both statements running in one Scalar call on the same connection.
    /// </summary>
    static int Insert(string sql, params (string, object)[] args)
        => Convert.ToInt32(SiteFixture.Scalar(sql + "; select last_insert_id()", args));

    /// <summary>Signs a new member up through members_registration.aspx.</summary>
    static string SignUp()
    {
        // The password "secret1" here must match the one SignIn posts. The member is registered in
        // a throwaway Browser, so the caller gets only the username and must sign in on its own
        // session.
        string user = NewName();
        var b = new Browser();
        var p = b.Post(b.Get("members_registration.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"),
            ("txtRPassword", "secret1"), ("txtFName", "First"), ("txtLName", "Last"), ("txtEmail", user + "@example.test"),
            ("txtSAddress1", "1 Main St"), ("txtCity", "Springfield"), ("ddlState", "1"), ("txtZip", "12345"));
        // Registration counts as done only when the post is redirected to the thank-you page with
        // type=MR. A validation error would stay on the form and fail here.
        Assert.Contains("thankyou.aspx?type=MR", p.Url.ToString());
        return user;
    }

    /// <summary>
    /// Posts the credentials on whatever login page is given and returns the page after the
    /// redirect, so callers can check where returnurl sent them.
    /// </summary>
    static Page SignIn(Browser b, Page login, string user)
        => b.Post(login, "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"));

    /// <summary>
    /// Member id by username. Convert.ToInt32 throws if no member has that name, failing the test
    /// at once.
    /// </summary>
    static int Id(string user) => Convert.ToInt32(SiteFixture.Scalar("select intMemberId from tblMember where vcUsername=@u", ("@u", user)));

    /// <summary>
    /// The state id as a string, ready to post as a ddlState or lstState value. It is matched by
    /// name and country value rather than hard-coded.
    /// </summary>
    static string Texas => SiteFixture.Scalar("select intStateID from tblState where intCountry=233 and vcStateName='Texas'").ToString();

    /// <summary>A make with one model and a category of the type (1 vehicles, 2 parts), all named after the tag.</summary>
    static (int make, int model, int cat) Catalog(string tag, int type = 1)
    {
        // Names are prefixed Mk, Md and Cat plus the tag, so tests can look for them in page text
        // and dropdowns.
        int make = Insert("insert into tblMake (vcMake) values (@m)", ("@m", "Mk" + tag));
        int model = Insert("insert into tblModel (intMake, vcModel) values (@m, @n)", ("@m", make), ("@n", "Md" + tag));
        int cat = Insert("insert into tblCategory (vcCategory, intType) values (@c, @t)", ("@c", "Cat" + tag), ("@t", type));
        return (make, model, cat);
    }

    /// <summary>A listed (paid, not expired) ad of the member.</summary>
    static int Ad(int mid, string title, (int make, int model, int cat) c, decimal price = 5000, int type = 1,
        string part = null, string description = "Nice car<br>")
        => Insert("insert into tblAdTitle (intMemberId, vcTitle, mPrice, vcYear, intMake, intModel, intCategoryID, intAdType," +
            " vcPartName, intAdPlan, intStatus, exDate, vcCity, vcState, vcDescription, vcPhone, bInventory) values (@m, @t, @p," +
            " '1965', @mk, @md, @c, @ty, @pt, 2, 2, now() + interval 30 day, 'Austin', 'Texas', @d, '555-0100', 0)",
            ("@m", mid), ("@t", title), ("@p", price), ("@mk", c.make), ("@md", c.model), ("@c", c.cat), ("@ty", type),
            ("@pt", (object)part ?? DBNull.Value), ("@d", description));

    /// <summary>
    /// Blocks on .Result. EnsureSuccessStatusCode throws if the stub refuses, so the test stops
    /// before any checkout that depends on an approval.
    /// </summary>
    static void ApproveNext()
    {
        using var http = new HttpClient();
        http.PostAsync(Gateway + "approve-next", new StringContent("")).Result.EnsureSuccessStatusCode();
    }

    /// <summary>Uses up approvals that other callers left, so that the next charge is declined.</summary>
    static void Drain()
    {
        using var http = new HttpClient();
        // The loop body is empty: each condition check posts DRAIN=1 and reads the reply. It stops
        // as soon as a reply starts with "RESULT=12", or after 20 posts. If the prefix never
        // comes, it returns silently, and the later declined-message assertion is what fails.
        for (int i = 0; i < 20 && !http.PostAsync(Gateway, new StringContent("DRAIN=1")).Result.Content.ReadAsStringAsync().Result.StartsWith("RESULT=12"); i++) { }
    }

    static string LastCharge()
    {
        using var http = new HttpClient();
        // Tests search this text for fields such as AMT=68.00 or STREET[15]=...
        return http.GetStringAsync(Gateway).Result;
    }

    /// <summary>
    /// The expiry year is always two years after the current one, so the card is never expired
    /// whenever the tests run. Tests add overriding fields after these with a collection spread.
    /// </summary>
    static (string, string)[] Billing => new[] {
        ("txtFName", "Pat"), ("txtLName", "Buyer"), ("txtEmail", "pat@example.test"), ("txtAddress", "1 Main St"),
        ("txtCity", "Austin"), ("ddlState", "TX"), ("txtZip", "73301"), ("txtCreditName", "Pat Buyer"), ("ddlCardType", "Visa"),
        ("txtCardNo", "4111111111111111"), ("ddlMonth", "12"), ("ddlYear", (DateTime.Today.Year + 2).ToString()),
        ("txtVerify", "123") };

    /// <summary>The __doPostBack target of a LinkButton whose name ends with the id (in the given grid row, if any).</summary>
    static string Target(Page p, string id, string rowText = null)
    {
        // With rowText, a link is kept only if its enclosing table row contains that text. "==
        // true" also drops links that have no row, where Closest gives null.
        var links = p.Doc.QuerySelectorAll("a[href^='javascript:__doPostBack']")
            .Where(a => rowText == null || a.Closest("tr")?.TextContent.Contains(rowText) == true);
        // An href such as javascript:__doPostBack('x$y$lbnRenew','') splits on quotes with the
        // target at index 1. Matching on "$" + id accepts ids prefixed by naming containers. First
        // throws when nothing matches, failing the test.
        return links.Select(a => a.GetAttribute("href")!.Split('\'')[1]).First(t => t == id || t.EndsWith("$" + id));
    }

    /// <summary>
    /// No submit button is named. The server raises the event from __EVENTTARGET, which goes first,
    /// followed by any extra field values.
    /// </summary>
    static Page Click(Browser b, Page p, string id, string rowText = null, params (string, string)[] values)
        => b.Post(p, null, values.Prepend(("__EVENTTARGET", Target(p, id, rowText))).ToArray());

    /// <summary>What WebForms' script does for an ImageButton with a PostBackUrl: posts the form to that page.</summary>
    static Page CrossPagePost(Browser b, Page p, string id)
    {
        // Takes the first double-quoted string in the onclick script that contains ".aspx" (group
        // 1, without the quotes) as the target page.
        string url = Regex.Match(p.ById(id).GetAttribute("onclick"), "\"([^\"]+\\.aspx[^\"]*)\"").Groups[1].Value;
        // Retargets the form's action before posting, so the button's fields go to the other page
        // as the browser script would send them.
        p.Doc.Forms[0].SetAttribute("action", url);
        return b.Post(p, id);
    }

    /// <summary>
    /// Reads the options the server rendered with a selected attribute, so it shows what the page
    /// restored (for example from a saved search), not anything posted.
    /// </summary>
    static string[] Selected(Page p, string id)
        => p.ById(id).QuerySelectorAll("option[selected]").Select(o => o.TextContent).ToArray();

    /// <summary>A signed-in member's ad from post_ad.aspx to the payment page (plan 3, no valuation add-on).</summary>
    static Page ToPayment(Browser b, string user, out int ad)
    {
        // A fresh catalog per call keeps the posted make and model unique to this ad.
        var c = Catalog(NewName());
        var p = b.Post(b.Get("post_ad.aspx"), "iBtnAd1");
        // Skips the plan page and goes straight to hvt_info.aspx with plan 3. ibtnNo declines the
        // add-on, which gives a 19.00 total.
        p = b.Post(b.Get("hvt_info.aspx?plan=3"), "ibtnNo");
        // Only a browser that is not yet signed in is sent to the login page, so the helper works
        // for both.
        if (p.Url.AbsolutePath == "/post_ad_login.aspx") p = SignIn(b, p, user);
        // A post with no button only triggers the make dropdown's postback, which fills ddlModel.
        // The model id posted next is only accepted once that list holds it.
        p = b.Post(p, null, ("ddlMake", c.make.ToString()));
        p = b.Post(p, "ibtnSubmit", ("txtAdtitle", "Unpaid " + user), ("ddlCategory", c.cat.ToString()), ("ddlYear", "1970"),
            ("ddlModel", c.model.ToString()), ("txtPrice", "9000"), ("txtDescription", "Runs"), ("txtCity", "Austin"),
            ("ddlState", Texas), ("txtPhone", "555-0101"));
        Assert.Equal("/post_ad_payment.aspx", p.Url.AbsolutePath);
        // The site keeps the new ad's id in the adid cookie, which is the only way the test learns
        // it.
        ad = int.Parse(b.Cookie("adid"));
        return p;
    }

    // ------------------------------------------------------------------ post an ad

    [Fact]
    public void A_member_posts_an_ad_pays_for_it_with_the_valuation_add_on_and_uploads_its_photo()
    {
        // The member is registered in another browser, so this session starts anonymous and is
        // asked to sign in partway through the flow.
        string user = SignUp();
        var c = Catalog(NewName());
        var b = new Browser();
        var p = b.Post(b.Get("post_ad.aspx"), "iBtnAd1");
        Assert.Equal("/post_ad_select_plan.aspx?adtype=1", p.Url.PathAndQuery);
        Assert.Equal("1", b.Cookie("adType"));
        // Plan 3 costs 19.00 and plan 1 costs 49.00.
        Assert.Equal("19.00", p.ById("lblCost3").TextContent);
        Assert.Equal("49.00", p.ById("lblCost1").TextContent);

        // ibtnGo3 posts to another page through its PostBackUrl, so it needs CrossPagePost rather
        // than a plain Post.
        p = CrossPagePost(b, p, "ibtnGo3");
        Assert.Equal("/hvt_info.aspx?plan=3", p.Url.PathAndQuery);
        // Accepting the add-on while anonymous leads to login, with returnurl pointing at the
        // vehicle details step.
        p = b.Post(p, "ibtnYes");
        Assert.Equal("/post_ad_login.aspx?returnurl=post_ad_vehicle_info.aspx", p.Url.PathAndQuery);
        p = SignIn(b, p, user);
        Assert.Equal("/post_ad_vehicle_info.aspx", p.Url.PathAndQuery);
        Assert.Equal("3", b.Cookie("plan"));

        // The make-only postback fills the model list, which the next line checks.
        p = b.Post(p, null, ("ddlMake", c.make.ToString()));
        Assert.Contains("Md", p.ById("ddlModel").TextContent);
        // The description has a newline and angle brackets, to check how it is stored.
        p = b.Post(p, "ibtnSubmit", ("txtAdtitle", "Title " + user), ("ddlCategory", c.cat.ToString()), ("ddlYear", "1967"),
            ("ddlModel", c.model.ToString()), ("txtPrice", "12500"), ("txtDescription", "Two owners\nNo <rust>"),
            ("txtCity", "Austin"), ("ddlState", Texas), ("txtPhone", "555-0101"));
        Assert.Equal("/post_ad_payment.aspx", p.Url.AbsolutePath);
        int ad = int.Parse(b.Cookie("adid"));
        // Before payment the ad's intStatus is 1. The stored description has each line break
        // turned into <br>, a trailing <br> added and the brackets HTML-encoded.
        Assert.Equal(1L, Count("select intStatus from tblAdTitle where intAdTitle=@a and intMemberId=@m and vcDescription=@d",
            ("@a", ad), ("@m", Id(user)), ("@d", "Two owners<br>No &lt;rust&gt;<br>")));
        Assert.Contains("HVT Subscription", p.ById("lblHvt").TextContent);
        // 68.00 is plan 3's 19.00 plus 49.00 for the add-on.
        Assert.Equal("68.00", p.ById("lblTotal").TextContent);

        // Approval must be queued before the charge is submitted, or the stub may decline it.
        ApproveNext();
        p = b.Post(p, "ibtnSubmit", Billing);
        Assert.Equal("/post_ad_payment_confirmation.aspx", p.Url.AbsolutePath);
        Assert.Contains("AMT=68.00", LastCharge());
        // A paid ad has status 2, keeps the 68 charged as mPlanAmount and expires about 90 days
        // out. The 89 to 91 day window absorbs the seconds between payment and query.
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@a and intStatus=2 and intAdPlan=3 and" +
            " mPlanAmount=68 and intAdType=1 and exDate between now() + interval 89 day and now() + interval 91 day", ("@a", ad)));
        // The add-on gives the member a subscription lasting more than 360 days.
        Assert.Equal(1L, Count("select count(*) from tblHVTSubscribers where intMemberId=@m and dtExpiresOn > now() + interval 360 day",
            ("@m", Id(user))));

        p = b.Post(p, "ibtnSubmit");
        Assert.Equal("/post_ad_upload_photos.aspx", p.Url.AbsolutePath);
        Assert.Single(p.Doc.QuerySelectorAll("input[type=file]"));   // plan 3: one photo
        // A multipart post with the PNG under the field name upload and a caption.
        p = b.PostFiles(p, "ibtnSubmit", new() { ["upload"] = ("front.png", Png) }, ("txtCaption", "Front view"));
        Assert.Equal("/post_ad_upload_photos_confirmation.aspx", p.Url.AbsolutePath);
        string image = (string)SiteFixture.Scalar("select vcImageName from tblAdPhoto where intAdTitle=@a and vcCaption='Front view'", ("@a", ad));
        // Five levels above the test output folder. With the usual bin/<config>/<framework>
        // layout, that is the repository root that holds src.
        string repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        // The uploaded file is stored in a folder named after the member id, under the name
        // recorded in tblAdPhoto.
        Assert.True(File.Exists(Path.Combine(repo, "src", "AdImages", Id(user).ToString(), image)));

        p = b.Post(p, "ibtnSubmit");   // to Default.aspx, which sends a signed-in member on
        Assert.DoesNotContain("post_ad", p.Url.AbsolutePath);
    }

    [Fact]
    public void A_declined_charge_or_an_unreachable_gateway_shows_the_gateways_message_and_leaves_the_ad_unpaid()
    {
        string user = SignUp();
        var b = new Browser();
        var p = ToPayment(b, user, out int ad);
        // Without the add-on, the total is plan 3's price alone.
        Assert.Equal("19.00", p.ById("lblTotal").TextContent);

        // Leftover approvals from other tests would let this charge pass, so they are used up
        // first.
        Drain();
        // The override comes after Billing's own txtAddress. The assertion below expects this
        // later value to be the one charged.
        var declined = b.Post(p, "ibtnSubmit", [.. Billing, ("txtAddress", "1 Main St & Elm")]);
        Assert.Equal("/post_ad_payment.aspx", declined.Url.AbsolutePath);
        Assert.Matches("PNREF = V\\d+Declined", declined.ById("lblMessage").TextContent);
        // The bracketed figure is the value's length. "1 Main St & Elm" is 15 characters, which is
        // how the "&" reaches the gateway inside the field.
        Assert.Contains("&STREET[15]=1 Main St & Elm&", LastCharge());   // the "&" stays in the address

        // Saves the gateway URL of the first row so it can be put back.
        string url = (string)SiteFixture.Scalar("select vcPfurl from tblPayflowPro order by intPayflowId limit 1");
        // Points the stored gateway URL at a port on the loopback host, so the next charge can't
        // reach the stub.
        SiteFixture.Exec("update tblPayflowPro set vcPfurl='http://127.0.0.1:9/'");
        Page failed;
        try { failed = b.Post(p, "ibtnSubmit", Billing); }
        finally { SiteFixture.Exec("update tblPayflowPro set vcPfurl=@u", ("@u", url)); }
        Assert.Equal("/post_ad_payment.aspx", failed.Url.AbsolutePath);
        // No pattern is fixed for the connection error, only that some text follows "PNREF = ".
        Assert.Matches("PNREF = \\S.*", failed.ById("lblMessage").TextContent.Trim());   // the gateway error's text

        // After both failures the ad is still at status 1, and no payment row was written.
        Assert.Equal(1L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));
        Assert.Equal(0L, Count("select count(*) from tblAdPayment where intAdTitle=@a", ("@a", ad)));
        // the console offers no Renew for the unpaid ad (it has no plan to renew)
        var console = b.Get("members_home.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, console.Status);
        // Checks that no table cell on the console holds exactly the ad id.
        Assert.DoesNotContain(console.Doc.QuerySelectorAll("td"), td => td.TextContent.Trim() == ad.ToString());
    }

    [Fact]
    public void A_coupon_lowers_the_total_and_one_worth_the_whole_price_places_the_ad_without_payment()
    {
        // Coupon codes get a unique suffix, so repeated runs don't collide on the code.
        string user = SignUp(), small = "c5" + NewName(), whole = "c99" + NewName();
        // Two coupons are worth 5 and 99, and both expire in nine days.
        SiteFixture.Exec("insert into tblCouponCode (vcCouponCode, smValue, dtExpDate) values (@s, 5, now() + interval 9 day)," +
            " (@w, 99, now() + interval 9 day)", ("@s", small), ("@w", whole));
        var b = new Browser();
        var p = ToPayment(b, user, out int ad);

        p = b.Post(p, "ibtnCoupon", ("txtCouponCode", small));
        // 19.00 less the 5 coupon is 14.00.
        Assert.Equal("14.00", p.ById("lblTotal").TextContent);
        Assert.Equal("- $5.00", p.ById("lblCouponVal").TextContent);

        p = b.Post(p, "ibtnCoupon", ("txtCouponCode", whole));
        // The 99 coupon is more than the 19.00 price, yet the total shows 0.00, not a negative
        // amount.
        Assert.Equal("0.00", p.ById("lblTotal").TextContent);
        Assert.Contains("No need to fill up", p.ById("lblMessage").TextContent);
        // With nothing to pay, ibtnUploadPhoto places the ad and moves on with no card details and
        // no gateway call.
        p = b.Post(p, "ibtnUploadPhoto");
        Assert.Equal("/post_ad_upload_photos.aspx", p.Url.AbsolutePath);
        // The free ad is still placed (status 2), with 0 charged and the coupon code kept on the
        // ad.
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@a and intStatus=2 and mPlanAmount=0 and vcCouponCode=@c",
            ("@a", ad), ("@c", whole)));
        // Using the coupon also writes a tblRefferal row for this member with intAd=1.
        Assert.Equal(1L, Count("select count(*) from tblRefferal where vcCouponCode=@c and intRefUsedMemberId=@m and intAd=1",
            ("@c", whole), ("@m", Id(user))));
    }

    [Fact]
    public void A_dealer_places_a_part_ad_free_of_charge_until_the_plans_limit()
    {
        string user = NewName();
        // The dealer is inserted directly with plan type 1 and status 2. PasswordHash makes
        // "secret1" the password, so SignIn works for it.
        int mid = Insert("insert into tblMember (vcUsername, vcPassword, vcEmail, cUserType, intPlanType, intStatus, intCountry)" +
            " values (@u, PasswordHash('t', 'secret1'), @e, 'dealer', 1, 2, 233)", ("@u", user), ("@e", user + "@example.test"));
        // Type 2 makes this a parts category, which the part ad needs.
        var c = Catalog(NewName(), type: 2);
        int partType = Insert("insert into tblPartType (intCategoryID, vcPartType) values (@c, @n)", ("@c", c.cat), ("@n", "Pt" + user));
        var b = new Browser();
        SignIn(b, b.Get("members.aspx?returnurl=post_ad.aspx"), user);

        // For a dealer, iBtnAd2 skips plan selection and opens the details form as step 2 of 3.
        var p = b.Post(b.Get("post_ad.aspx"), "iBtnAd2");
        Assert.Equal("/post_ad_vehicle_info.aspx?adtype=2", p.Url.PathAndQuery);
        Assert.Contains("Step 2 of 3", p.ById("tdStepTitle").TextContent);
        // The category postback fills the part types, and the make postback fills the models. Both
        // must happen before the submit.
        p = b.Post(p, null, ("ddlCategory", c.cat.ToString()));
        p = b.Post(p, null, ("ddlMake", c.make.ToString()));
        p = b.Post(p, "ibtnSubmit", ("txtAdtitle", "Part " + user), ("ddlCategory", c.cat.ToString()), ("ddlPartType", partType.ToString()),
            ("ddlYear", "1966"), ("ddlModel", c.model.ToString()), ("txtPrice", "250"), ("txtDescription", "Rebuilt"),
            ("txtCity", "Austin"), ("ddlState", Texas), ("txtPhone", "555-0102"));
        // No payment step: the dealer goes straight to photos.
        Assert.Equal("/post_ad_upload_photos.aspx", p.Url.AbsolutePath);
        Assert.Contains("Step 3 of 3", p.ById("tdStepTitle").TextContent);
        // The dealer's part ad is placed at once under plan 1 with 0 charged. vcPartName holds the
        // part type's name, and the ad runs for more than 360 days.
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intMemberId=@m and intStatus=2 and intAdPlan=1 and mPlanAmount=0" +
            " and intAdType=2 and vcPartName=@pt and exDate > now() + interval 360 day", ("@m", mid), ("@pt", "Pt" + user)));

        for (int i = 0; i < 11; i++) Ad(mid, "Stock " + i, c);   // 12 active ads: plan 1's limit
        p = b.Get("post_ad.aspx");
        Assert.Equal("No more AD placement. Please upgrade your plan.", p.ById("lblMessage").TextContent);
        // Opening the details form directly doesn't get round the limit: the page renders without
        // its submit button.
        p = b.Get("post_ad_vehicle_info.aspx?adtype=1");
        Assert.Null(p.ById("ibtnSubmit"));
    }

    // ------------------------------------------------------------------ renew

    [Fact]
    public void A_member_renews_an_ad_from_the_console_and_the_payment_extends_it_by_90_days()
    {
        string user = SignUp();
        var b = new Browser();
        // Signs in first, so the console shows the ad that is seeded next.
        SignIn(b, b.Get("members.aspx?returnurl=members_home.aspx"), user);
        int ad = Ad(Id(user), "Renew " + user, Catalog(NewName()));
        // The expiry before renewal, to check that the renewal adds to it rather than starting
        // from today.
        var before = (DateTime)SiteFixture.Scalar("select exDate from tblAdTitle where intAdTitle=@a", ("@a", ad));

        // Clicks Renew in the console row that holds this ad's title.
        var p = Click(b, b.Get("members_home.aspx"), "lbnRenew", "Renew " + user);
        Assert.Equal("/post_ad_payment.aspx?type=renew", p.Url.PathAndQuery);
        // Renewing costs 29.00.
        Assert.Equal("29.00", p.ById("lblTotal").TextContent);

        ApproveNext();
        p = b.Post(p, "ibtnSubmit", Billing);
        Assert.Equal("/thankyou.aspx?type=renew", p.Url.PathAndQuery);
        // Exactly 90 days are added to the old expiry, whatever time is left on it.
        Assert.Equal(before.AddDays(90), (DateTime)SiteFixture.Scalar("select exDate from tblAdTitle where intAdTitle=@a", ("@a", ad)));
        // One payment row of 29 records the renewal, with a transaction number starting with V.
        Assert.Equal(1L, Count("select count(*) from tblAdPayment where intAdTitle=@a and mPlanAmount=29 and vcTransactionNo like 'V%'",
            ("@a", ad)));

        // A new ad paid for later in the same session is placed as a new ad (post_ad.aspx forgets the renewal).
        p = ToPayment(b, user, out int next);
        ApproveNext();
        p = b.Post(p, "ibtnSubmit", Billing);
        Assert.Equal("/post_ad_payment_confirmation.aspx", p.Url.AbsolutePath);
        // The new ad is paid and active (status 2). The renewed ad's expiry is unchanged, so the
        // second payment did not extend it too.
        Assert.Equal(2L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", next)));
        Assert.Equal(before.AddDays(90), (DateTime)SiteFixture.Scalar("select exDate from tblAdTitle where intAdTitle=@a", ("@a", ad)));
    }

    // ------------------------------------------------------------------ find a vehicle

    [Fact]
    public void Advanced_search_finds_the_ads_ten_a_page_saves_the_search_and_reopens_and_updates_it_as_saved()
    {
        string tag = NewName(), user = SignUp();
        var c = Catalog(tag);
        int seller = Id(SignUp());
        // Eleven ads priced 1000, 2000, up to 11000, all with "Clean" in the title.
        for (int i = 1; i <= 11; i++) Ad(seller, "Clean " + i, c, price: 1000 * i);
        var b = new Browser();
        var p = b.Get("advanced_search.aspx");
        // ibtnGetModels reloads the model list for the chosen make.
        p = b.Post(p, "ibtnGetModels", ("lstMake", c.make.ToString()));
        Assert.Contains("Md" + tag, p.ById("lstModel").TextContent);

        (string, string)[] form = { ("lstCategory", c.cat.ToString()), ("lstMake", c.make.ToString()), ("lstModel", c.model.ToString()),
            ("ddlFYear", "1960"), ("txtLPrice", "1000"), ("txtHPrice", "20000"), ("lstState", Texas), ("txtKeyword", "Clean") };
        p = b.Post(p, "ibtnSubmit", form);
        Assert.Equal("/search_results.aspx", p.Url.AbsolutePath);
        // Results show ten per page, so 11 matches fill a first page of 10.
        Assert.Contains("displaying 1 to 10 of 11 listings", p.ById("lblMessage").TextContent);
        p = Click(b, p, "lnkPrice");
        // After sorting by price, the first data row (row 0 is the header) shows the lowest price
        // in its fourth cell.
        Assert.Equal("1000.00", p.ById("dgSearch").QuerySelectorAll("tr")[1].Children[3].TextContent);
        // Finds the grid's ">" pager link and raises its postback target to reach page two.
        p = b.Post(p, null, ("__EVENTTARGET", p.Doc.QuerySelectorAll("#dgSearch a").First(a => a.TextContent == ">").GetAttribute("href")!.Split('\'')[1]));
        Assert.Contains("displaying 11 to 11 of 11", p.ById("lblMessage").TextContent);
        // With ascending price, the only ad on page two is the 11000 one, "Clean 11".
        Assert.Contains("Clean 11", p.ById("dgSearch").TextContent);

        // Saving a search while anonymous leads to login, with returnurl back to the results.
        p = b.Post(p, "ibtnSubmit", ("txtSearchName", "Saved " + tag));
        Assert.Equal("/members.aspx?returnurl=search_results.aspx", p.Url.PathAndQuery);
        p = SignIn(b, p, user);
        Assert.Equal("/save_search_confirmation.aspx", p.Url.AbsolutePath);
        // After login the search is saved. Its criteria text holds a make clause with this test's
        // make name, which is how its id is found.
        int sid = Convert.ToInt32(SiteFixture.Scalar("select intSavedSearch from tblSavedSearch where intMemberId=@m and vcName=@n" +
            " and intType=1 and vcCriteria like @q", ("@m", Id(user)), ("@n", "Saved " + tag), ("@q", "%b.vcMake in ('Mk" + tag + "')%")));

        var other = new Browser();
        SignIn(other, other.Get("members.aspx"), SignUp());
        // Another member opening the saved search gets the default form, not the saved criteria.
        Assert.Equal(new[] { "All Makes" }, Selected(other.Get("advanced_search.aspx?sid=" + sid), "lstMake"));
        var others = other.Get("search_results.aspx?sid=" + sid);
        // A viewer who doesn't own the search gets no Update button and no prefilled name.
        Assert.Null(others.ById("ibtnUpdate"));
        Assert.Null(others.ById("txtSearchName").GetAttribute("value"));

        // The owner gets the form filled back in from the saved criteria.
        p = b.Get("advanced_search.aspx?sid=" + sid);
        Assert.Contains("Cat" + tag, Selected(p, "lstCategory"));
        Assert.Equal(new[] { "1960" }, Selected(p, "ddlFYear"));
        Assert.Contains("Mk" + tag, Selected(p, "lstMake"));
        Assert.Contains("Md" + tag, Selected(p, "lstModel"));
        Assert.Contains("Texas", Selected(p, "lstState"));
        Assert.Equal("1000", p.ById("txtLPrice").GetAttribute("value"));
        Assert.Equal("20000", p.ById("txtHPrice").GetAttribute("value"));
        Assert.Equal("Clean", p.ById("txtKeyword").GetAttribute("value"));

        // Same criteria with the high price lowered to 5000, which leaves the ads priced 1000 to
        // 5000, five of them.
        p = b.Post(p, "ibtnSubmit", form.Where(f => f.Item1 != "txtHPrice").Append(("txtHPrice", "5000")).ToArray());
        Assert.Contains("of 5 listings", p.ById("lblMessage").TextContent);
        // On the owner's saved search, Update replaces the Save button.
        Assert.Null(p.ById("ibtnSubmit"));
        p = b.Post(p, "ibtnUpdate", ("txtSearchName", "Updated " + tag));
        Assert.Equal("/save_search_confirmation.aspx", p.Url.AbsolutePath);
        // The updated row keeps its id and takes the new name, and its stored search has the new
        // price range as ":1000,5000:".
        Assert.Equal(1L, Count("select count(*) from tblSavedSearch where intSavedSearch=@s and vcName=@n and vcSearch like '%:1000,5000:%'",
            ("@s", sid), ("@n", "Updated " + tag)));
    }

    [Fact]
    public void The_vehicle_locator_and_browsing_by_category_open_the_search_results()
    {
        string tag = NewName();
        var c = Catalog(tag);
        Ad(Id(SignUp()), "Locate " + tag, c);
        var b = new Browser();
        // The locator's make list also fills its models through ibtnGetModels.
        var p = b.Post(b.Get("vehicle_locator.aspx"), "ibtnGetModels", ("lstMake", c.make.ToString()));
        Assert.Contains("Md" + tag, p.ById("lstModel").TextContent);
        p = b.Post(p, "ibtnSubmit", ("lstCategory", c.cat.ToString()), ("lstMake", c.make.ToString()), ("lstModel", c.model.ToString()));
        Assert.Equal("/search_results.aspx", p.Url.AbsolutePath);
        Assert.Contains("Locate " + tag, p.ById("dgSearch").TextContent);

        p = b.Get("browse_cars.aspx");
        // Each category on the browse page has a direct link with the category name in the query
        // string.
        Assert.NotNull(p.Doc.QuerySelector("a[href$='search_results.aspx?category=Cat" + tag + "']"));
        var item = p.Doc.QuerySelectorAll("#dlCategories td").First(td => td.TextContent.Contains("Cat" + tag));
        // It also has a postback link inside its datalist cell, whose target is raised here.
        string target = item.QuerySelector("a[href^='javascript:__doPostBack']").GetAttribute("href").Split('\'')[1];
        p = b.Post(p, null, ("__EVENTTARGET", target));
        Assert.Equal("/search_results.aspx", p.Url.AbsolutePath);
        Assert.Contains("Locate " + tag, p.ById("dgSearch").TextContent);
    }

    [Fact]
    public void A_trial_dealers_search_also_lists_his_own_unpaid_ads()
    {
        string tag = NewName(), user = NewName();
        var c = Catalog(tag);
        // Plan type 5 is the plan whose own unpaid ads show in the dealer's searches.
        int mid = Insert("insert into tblMember (vcUsername, vcPassword, vcEmail, cUserType, intPlanType, intStatus, intCountry)" +
            " values (@u, PasswordHash('t', 'secret1'), @e, 'dealer', 5, 2, 233)", ("@u", user), ("@e", user + "@example.test"));
        int ad = Ad(mid, "Trial " + tag, c);
        // Sets the ad back to unpaid status 1 after Ad inserted it as listed.
        SiteFixture.Exec("update tblAdTitle set intStatus=1 where intAdTitle=@a", ("@a", ad));

        // Anonymous visitors don't see the unpaid ad.
        Assert.DoesNotContain("Trial " + tag, new Browser().Get("search_results.aspx?category=Cat" + tag).Text);
        var b = new Browser();
        SignIn(b, b.Get("members.aspx?returnurl=search_results.aspx"), user);
        // Signing in sets the intPlanType cookie to 5. With it, the dealer's own unpaid ad is
        // listed.
        Assert.Equal("5", b.Cookie("intPlanType"));
        Assert.Contains("Trial " + tag, b.Get("search_results.aspx?category=Cat" + tag).ById("dgSearch").TextContent);
    }

    // ------------------------------------------------------------------ an ad

    [Fact]
    public void A_buyer_views_prints_shows_a_friend_garages_and_asks_about_an_ad()
    {
        string tag = NewName(), seller = SignUp(), buyer = SignUp();
        int sellerId = Id(seller);
        // The description is stored already encoded, as the post-ad form would save it.
        int ad = Ad(sellerId, "View " + tag, Catalog(tag), description: "Two owners<br>No &lt;rust&gt;<br>");
        // Only a photo row, no file, is enough for the details page to build the image path.
        SiteFixture.Exec("insert into tblAdPhoto (intAdTitle, vcImageName, vcCaption) values (@a, 'front.png', 'Front')", ("@a", ad));
        var b = new Browser();

        // Opening the details with type=cnt records one hit for the ad.
        var p = b.Get("search_results_details.aspx?type=cnt&aid=" + ad);
        Assert.Equal("View " + tag, p.ById("lblAdTitle").TextContent);
        Assert.Equal(1L, Count("select count(*) from tblAdHit where intAdTitle=@a", ("@a", ad)));
        Assert.Contains("AdImages/" + sellerId + "/front.png", p.ById("lblDispImages").InnerHtml);

        var print = b.Get("print.aspx?aid=" + ad);
        // Print renders the stored markup as is: InnerHtml keeps the <br> tags and encoded
        // brackets, while TextContent shows the decoded text with the breaks adding no characters.
        Assert.Equal("Two owners<br>No &lt;rust&gt;<br>", print.ById("lblDesc").InnerHtml);
        Assert.Equal("Two ownersNo <rust>", print.ById("lblDesc").TextContent);

        // The link id is spelled as it is on the page.
        p = Click(b, p, "lbnEmailaFrieind");
        Assert.Equal("/show_to_friend.aspx?type=v&aid=" + ad, p.Url.PathAndQuery);
        p = b.Post(p, "ibtnSubmit", ("txtFromName", "Pat"), ("txtFromEmail", "pat@example.test"), ("txtToName", "Sam"),
            ("txtToEmail", tag + "@friend.test"), ("txtMessage", "Look at this"));
        Assert.Equal("/thankyou.aspx?type=Invite", p.Url.PathAndQuery);
        // Exactly one mail went to the friend's unique address, with a link back to the ad.
        Assert.Single(SiteFixture.Mails("To: <" + tag + "@friend.test>", "search_results_details.aspx?aid=" + ad));

        // Contacting and garaging while anonymous both send the buyer to login, each with its own
        // returnurl.
        p = b.Post(b.Get("search_results_details.aspx?aid=" + ad), "ibtnContact");
        Assert.Equal("/members.aspx?returnurl=contact_seller.aspx?aid=" + ad, p.Url.PathAndQuery);
        p = Click(b, b.Get("search_results_details.aspx?aid=" + ad), "lbnAddGarage");
        Assert.Equal("/members.aspx?returnurl=search_results_details.aspx?aid=" + ad, p.Url.PathAndQuery);
        p = SignIn(b, p, buyer);
        // After login the garage add goes through and lands on the thank-you page for the ad.
        Assert.Equal("/thankyou.aspx?type=grg&aid=" + ad, p.Url.PathAndQuery);
        Assert.Equal(1L, Count("select count(*) from tblGarage where intMemberId=@m and intAdTitle=@a", ("@m", Id(buyer)), ("@a", ad)));
        // A second add of the same ad is refused with a message, not stored twice.
        p = Click(b, b.Get("search_results_details.aspx?aid=" + ad), "lbnAddGarage");
        Assert.Equal("Already is in your garage", p.ById("lblMessage").TextContent);

        p = b.Post(p, "ibtnContact");
        Assert.Equal("/contact_seller.aspx?aid=" + ad, p.Url.PathAndQuery);
        // The contact page shows the seller's username.
        Assert.Equal(seller, p.ById("lblName").TextContent);
        p = b.Post(p, "ibtnSubmit", ("txtFName", "Pat"), ("txtSubject", "Still for sale?"), ("txtMessage", "Please call"));
        Assert.Equal("/thankyou.aspx?type=csc&aid=" + ad, p.Url.PathAndQuery);
        // The stored message gets a trailing <br> and records sender, recipient and ad.
        Assert.Equal(1L, Count("select count(*) from tblMembersMessages where intFromId=@f and intToId=@t and intAdTitle=@a" +
            " and vcSubject='Still for sale?' and vcMessage='Please call<br>'", ("@f", Id(buyer)), ("@t", sellerId), ("@a", ad)));
        // The seller is notified by mail with the ad id.
        Assert.Single(SiteFixture.Mails("To: <" + seller + "@example.test>", "Ad ID: " + ad));
        Assert.Contains("sent to the seller", b.Get("contact_seller_confirmation.aspx").Text);
    }

    [Fact]
    public void Contacting_a_member_from_a_profile_sends_the_message_without_an_ad()
    {
        string seller = SignUp(), buyer = SignUp();
        var b = new Browser();
        // prfid names the member to contact. Login returns straight to that contact page.
        var p = SignIn(b, b.Get("members.aspx?returnurl=contact_seller.aspx?prfid=" + Id(seller)), buyer);
        Assert.Equal(seller, p.ById("lblName").TextContent);
        p = b.Post(p, "ibtnSubmit", ("txtFName", "Pat"), ("txtSubject", "Hello"), ("txtMessage", "Nice garage"));
        Assert.Equal("/thankyou.aspx?type=csc", p.Url.PathAndQuery);
        // A message from a profile has no ad, so intAdTitle is null.
        Assert.Equal(1L, Count("select count(*) from tblMembersMessages where intFromId=@f and intToId=@t and intAdTitle is null",
            ("@f", Id(buyer)), ("@t", Id(seller))));
        Assert.Single(SiteFixture.Mails("To: <" + seller + "@example.test>", "New message in your message center"));
    }

    // ------------------------------------------------------------------ parts

    [Fact]
    public void Parts_search_finds_a_part_saves_and_reopens_the_search_and_shows_and_prints_the_part()
    {
        string tag = NewName(), user = SignUp();
        var c = Catalog(tag, type: 2);
        int partType = Insert("insert into tblPartType (intCategoryID, vcPartType) values (@c, @n)", ("@c", c.cat), ("@n", "Pt" + tag));
        // A type 2 ad whose part name matches the part type, so the parts search can find it.
        int ad = Ad(Id(SignUp()), "Carb " + tag, c, price: 250, type: 2, part: "Pt" + tag, description: "Rebuilt<br>Works<br>");
        var b = new Browser();

        // A category-only postback fills the part types. The make postback that follows re-sends
        // the category so it isn't lost.
        var p = b.Post(b.Get("parts.aspx"), null, ("lstCategory", c.cat.ToString()));
        Assert.Contains("Pt" + tag, p.ById("lstPartType").TextContent);
        p = b.Post(p, null, ("lstCategory", c.cat.ToString()), ("lstMake", c.make.ToString()));
        Assert.Contains("Md" + tag, p.ById("lstModel").TextContent);
        p = b.Post(p, "ibtnSubmit", ("lstCategory", c.cat.ToString()), ("lstPartType", partType.ToString()),
            ("lstMake", c.make.ToString()), ("lstModel", c.model.ToString()), ("ddlFYear", "1960"));
        Assert.Equal("/parts_search_results.aspx", p.Url.AbsolutePath);
        Assert.Contains("Carb " + tag, p.ById("dgSearch").TextContent);
        p = Click(b, p, "lbnSortPrice");
        Assert.Contains("Carb " + tag, p.ById("dgSearch").TextContent);

        // Saving while anonymous again goes through login before the search is stored, this time
        // with intType 2.
        p = b.Post(p, "ibtnSubmit", ("txtSearchName", "Parts " + tag));
        p = SignIn(b, p, user);
        Assert.Equal("/save_search_confirmation.aspx", p.Url.AbsolutePath);
        int sid = Convert.ToInt32(SiteFixture.Scalar("select intSavedSearch from tblSavedSearch where intMemberId=@m and vcName=@n and intType=2",
            ("@m", Id(user)), ("@n", "Parts " + tag)));
        p = b.Get("parts.aspx?sid=" + sid);
        // The owner reopening the parts search gets category, part type and model filled back in.
        Assert.Equal(new[] { "Cat" + tag }, Selected(p, "lstCategory"));
        Assert.Contains("Pt" + tag, Selected(p, "lstPartType"));
        Assert.Contains("Md" + tag, Selected(p, "lstModel"));

        // Anonymous visitors get the default category and no saved name.
        Assert.Equal(new[] { "All Categories" }, Selected(new Browser().Get("parts.aspx?sid=" + sid), "lstCategory"));
        Assert.Null(new Browser().Get("parts_search_results.aspx?sid=" + sid).ById("txtSearchName").GetAttribute("value"));
        p = b.Get("parts_search_results.aspx?sid=" + sid);
        Assert.Equal("Parts " + tag, p.ById("txtSearchName").GetAttribute("value"));
        p = b.Get("search_results_details.aspx?aid=" + ad);
        // Asking for the details of a part ad redirects to the parts details page.
        Assert.Equal("/parts_details.aspx?aid=" + ad, p.Url.PathAndQuery);
        Assert.Equal("Pt" + tag, p.ById("lblType").TextContent);
        Assert.Equal("Rebuilt<br>Works<br>", p.ById("lblDesc").InnerHtml);
        // The back button posts across pages to the parts results, which still list the part.
        p = CrossPagePost(b, p, "ibtnBack");
        Assert.Equal("/parts_search_results.aspx", p.Url.AbsolutePath);
        Assert.Contains("Carb " + tag, p.ById("dgSearch").TextContent);

        // The part print page shows title, category and the stored description markup.
        p = b.Get("PartPrint.aspx?aid=" + ad);
        Assert.Equal("Carb " + tag, p.ById("lblAdTitle").TextContent);
        Assert.Equal("Cat" + tag, p.ById("lblCategory").TextContent);
        Assert.Equal("Rebuilt<br>Works<br>", p.ById("lblDesc").InnerHtml);
    }
}
