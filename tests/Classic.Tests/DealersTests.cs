/*
 * Drives the dealer side of the site end to end over HTTP with the Browser helper, seeding and
 * checking rows straight in the MySQL database through SiteFixture and steering the payment
 * gateway the site calls at Gateway. The helpers near the top hold the shared steps: Register
 * fills the sign-up form, Pay fills a card form, and NewDealer chains them with ApproveNext so the
 * charge is approved and the browser ends up signed in as the new dealer. Target, Click, Name and
 * Check rebuild the ASP.NET postbacks that LinkButtons and AutoPostBack inputs would send. Each
 * test makes its own names from GUIDs, so its rows don't collide with other tests in the shared
 * "site" collection, which xUnit runs one test at a time. Gateway steps must come before the
 * payment they steer, and tests that point vcPfurl at an address that gives no reply restore it in
 * a finally block.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using AngleSharp.Html.Parser;
using MySqlConnector;
using Xunit;

namespace Classic.Tests;

/// <summary>Dealers' sign-up and payment, upgrade, portal, console, ads, inventory,
/// community pages, saved searches, profile, referral and the dealer web site, driven as a new
/// dealer would.</summary>
[Collection("site")]
public class DealersTests
{
    /// <summary>
    /// Address of the gateway the site charges through; tests write it back into vcPfurl after a
    /// failure run. The same address also takes the tests' control requests: "DRAIN=1" posted to
    /// the root, a post to "approve-next", and a GET on the root that returns the last request body
    /// the gateway received.
    /// </summary>
    const string Gateway = "http://127.0.0.1:8081/";

    /// <summary>A small valid PNG (8x6) for the photo uploads.</summary>
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAIAAABxZ0isAAAAEklEQVR4nGP4z8CAFWEXpZMEADMoL9HswQX5AAAAAElFTkSuQmCC");

    /// <summary>A unique user name (at most 20 characters) for one test.</summary>
    static string NewName() => "d" + Guid.NewGuid().ToString("N")[..12];

    /// <summary>
    /// Member id for a user name, read from tblMember. NewDealer and the sign-up test compare it,
    /// as text, with the "mid" cookie to prove that the browser is signed in as that member.
    /// </summary>
    static int Id(string user) =>
        Convert.ToInt32(SiteFixture.Scalar("select intMemberId from tblMember where vcUsername=@u", ("@u", user)));

    /// <summary>
    /// Runs any scalar query and widens the result to long, so assertions compare against 1L or 0L.
    /// Besides count(*), it is also used to read single column values such as intStatus,
    /// intPlanType or bAlert from one row.
    /// </summary>
    static long Count(string sql, params (string, object)[] args) => Convert.ToInt64(SiteFixture.Scalar(sql, args));

    /// <summary>Runs an insert and returns the new row's id.</summary>
    static int Insert(string sql, params (string, object)[] args)
    {
        // A fresh connection for each call, opened and disposed by the using declarations.
        using var c = new MySqlConnection(SiteFixture.Db);
        c.Open();
        // "select last_insert_id()" is appended to the same command because MySQL keeps that value
        // per connection. On a separate connection it would not return this insert's id.
        using var cmd = new MySqlCommand(sql + "; select last_insert_id();", c);
        // Parameters are bound by name; a DBNull.Value argument stores SQL null, which is how Ad
        // leaves intMake empty when no make is given.
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        // ExecuteScalar returns the first column of the first result that has rows, which here is
        // the id from last_insert_id().
        return Convert.ToInt32(cmd.ExecuteScalar());
    }

    /// <summary>A make with one model and a vehicle category, as the admin would add them.</summary>
    static (int make, int model, int category, string makeName, string modelName) MakeAndModel()
    {
        // Eight hex characters of a GUID make the make, model and category names unique for each
        // call, so a test can later match rows by these names alone.
        string tag = Guid.NewGuid().ToString("N")[..8];
        // The make goes in first because the model row refers to its id through intMake.
        int make = Insert("insert into tblMake (vcMake, intStatus) values (@n, 1)", ("@n", "Make" + tag));
        int model = Insert("insert into tblModel (intMake, vcModel, intStatus) values (@m, @n, 1)", ("@m", make), ("@n", "Model" + tag));
        // intType 1 puts the category among the vehicle categories that the ad and inventory forms
        // offer in ddlCategory.
        int category = Insert("insert into tblCategory (vcCategory, intType, intStatus) values (@n, 1, 1)", ("@n", "Cat" + tag));
        // The names are returned along with the ids because the edit test checks that vcMake and
        // vcModel were copied from these rows.
        return (make, model, category, "Make" + tag, "Model" + tag);
    }

    /// <summary>An active (paid) ad of the member, as post_ad would leave it.</summary>
    static int Ad(int mid, string title, int make = 0, int plan = 2, int status = 2) =>
        Insert("insert into tblAdTitle (intMemberId, bInventory, vcTitle, mPrice, vcYear, intMake, vcMake, vcModel, intCategoryID," +
               " vcDescription, vcCity, vcState, vcPhone, exDate, intAdPlan, intAdType, intStatus)" +
               " values (@m, 0, @t, 5000, '1965', @mk, 'Ford', 'Mustang', null, 'Nice car', 'Albany', 'New York', '555-1234'," +
               " date_add(now(), interval 30 day), @p, 1, @s)",
            ("@m", mid), ("@t", title), ("@mk", make == 0 ? DBNull.Value : make), ("@p", plan), ("@s", status));

    /// <summary>Asserts the browser is on the page, showing the page's messages when it is not.</summary>
    static void At(Page p, string path)
    {
        // AbsolutePath leaves out the query string, and EndsWith lets callers pass either a bare
        // page name or a folder path such as "valbeVo/dealers.aspx".
        if (p.Url.AbsolutePath.EndsWith(path)) return;
        // Collects the text of each message label the page has. ById yields null for labels that
        // are missing, and blank texts are dropped, so the failure lists only real messages,
        // joined by " | ".
        string why = string.Join(" | ", new[] { "lblMessage", "ValidationSummary", "lblMsg" }.Select(i => p.ById(i)?.TextContent).Where(t => !string.IsNullOrWhiteSpace(t)));
        // Adds the exception heading of an ASP.NET error page and the first stack line inside the
        // Classic namespace, so a server crash shows its cause in the test output.
        string err = p.Doc.QuerySelector("h2.exceptionMessage")?.TextContent + " " + Regex.Match(p.Html, @"at Classic\.[^\n]*").Value;
        Assert.Fail("expected " + path + ", got " + p.Status + " " + p.Url + " " + why + " " + err);
    }

    /// <summary>Has the payment gateway stand-in decline charges again: a charge of its own uses up
    /// any approval left over.</summary>
    static void Drain()
    {
        // A new HttpClient for each helper call, disposed at the end of the method.
        using var http = new HttpClient();
        // Posts "DRAIN=1" until a reply starts with "RESULT=12", the reply the tests treat as a
        // decline, or until 20 attempts have run. The bound keeps the loop from spinning forever
        // if the gateway never returns that reply. The loop body is empty because the whole step
        // sits in the condition.
        for (int i = 0; i < 20 && !http.PostAsync(Gateway, new StringContent("DRAIN=1")).Result.Content.ReadAsStringAsync().Result.StartsWith("RESULT=12"); i++) { }
    }

    /// <summary>Has the payment gateway stand-in approve the next charge.</summary>
    static void ApproveNext()
    {
        using var http = new HttpClient();
        // EnsureSuccessStatusCode throws on a non-success status, so a gateway that is not running
        // fails the test here rather than at a later, puzzling assertion.
        http.PostAsync(Gateway + "approve-next", new StringContent("")).Result.EnsureSuccessStatusCode();
    }

    /// <summary>The last request body the payment gateway stand-in received.</summary>
    static string LastCharge()
    {
        using var http = new HttpClient();
        // The body comes back as name=value pairs, which tests search for strings such as
        // "AMT=100.00" or "OPTIONALTRX=A".
        return http.GetStringAsync(Gateway).Result;
    }

    /// <summary>Fills in dealer_registration.aspx (USA, New York) and clicks a continue button.</summary>
    static Page Register(Browser b, string user, string plan = "rblPlan1", string click = "ibtnNoContinue")
    {
        // The same Browser is used throughout, so cookies and any session the site set earlier,
        // for example on a referral link, go along with the sign-up.
        var p = b.Get("dealer_registration.aspx");
        // Fails with the status, URL and first 300 characters of text when the page has no form;
        // Math.Min keeps the slice inside short pages.
        Assert.True(p.Doc.Forms.Length > 0, p.Status + " " + p.Url + " " + p.Text[..Math.Min(300, p.Text.Length)]);
        var r = b.Post(p, click, ("plan", plan),
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"),
            ("txtFName", "Dee" + user), ("txtLName", "Ler"), ("txtEmail", user + "@example.test"),
            ("txtSAddress1", "1 Main St"), ("txtCity", "Albany"), ("ddlState", "33"), ("txtZip", "12207"));
        // On failure, adds the exception heading and the "[System..." line plus the next three
        // lines from the error page, which is where the exception details show up.
        Assert.True(r.Doc.Forms.Length > 0, r.Status + " " + r.Url + " " + r.Doc.QuerySelector("h2.exceptionMessage")?.TextContent + " " + Regex.Match(r.Html, @"\[System[^\]]*\][^\n]*\n[^\n]*\n[^\n]*\n[^\n]*").Value);
        return r;
    }

    /// <summary>Fills in the card form of a payment page and clicks its submit button.</summary>
    static Page Pay(Browser b, Page p, params (string, string)[] more)
    {
        // Default card details. The expiry year is two years ahead so the card is never expired.
        // Note that ddlState here is the abbreviation "NY", unlike the numeric value the
        // registration form takes.
        var fields = new List<(string, string)> {
            ("txtFName", "Dee"), ("txtLName", "Ler"), ("txtEmail", "billing@example.test"), ("txtAddress", "1 Main St"),
            ("txtCity", "Albany"), ("ddlState", "NY"), ("txtZip", "12207"), ("txtCreditName", "Dee Ler"),
            ("ddlCardType", "1"), ("txtCardNo", "4111111111111111"), ("ddlMonth", "12"),
            ("ddlYear", (DateTime.Today.Year + 2).ToString()), ("txtVerify", "123") };
        // Extra fields are appended after the defaults; the payment page in the referral sign-up
        // test uses this to add ddlCountry.
        fields.AddRange(more);
        // Every payment page in these tests submits through a button named ibtnSubmit.
        return b.Post(p, "ibtnSubmit", fields.ToArray());
    }

    /// <summary>A new dealer who signed up and paid: the browser is signed in as the dealer.</summary>
    static string NewDealer(Browser b, string plan = "rblPlan2")
    {
        // NewName keeps the user name at 13 characters, within the 20 the user name field allows.
        string user = NewName();
        var p = Register(b, user, plan);
        // Approval must be queued before Pay; without it the gateway declines and the dealer is
        // never activated or signed in.
        ApproveNext();
        var done = Pay(b, p);
        // Comparing the "mid" cookie with the database id proves the payment signed the dealer in.
        // On failure it shows where the browser landed and the page's message.
        Assert.True(Id(user).ToString() == b.Cookie("mid"), "not signed in: " + done.Url + " " + done.ById("lblMessage")?.TextContent);
        return user;
    }

    /// <summary>The postback target of the (first) link or button whose id ends with the given id.</summary>
    static string Target(Page p, string id, int index = 0)
    {
        // Matches an element whose id is exactly id, or ends in "_" + id with an optional "_" and
        // digits after it, which is how controls repeated in grid rows are named. For example,
        // "lbnEdit" matches both "x_lbnEdit" and "x_lbnEdit_2". index picks the grid row, counting
        // from 0, and ElementAt throws if there are fewer matches.
        var a = p.Doc.QuerySelectorAll("a[id]").Where(e => e.Id == id || Regex.IsMatch(e.Id!, "_" + id + @"(_\d+)?$")).ElementAt(index);
        // Takes the first argument of __doPostBack('...') from the link's href, which is the event
        // target the server expects. It is empty when the href has no such call.
        return Regex.Match(a.GetAttribute("href") ?? "", @"__doPostBack\('([^']*)'").Groups[1].Value;
    }

    /// <summary>Clicks a LinkButton (a postback with its name as the event target).</summary>
    static Page Click(Browser b, Page p, string id, params (string, string)[] values) =>
        b.Post(p, null, values.Prepend(("__EVENTTARGET", Target(p, id))).ToArray());

    /// <summary>The posted name of the (first) input whose name ends with the given id.</summary>
    static string Name(Page p, string id, int index = 0) =>
        p.Doc.QuerySelectorAll("input[name], select[name]").Select(e => e.GetAttribute("name")!)
            .Where(n => n == id || n.EndsWith("$" + id)).ElementAt(index);

    /// <summary>Checks an AutoPostBack check box, as its click does.</summary>
    static Page Check(Browser b, Page p, string id, int index = 0)
    {
        // Uses the posted name, not the client id, because ASP.NET reads both the event target and
        // the check box value by name.
        string name = Name(p, id, index);
        // A checked box posts "on". Tests that clear a box post the same name with an empty value,
        // as in Our_ads_marks_sold_relists_renews_and_deletes.
        return b.Post(p, null, ("__EVENTTARGET", name), (name, "on"));
    }

    // ------------------------------------------------------------------ sign-up and payment

    [Fact]
    public void Sign_up_and_an_approved_payment_make_an_active_featured_dealer_who_is_signed_in()
    {
        var b = new Browser();
        string user = NewName();
        // Plan 2 is the "12- 24 cars" plan at 100.00 a month, as the later asserts show.
        var p = Register(b, user, "rblPlan2");
        At(p, "dealers_registration_payment.aspx");
        Assert.Equal("100.00", p.ById("lblTotal").TextContent);
        // The expiry year list must reach ten years ahead.
        Assert.Contains((DateTime.Today.Year + 10).ToString(), p.ById("ddlYear").TextContent);
        // Before payment the member row already exists as a plan-2 dealer in New York, country
        // 233. Count here reads intStatus, and 1 means the member is not yet active.
        Assert.Equal(1L, Count("select intStatus from tblMember where vcUsername=@u and cUserType='dealer' and intPlanType=2" +
            " and vcState='New York' and intCountry=233", ("@u", user)));

        // Queues an approval so the Pay below succeeds.
        ApproveNext();
        Pay(b, p);
        int mid = Id(user);
        Assert.Equal(mid.ToString(), b.Cookie("mid"));
        Assert.Equal("dealer", b.Cookie("cUserType"));
        Assert.Equal("2", b.Cookie("intPlanType"));
        Assert.Equal(user, b.Cookie("Username"));
        // After the approved charge the member's intStatus becomes 2, the active state the other
        // tests' seeded rows also use.
        Assert.Equal(2L, Count("select intStatus from tblMember where intMemberId=@m", ("@m", mid)));
        // One successful billing row for plan 2, with a profile id beginning "RT" and the billing
        // state stored as the full name New York.
        Assert.Equal(1L, Count("select count(*) from tblMemberBilling where intMemberId=@m and intPlanType=2 and vcSuccess='Success'" +
            " and vcProfileId like 'RT%' and vcState='New York'", ("@m", mid)));
        // Reads bFeatured from the business row that payment creates; 1 means the plan-2 dealer is
        // featured.
        Assert.Equal(1L, Count("select bFeatured from tblMemberBusiness where intMemberId=@m", ("@m", mid)));
        // The last charge is a recurring request (TRXTYPE=R) whose amount and optional first
        // amount both equal the plan price.
        string charge = LastCharge();
        Assert.Contains("TRXTYPE=R", charge);
        Assert.Contains("AMT=100.00", charge);
        Assert.Contains("OPTIONALTRXAMT=100.00", charge);
    }

    [Fact]
    public void A_wrong_coupon_and_an_empty_or_declined_gateway_reply_show_the_pages_messages_and_bill_nothing()
    {
        // Clears any approval left over from earlier tests, so the second payment below is really
        // declined.
        Drain();
        var b = new Browser();
        string user = NewName();
        // The default plan rblPlan1 costs 75.00, and an invalid coupon leaves that total
        // unchanged.
        var p = Register(b, user);
        int mid = Id(user);
        var bad = b.Post(p, "ibtnCoupon", ("txtCouponCode", "NOSUCH" + user));
        Assert.Equal("Please verify your Coupon Code", bad.ById("lblMessage").TextContent);
        Assert.Equal("75.00", bad.ById("lblTotal").TextContent);

        // A gateway that does not answer gives an empty reply: the page's message, no billing.
        SiteFixture.Exec("update tblPayflowPro set vcPfurl='http://127.0.0.1:9/'");
        Page empty;
        // The finally block puts the real address back even if Pay throws, so later tests still
        // reach the gateway.
        try { empty = Pay(b, bad); }
        finally { SiteFixture.Exec("update tblPayflowPro set vcPfurl=@u", ("@u", Gateway)); }
        At(empty, "dealers_registration_payment.aspx");
        Assert.Contains("Payment Failed", empty.ById("lblMessage").TextContent);

        // The address is restored but no approval is queued, so this payment comes back declined.
        var declined = Pay(b, empty);
        At(declined, "dealers_registration_payment.aspx");
        Assert.Contains("Declined", declined.ById("lblMessage").TextContent);
        // Neither failure activates the member (intStatus stays 1), writes a billing row or signs
        // the browser in.
        Assert.Equal(1L, Count("select intStatus from tblMember where intMemberId=@m", ("@m", mid)));
        Assert.Equal(0L, Count("select count(*) from tblMemberBilling where intMemberId=@m", ("@m", mid)));
        Assert.Null(b.Cookie("mid"));
    }

    /// <summary>A referral link's refid: the member id encrypted as clsGeneral.Encrypt does.</summary>
    static string RefId(int mid)
    {
        // Reproduces the site's referral id: TripleDES keyed with the 16-byte MD5 hash of a UTF-8
        // passphrase, in ECB mode with PKCS7 padding.
        using var tdes = System.Security.Cryptography.TripleDES.Create();
        tdes.Key = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes("classic-site-key"));
        tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
        tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        // The plaintext is the member id written in decimal. An id of up to seven digits pads to a
        // single 8-byte block.
        var data = System.Text.Encoding.UTF8.GetBytes(mid.ToString());
        // Base64 of one 8-byte block gives 12 characters ending in one "=". URL-encoding turns
        // "=", "+" and "/" into escapes so the value survives in the query string.
        return System.Net.WebUtility.UrlEncode(Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length)));
    }

    [Fact]
    public void A_coupon_code_lowers_the_total_and_a_referral_link_credits_the_referrer()
    {
        // The referrer is a paid dealer made in its own browser, separate from the new dealer's
        // session.
        int referrer = Id(NewDealer(new Browser()));
        string code = "C" + Guid.NewGuid().ToString("N")[..10];
        // A coupon worth 30, active and valid for a year.
        SiteFixture.Exec("insert into tblCouponCode (vcCouponCode, smValue, dtExpDate, intStatus) values (@c, 30, date_add(now(), interval 1 year), 1)", ("@c", code));
        var b = new Browser();
        // Following the referral link with type=s and regi=d must land on dealer registration. The
        // same browser then registers, so what the link stored travels along with it.
        Assert.EndsWith("dealer_registration.aspx", b.Get("refferal.aspx?refid=" + RefId(referrer) + "&type=s&regi=d").Url.AbsolutePath);
        string user = NewName();
        var p = Register(b, user, "rblPlan1");
        // Plan 1 costs 75.00 before the coupon.
        Assert.Equal("75.00", p.ById("lblTotal").TextContent);

        var good = b.Post(p, "ibtnCoupon", ("txtCouponCode", code));
        // Applying the coupon gives 75.00 - 30 = 45.00.
        Assert.Equal("45.00", good.ById("lblTotal").TextContent);
        ApproveNext();
        Pay(b, good);
        int mid = Id(user);
        // The gateway is charged the discounted 45.00 as the optional first amount.
        Assert.Contains("OPTIONALTRXAMT=45.00", LastCharge());
        Assert.Equal(1L, Count("select count(*) from tblMemberBilling where intMemberId=@m and vcCouponCode=@c", ("@m", mid), ("@c", code)));
        // The referral is recorded twice over: once against the coupon code and once against the
        // referrer, both with the new member and intSignUp 1.
        Assert.Equal(1L, Count("select count(*) from tblRefferal where vcCouponCode=@c and intRefUsedMemberId=@m and intSignUp=1", ("@c", code), ("@m", mid)));
        Assert.Equal(1L, Count("select count(*) from tblRefferal where intMemberId=@r and intRefUsedMemberId=@m and intSignUp=1", ("@r", referrer), ("@m", mid)));
    }

    [Fact]
    public void Sign_up_through_the_profile_page_reaches_payment_and_the_other_payment_page_shows_the_refusal()
    {
        var b = new Browser();
        string user = NewName();
        // "ibtnYesContinue" sends plan 3 through the profile step
        // (members_registration_page2.aspx) instead of straight to payment.
        var page2 = Register(b, user, "rblPlan3", "ibtnYesContinue");
        At(page2, "members_registration_page2.aspx");
        // PostFiles posts the form as multipart with no files: no dealer profile, no business and
        // the policy box checked.
        var pay = b.PostFiles(page2, "ibtnSubmit", new(), ("rblDProfile", "0"), ("rblBusiness", "0"), ("chkPolicy", "on"));
        At(pay, "dealers_registration_payment.aspx");
        // Plan 3 costs 125.00.
        Assert.Equal("125.00", pay.ById("lblCost").TextContent);

        // dealer-registration-payment.aspx charges through the PayPal client stand-in, which refuses.
        var other = b.Get("dealer-registration-payment.aspx");
        // This other payment page has its own price of 30.00.
        Assert.Equal("30.00", other.ById("lblTotal").TextContent);
        // Adds the state again along with country 233, which this page's form also asks for.
        var refused = Pay(b, other, ("ddlState", "NY"), ("ddlCountry", "233"));
        // The refusal shows as "Failure" and no billing row is written for the member.
        Assert.Equal("Failure", refused.ById("lblMessage").TextContent);
        Assert.Equal(0L, Count("select count(*) from tblMemberBilling where intMemberId=@m", ("@m", Id(user))));
    }

    // ------------------------------------------------------------------ upgrade

    [Fact]
    public void Upgrade_charges_the_higher_plan_picked_and_refuses_a_lower_one()
    {
        var b = new Browser();
        string user = NewDealer(b, "rblPlan2");
        int mid = Id(user);
        var profile = b.Get("dealers_update_profile.aspx");
        // The profile page names plan 2 by its car range.
        Assert.Equal("12- 24 cars", profile.ById("lblPlan").TextContent);
        ApproveNext();                                   // answers the page's inquiry of the billing profile
        var p = b.Get("dealer_upgrade_plan.aspx");
        // The upgrade page starts at the dealer's current plan price, 100.00, and offers expiry
        // years at least two years ahead.
        Assert.Equal("100.00", p.ById("lblCost").TextContent);
        Assert.Contains((DateTime.Today.Year + 2).ToString(), p.ById("ddlYear").TextContent);

        // A postback with only the plan radio changed (no button) re-prices the page for plan 1 at
        // 75.00.
        var lower = b.Post(p, null, ("plan", "rblPlan1"));
        Assert.Equal("75.00", lower.ById("lblCost").TextContent);
        // Paying for a plan below the current one is refused before any charge, so no plan-1
        // billing row appears.
        var refused = Pay(b, lower);
        Assert.Contains("Please select higher plan", refused.ById("lblMessage").TextContent);
        Assert.Equal(0L, Count("select count(*) from tblMemberBilling where intMemberId=@m and intPlanType=1", ("@m", mid)));

        // The refused page is posted again with plan 3, which re-prices it to 125.00.
        var higher = b.Post(refused, null, ("plan", "rblPlan3"));
        Assert.Equal("125.00", higher.ById("lblCost").TextContent);
        ApproveNext();
        var done = Pay(b, higher);
        // A successful upgrade ends on the thank-you page with type DUP and stores plan 3 with one
        // billing row.
        Assert.Contains("thankyou.aspx?type=DUP", done.Url.ToString());
        Assert.Equal(3L, Count("select intPlanType from tblMember where intMemberId=@m", ("@m", mid)));
        Assert.Equal(1L, Count("select count(*) from tblMemberBilling where intMemberId=@m and intPlanType=3", ("@m", mid)));
        // The upgrade modifies the existing recurring profile (ACTION=M) at the new amount. Each
        // LastCharge call asks the gateway again.
        Assert.Contains("ACTION=M", LastCharge());
        Assert.Contains("AMT=125.00", LastCharge());
    }

    [Fact]
    public void The_upgrade_payment_page_prices_a_coupon_on_the_plan_picked_there()
    {
        // A coupon worth 200 with no expiry date, larger than the plan-4 price used below.
        string code = "C" + Guid.NewGuid().ToString("N")[..10];
        SiteFixture.Exec("insert into tblCouponCode (vcCouponCode, smValue, intStatus) values (@c, 200, 1)", ("@c", code));
        var b = new Browser();
        string user = NewDealer(b, "rblPlan1");          // this session's plan is 1
        int mid = Id(user);
        b = new Browser();                               // the admin upgrades the dealer from the admin dealer grid
        // The admin signs in through login.aspx in a new browser; the dealer's own browser is not
        // used again.
        b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        // The admin upgrade page takes the member id and user name in its query string and starts
        // at the dealer's plan-1 price.
        var p = b.Get("valbeVo/upgrade_dealer_payment.aspx?mid=" + mid + "&uname=" + user);
        Assert.Equal("75.00", p.ById("lblCost").TextContent);
        // Plan 4 costs 150.00.
        var plan4 = b.Post(p, null, ("plan", "rblPlan4"));
        Assert.Equal("150.00", plan4.ById("lblCost").TextContent);
        var card = b.Post(plan4, null, ("ddlCardType", "1"));  // its postback clears the verification number
        // With 200 of credit against a 150.00 plan, the total due now is 0.00.
        var coupon = b.Post(card, "ibtnCoupon", ("txtCouponCode", code));
        Assert.Equal("0.00", coupon.ById("lblTotal").TextContent);
        // 200 of credit on the 150.00 plan: one month, and 50.00 at 5.00 a day
        Assert.Equal(" for 1 Month(s) and 10 Day(s) ", coupon.ById("lblFreeMsg").TextContent);
        SiteFixture.Exec("update tblPayflowPro set vcPfurl='http://127.0.0.1:9/'");   // a gateway that does not answer
        Page failed;
        // As in the sign-up failure test, finally restores the address even if Pay throws.
        try { failed = Pay(b, coupon); }
        finally { SiteFixture.Exec("update tblPayflowPro set vcPfurl=@u", ("@u", Gateway)); }
        // With no reply from the gateway the page reports "Payment Failed" and the dealer's plan
        // does not change here.
        Assert.Contains("Payment Failed", failed.ById("lblMessage").TextContent);
        ApproveNext();
        // Paying again from the failed page with an approval queued succeeds and returns to the
        // admin dealer list.
        var done = Pay(b, failed);
        At(done, "valbeVo/dealers.aspx");
        // A free first period is sent with OPTIONALTRX=A.
        Assert.Contains("OPTIONALTRX=A", LastCharge());
        // The dealer is now on plan 4, and the billing row keeps the coupon code.
        Assert.Equal(4L, Count("select intPlanType from tblMember where intMemberId=@m", ("@m", mid)));
        Assert.Equal(1L, Count("select count(*) from tblMemberBilling where intMemberId=@m and intPlanType=4 and vcCouponCode=@c",
            ("@m", mid), ("@c", code)));
    }

    // ------------------------------------------------------------------ portal

    /// <summary>Saves the dealer's business profile through dealers_update_business_profile.aspx.</summary>
    static Page Business(Browser b, string company, int category, params (string, string)[] more)
    {
        // The business profile form is multipart because it carries a file input, hence PostFiles
        // with an empty file set.
        var p = b.Get("dealers_update_business_profile.aspx");
        // rblBusiness "1" turns the business profile on. ddlBCategory takes the specialty id that
        // Category returns, and ddlBState "33" is the same state value the registration form uses.
        var values = new List<(string, string)> { ("rblBusiness", "1"), ("txtBCompany", company), ("ddlBCategory", category.ToString()),
            ("txtBPhone", "555-0100"), ("txtBStreet1", "2 Dealer Row"), ("txtBCity", "Albany"), ("ddlBState", "33"),
            ("txtBZip", "12207"), ("txtBAboutus", "Classic cars since 1970") };
        // Extra fields are appended after the defaults.
        values.AddRange(more);
        return b.PostFiles(p, "ibtnUpdate", new(), values.ToArray());
    }

    /// <summary>
    /// A new active business category (specialty), with a unique name so it can be found as a
    /// portal option.
    /// </summary>
    static int Category()
    {
        string name = "Spec" + Guid.NewGuid().ToString("N")[..8];
        return Insert("insert into tblBusinessCategory (vcName, intStatus) values (@n, 1)", ("@n", name));
    }

    /// <summary>An active inventory vehicle of the dealer with one photo.</summary>
    static int Vehicle(int mid, string title, DateTime? auction = null)
    {
        // An inventory row (bInventory 1, intStatus 2). exDate holds the auction date; with none
        // given it gets 1753-01-01, which the inventory list must not show.
        int v = Insert("insert into tblAdTitle (intMemberId, bInventory, vcTitle, mPrice, vcYear, vcMake, vcModel, vcDescription," +
            " exDate, intAdType, intStatus) values (@m, 1, @t, 12500, '1967', 'Chevrolet', 'Camaro', 'Clean', @x, 1, 2)",
            ("@m", mid), ("@t", title), ("@x", auction ?? new DateTime(1753, 1, 1)));
        // One default photo, car.png captioned Front, which the details and web site pages
        // display.
        SiteFixture.Exec("insert into tblAdPhoto (intAdTitle, vcImageName, vcCaption, intDefault) values (@v, 'car.png', 'Front', 1)", ("@v", v));
        return v;
    }

    [Fact]
    public void A_visitor_finds_a_dealer_by_name_even_after_other_pages_set_the_session_type()
    {
        var d = new Browser();
        string user = NewDealer(d);
        int mid = Id(user);
        string company = "Co" + Guid.NewGuid().ToString("N")[..10];
        int category = Category();
        // Saving the business profile ends on the thank-you page with type DUR.
        Assert.Contains("thankyou.aspx?type=DUR", Business(d, company, category).Url.ToString());
        Vehicle(mid, "Camaro for sale");

        var v = new Browser();
        var portal = v.Get("dealers.aspx");
        // The portal's specialty list must offer the new category by its id.
        Assert.NotNull(portal.Doc.QuerySelector("option[value='" + category + "']"));
        var found = v.Post(portal, "ibtnSearch", ("txtBusinessName", company));
        At(found, "dealers_search_result.aspx");
        // The company shows twice, once among featured dealers and once among all dealers, as a
        // plan-2 dealer is featured.
        Assert.Equal(2, Regex.Matches(found.Text, company).Count);          // featured and all dealers
        Assert.Contains("dealer_details.aspx?prfid=" + mid, found.Html);

        // The details page is opened by member id (prfid) and shows the saved company, phone,
        // garage vehicle and photo.
        var details = v.Get("dealer_details.aspx?prfid=" + mid);
        Assert.Equal(company, details.ById("lblCompanyName").TextContent);
        Assert.Equal("555-0100", details.ById("lblPhone").TextContent);
        Assert.Contains("Camaro", details.ById("dgGarage").TextContent);
        Assert.Contains("car.png", details.ById("lblDispImages").TextContent);

        // The message button sends a visitor to sign in (and sets Session["Type"] for that page).
        var signIn = v.Post(details, "ibtnSMessage");
        Assert.EndsWith("members.aspx", signIn.Url.AbsolutePath);
        // The search results still list the company after the message button set the session type,
        // so the search does not depend on that value.
        var again = v.Get("dealers_search_result.aspx");
        Assert.Equal(2, Regex.Matches(again.Text, company).Count);

        // A search by specialty alone, with no name, also finds the dealer.
        var bySpecialty = v.Post(v.Get("dealers.aspx"), "ibtnSearch", ("drpBusinessType", category.ToString()));
        Assert.Contains(company, bySpecialty.Text);
    }

    [Fact]
    public void The_portal_signs_a_dealer_in_and_sends_one_who_came_to_place_an_ad_there()
    {
        var d = new Browser();
        string user = NewDealer(d);
        var b = new Browser();
        // A wrong password shows the message and sets no "mid" cookie.
        var wrong = b.Post(b.Get("dealers.aspx"), "ibtnLogin", ("txtUsername", user), ("txtPassword", "wrong1"));
        Assert.Equal("Invalid Username and Password", wrong.ById("lblMessage").TextContent);
        Assert.Null(b.Cookie("mid"));

        // With PlaceAd=y, a successful login goes to post_ad.aspx and sets the dealer's cookies,
        // including plan 2.
        var placeAd = b.Post(b.Get("dealers.aspx?PlaceAd=y"), "ibtnLogin", ("txtUsername", user), ("txtPassword", "secret1"));
        At(placeAd, "post_ad.aspx");
        Assert.Equal(Id(user).ToString(), b.Cookie("mid"));
        Assert.Equal("dealer", b.Cookie("cUserType"));
        Assert.Equal("2", b.Cookie("intPlanType"));
    }

    [Fact]
    public void A_trial_dealer_is_sent_to_the_trial_page_from_the_paid_dealer_pages()
    {
        string user = NewName();
        // A trial dealer is seeded directly as an active member with intPlanType 5. The password
        // is stored through the database's PasswordHash function so login with "secret1" works.
        Insert("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcEmail, cUserType, intPlanType, intStatus)" +
               " values (@u, PasswordHash('t', 'secret1'), 'Tri', @e, 'dealer', 5, 2)", ("@u", user), ("@e", user + "@example.test"));
        var b = new Browser();
        // Signing in through the portal sets the plan cookie to 5.
        b.Post(b.Get("dealers.aspx"), "ibtnLogin", ("txtUsername", user), ("txtPassword", "secret1"));
        Assert.Equal("5", b.Cookie("intPlanType"));
        // Each paid dealer page must redirect a trial dealer to thankyou.aspx?type=trial.
        foreach (var page in new[] { "dealer_upgrade_plan.aspx", "dealers_update_profile.aspx", "dealers_update_community_profile.aspx",
            "dealers_update_business_profile.aspx", "dealers_my_garage.aspx", "dealers_my_friends.aspx", "dealers_my_messagecenter.aspx",
            "dealers_referral_layout.aspx" })
            Assert.Equal("/thankyou.aspx?type=trial", b.Get(page).Url.PathAndQuery);
    }

    // ------------------------------------------------------------------ console

    [Fact]
    public void The_console_lists_ads_and_garage_renews_marks_sold_and_removes_from_the_garage()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        int ad = Ad(mid, "Console ad " + user);
        int sold = Ad(mid, "Sold ad " + user);
        // A third ad, put in the dealer's own garage below.
        int other = Ad(mid, "Garage car " + user, status: 2);
        SiteFixture.Exec("insert into tblGarage (intMemberId, intAdTitle) values (@m, @a)", ("@m", mid), ("@a", other));

        var p = b.Get("dealers_console.aspx");
        // The console shows the first and last names from registration joined by a space.
        Assert.Equal("Dee" + user + " Ler", p.ById("lblUsername").TextContent);
        Assert.Contains(user + "@example.test", p.ById("lblEmail").TextContent);
        Assert.Contains("Console ad " + user, p.ById("dgMyAds").TextContent);
        Assert.Contains("Mustang", p.ById("dgMyGarage").TextContent);

        // Skip(1) drops the header row, so the index counts data rows only. It then picks the
        // matching chkSold box, which assumes one box per row in row order.
        int row = p.ById("dgMyAds").QuerySelectorAll("tr").Skip(1).ToList().FindIndex(r => r.TextContent.Contains("Sold ad"));
        var marked = b.Post(p, "ibtnSold", (Name(p, "chkSold", row), "on"));
        // The message text, with its two trailing spaces, must match exactly.
        Assert.Equal("Selected Ads are removed  ", marked.ById("lblMessage").TextContent);
        // Marking as sold sets intStatus 4.
        Assert.Equal(4L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", sold)));

        // With a single garage row, the first chkDelGrg box is that row.
        var removed = b.Post(marked, "ibtnRemoveGarage", (Name(marked, "chkDelGrg"), "on"));
        Assert.Equal("Selected vehicels are removed from the Garage", removed.ById("lblMessage").TextContent);
        Assert.Equal(0L, Count("select count(*) from tblGarage where intMemberId=@m", ("@m", mid)));

        var console = b.Get("dealers_console.aspx");
        int adRow = console.ById("dgMyAds").QuerySelectorAll("tr").Skip(1).ToList().FindIndex(r => r.TextContent.Contains("Console ad"));
        // The renew link of the ad's row is posted by index, as the grid repeats the link in each
        // row.
        var renew = b.Post(console, null, ("__EVENTTARGET", Target(console, "lbnRenew", adRow)));
        // Renewal leads to the ad payment page and copies the ad's plan (2) and ad type (1), as
        // set by Ad, into cookies.
        Assert.Equal("/post_ad_payment.aspx?type=renew", renew.Url.PathAndQuery);
        Assert.Equal("2", b.Cookie("plan"));
        Assert.Equal("1", b.Cookie("adType"));

        // The account page answers and links back to the console.
        var account = b.Get("dealers_my_account.aspx");
        Assert.Equal(System.Net.HttpStatusCode.OK, account.Status);
        Assert.NotNull(account.Doc.QuerySelector("a[href='dealers_console.aspx']"));
    }

    // ------------------------------------------------------------------ ads

    [Fact]
    public void A_dealer_edits_an_ad_and_its_photos_from_our_ads()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        var mk = MakeAndModel();
        // A plan-3 ad tied to the new make, so the edit form can show its models.
        int ad = Ad(mid, "Old title", mk.make, plan: 3);

        var list = b.Get("dealers_our_ads.aspx");
        Assert.Contains("Old title", list.ById("dgOurAds").TextContent);
        // With one ad listed, the first lbnEdit belongs to it and opens the edit page by ad id.
        var edit = Click(b, list, "lbnEdit");
        Assert.Equal("/dealers_edit_ads.aspx?aid=" + ad, edit.Url.PathAndQuery);
        Assert.Equal("Old title", edit.ById("txtAdtitle").GetAttribute("value"));
        Assert.Contains("New York", edit.ById("ddlState").TextContent);   // the business row made at payment has a country
        int second = Ad(mid, "Second car", mk.make, plan: 3);
        // The second ad expires in 60 days, against 30 for the first, so the check below can tell
        // which expiry the edit kept.
        SiteFixture.Exec("update tblAdTitle set exDate = date_add(now(), interval 60 day) where intAdTitle=@a", ("@a", second));
        b.Get("dealers_edit_ads.aspx?aid=" + second);   // opened in another tab: the first ad keeps its own expiry

        // Submits the first ad's form after the second was opened, changing title, price, model,
        // category and state.
        var photos = b.Post(edit, "ibtnSubmit", ("txtAdtitle", "New title"), ("txtPrice", "6000"), ("ddlModel", mk.model.ToString()),
            ("ddlCategory", mk.category.ToString()), ("ddlState", "33"));
        Assert.Equal("/dealers_edit_ads_photos.aspx?adid=" + ad, photos.Url.PathAndQuery);
        // The saved row takes make and model names from the chosen rows, and its expiry stays
        // under 40 days, that is, the first ad's 30 and not the second's 60.
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@a and vcTitle='New title' and mPrice=6000" +
            " and intModel=@mo and vcModel=@n and vcMake=@mn and exDate < date_add(now(), interval 40 day)", ("@a", ad), ("@mo", mk.model), ("@n", mk.modelName), ("@mn", mk.makeName)));

        // The file field is named "upload"; the caption identifies the stored photo row.
        var done = b.PostFiles(photos, "ibtnSubmit", new() { ["upload"] = ("car.png", Png) }, ("txtCaption", "Front"));
        At(done, "thankyou.aspx");
        Assert.Contains("thankyou.aspx?type=editphotos", done.Url.ToString());
        string image = (string)SiteFixture.Scalar("select vcImageName from tblAdPhoto where intAdTitle=@a and vcCaption='Front'", ("@a", ad));
        // The stored image name gets the suffix "_imgcrop.png".
        Assert.EndsWith("_imgcrop.png", image);
        // The cropped file is written under src/AdImages/<member id>/ in the repository.
        Assert.True(File.Exists(Path.Combine(Repo, "src", "AdImages", mid.ToString(), image)));
        // A browser that is not signed in is sent to thankyou.aspx?type=ua.
        Assert.Contains("thankyou.aspx?type=ua", new Browser().Get("dealers_edit_ads_photos.aspx?adid=" + ad).Url.ToString());
    }

    /// <summary>
    /// Five levels up from the test binaries; with an output folder of
    /// tests/Classic.Tests/bin/Debug/&lt;framework&gt;/ that is the repository root, which holds
    /// src.
    /// </summary>
    static string Repo => Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

    [Fact]
    public void Our_ads_marks_sold_relists_renews_and_deletes()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        int ad = Ad(mid, "Listed car");

        var list = b.Get("dealers_our_ads.aspx");
        // Ticking the AutoPostBack box marks the ad sold at once (intStatus 4).
        var sold = Check(b, list, "chkSold");
        Assert.Equal("Select Ad is Marked as Sold", sold.ById("lblMessage").TextContent);
        Assert.Equal(4L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));

        string name = Name(sold, "chkSold");
        // The same event target with an empty value clears the box, which relists the ad
        // (intStatus 2).
        var relisted = b.Post(sold, null, ("__EVENTTARGET", name), (name, ""));
        Assert.Equal("Unselected Ad is relisted", relisted.ById("lblMessage").TextContent);
        Assert.Equal(2L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));

        // The sold link together with the ticked box marks the ad sold again.
        var soldAll = Click(b, relisted, "lbnSold", (Name(relisted, "chkSold"), "on"));
        At(soldAll, "dealers_our_ads.aspx");
        Assert.Equal(4L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));
        // The status is reset directly so the renew and delete below act on a listed ad.
        SiteFixture.Exec("update tblAdTitle set intStatus=2 where intAdTitle=@a", ("@a", ad));

        var renewed = Click(b, b.Get("dealers_our_ads.aspx"), "lbnRenew");
        // Renewal shows up as a non-null dtRenewed.
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@a and dtRenewed is not null", ("@a", ad)));
        var deleted = Click(b, renewed, "lbnDelete");
        Assert.Equal("Ad is removed  ", deleted.ById("lblMessage").TextContent);
        // Delete keeps the row and sets intStatus 3.
        Assert.Equal(3L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));
    }

    // ------------------------------------------------------------------ inventory

    [Fact]
    public void A_dealer_adds_a_vehicle_with_photos_to_the_inventory_and_edits_it()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        var mk = MakeAndModel();

        var add = b.Get("dealers_add_vehicle_to_inventory.aspx");
        // The auction year list must offer next year.
        Assert.NotNull(add.Doc.QuerySelector($"select[name$='ddlAYear'] option[value='{DateTime.Today.Year + 1}']"));   // an auction year to pick
        // Picking a make is an AutoPostBack that fills the model list, so the model chosen next is
        // accepted.
        var models = b.Post(add, null, ("__EVENTTARGET", Name(add, "ddlMake")), ("ddlMake", mk.make.ToString()));
        var upload = b.Post(models, "ibtnSubmit", ("txtTitle", "Stock Camaro"), ("txtPrice", "18500"), ("txtStockNumber", "S-17"),
            ("ddlYear", "1967"), ("ddlModel", mk.model.ToString()), ("ddlCategory", mk.category.ToString()), ("txtDescription", "Fresh paint"));
        // Adding a vehicle leads to its photo upload page.
        At(upload, "dealers_upload_photo_to_inventory.aspx");
        // Finds the new row as an active inventory vehicle with the stock number, the model, and
        // the state copied from the dealer's profile.
        int v = Convert.ToInt32(SiteFixture.Scalar("select intAdTitle from tblAdTitle where intMemberId=@m and vcTitle='Stock Camaro'" +
            " and bInventory=1 and intStatus=2 and vcStockNumber='S-17' and intModel=@mo and vcState='New York'", ("@m", mid), ("@mo", mk.model)));
        var done = b.PostFiles(upload, "ibtnSubmit", new() { ["upload"] = ("car.png", Png) }, ("txtCaption", "Side"));
        Assert.Contains("thankyou.aspx?type=DV", done.Url.ToString());
        // The stored image name ends in the uploaded file's name.
        Assert.Equal(1L, Count("select count(*) from tblAdPhoto where intAdTitle=@v and vcCaption='Side' and vcImageName like '%car.png'", ("@v", v)));

        var list = b.Get("dealers_my_inventory.aspx");
        Assert.Contains("Stock Camaro", list.ById("dgMyInventory").TextContent);
        // The placeholder expiry of 1753 must not show in the list.
        Assert.DoesNotContain("1753", list.ById("dgMyInventory").QuerySelector("span[id*=lblExDate]")!.TextContent);

        var edit = b.Get("dealers_edit_inventory.aspx?aid=" + v);
        Assert.Equal("Stock Camaro", edit.ById("txtTitle").GetAttribute("value"));
        int second = Vehicle(mid, "Second Camaro");
        // The update below must still go to the first vehicle, not the one opened last.
        b.Get("dealers_edit_inventory.aspx?aid=" + second);   // opened in another tab: the update still goes to the first
        var photos = b.Post(edit, "ibtnUpdate", ("txtPrice", "17900"), ("txtTitle", "Stock Camaro SS"));
        At(photos, "dealers_edit_photo_inventory.aspx");
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@v and mPrice=17900 and vcTitle='Stock Camaro SS'", ("@v", v)));
        // The second vehicle is untouched.
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@v and vcTitle='Second Camaro'", ("@v", second)));
        var other = new Browser();
        NewDealer(other);
        // Another dealer may not edit this vehicle and is sent to type=ua.
        Assert.Equal("/thankyou.aspx?type=ua", other.Get("dealers_edit_inventory.aspx?aid=" + v).Url.PathAndQuery);

        // The radio group's posted name is found with Name and given the value "rbnDefault".
        var updated = b.PostFiles(photos, "ibtnSubmit", new() { ["vehiclePhoto"] = ("rear.png", Png) },
            ("txtCaption", "Rear"), (Name(photos, "default"), "rbnDefault"));
        Assert.Contains("thankyou.aspx?type=DUV", updated.Url.ToString());
        // The Side photo is still the default, and the Rear photo is added as active (intStatus
        // 1).
        Assert.Equal(1L, Count("select intDefault from tblAdPhoto where intAdTitle=@v and vcCaption='Side'", ("@v", v)));
        Assert.Equal(1L, Count("select count(*) from tblAdPhoto where intAdTitle=@v and vcCaption='Rear' and intStatus=1", ("@v", v)));
        // A text file is refused with "Invalid file type".
        var refused = b.PostFiles(b.Get("dealers_edit_photo_inventory.aspx"), "ibtnSubmit", new() { ["vehiclePhoto"] = ("notes.txt", "notes"u8.ToArray()) },
            ("txtCaption", "Notes"));
        Assert.Equal("Invalid file type", refused.ById("lblMessage").TextContent);

        var again = b.Get("dealers_edit_photo_inventory.aspx");
        // Deleting one of the two photos leaves one active.
        Click(b, again, "lbnDelete");
        Assert.Equal(1L, Count("select count(*) from tblAdPhoto where intAdTitle=@v and intStatus=1", ("@v", v)));

        var removed = Click(b, b.Get("dealers_my_inventory.aspx"), "lbnDelete");
        // Deleting the vehicle keeps the row with intStatus 3.
        Assert.Equal("Vehicle is removed  ", removed.ById("lblMessage").TextContent);
        Assert.Equal(3L, Count("select intStatus from tblAdTitle where intAdTitle=@v", ("@v", v)));
    }

    [Fact]
    public void The_inventory_stops_at_the_plans_number_of_cars_and_sold_vehicles_leave_it()
    {
        var b = new Browser();
        string user = NewDealer(b, "rblPlan1");          // up to 12 cars
        int mid = Id(user);
        var mk = MakeAndModel();
        // Fills the plan's limit of 12 cars.
        for (int i = 0; i < 12; i++) Vehicle(mid, "Car " + i);

        var add = b.Get("dealers_add_vehicle_to_inventory.aspx");
        // Free-text make and model fields are used here instead of the lists.
        var full = b.Post(add, "ibtnSubmit", ("txtTitle", "One too many"), ("txtPrice", "1000"), ("ddlYear", "1970"),
            ("txtMake", "Dodge"), ("txtModel", "Charger"), ("ddlCategory", mk.category.ToString()), ("txtDescription", "x"));
        // The 13th car is refused with the limit in the message, and no row is written.
        Assert.Equal("You can add up to 12 cars only", full.ById("lblMessage").TextContent);
        Assert.Equal(0L, Count("select count(*) from tblAdTitle where intMemberId=@m and vcTitle='One too many'", ("@m", mid)));

        var list = b.Get("dealers_my_inventory.aspx");
        // The sold link with the first box ticked marks that vehicle sold (intStatus 4).
        var sold = b.Post(list, null, ("__EVENTTARGET", Target(list, "lbnSold")), (Name(list, "chkSold"), "on"));
        Assert.Equal("Selected vehicles are removed  ", sold.ById("lblMessage").TextContent);
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intMemberId=@m and intStatus=4", ("@m", mid)));

        // The sold vehicle no longer counts toward the limit, so this add is accepted.
        var added = b.Post(b.Get("dealers_add_vehicle_to_inventory.aspx"), "ibtnSubmit", ("txtTitle", "Now it fits"), ("txtPrice", "1000"),
            ("ddlYear", "1970"), ("txtMake", "Dodge"), ("txtModel", "Charger"), ("ddlCategory", mk.category.ToString()), ("txtDescription", "x"));
        At(added, "dealers_upload_photo_to_inventory.aspx");
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intMemberId=@m and vcTitle='Now it fits' and vcMake='Dodge'", ("@m", mid)));
        // The confirmation page answers.
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Get("dealers_add_vehicle_confirmation.aspx").Status);
    }

    // ------------------------------------------------------------------ community

    static int Member(string user) =>
        Insert("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcEmail, vcState, cUserType, intPlanType, intStatus)" +
               " values (@u, PasswordHash('t', 'secret1'), 'Pal', @e, 'Ohio', 'member', 0, 2)", ("@u", user), ("@e", user + "@example.test"));

    [Fact]
    public void The_garage_shows_vehicles_in_the_community_and_removes_them()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        // The ad belongs to another member, seeded with Member, and is put in the dealer's garage.
        int ad = Ad(Member(NewName()), "Garage Mustang");
        SiteFixture.Exec("insert into tblGarage (intMemberId, intAdTitle) values (@m, @a)", ("@m", mid), ("@a", ad));

        var garage = b.Get("dealers_my_garage.aspx");
        Assert.Contains("Mustang", garage.ById("dgMyGarage").TextContent);
        // Ticking the community box sets intCommunity 1 at once.
        var shown = Check(b, garage, "chkCommunity");
        Assert.Equal("Selected Vehicles will display in community", shown.ById("lblMessage").TextContent);
        Assert.Equal(1L, Count("select intCommunity from tblGarage where intMemberId=@m and intAdTitle=@a", ("@m", mid), ("@a", ad)));

        string name = Name(shown, "chkCommunity");
        // Posted with the literal event target "lbnUpdateCommunity" and the box cleared, which
        // sets intCommunity back to 0.
        var hidden = b.Post(shown, null, ("__EVENTTARGET", "lbnUpdateCommunity"), (name, ""));
        Assert.Equal(0L, Count("select intCommunity from tblGarage where intMemberId=@m and intAdTitle=@a", ("@m", mid), ("@a", ad)));

        // Deleting through the row link removes the garage row entirely.
        var removed = Click(b, hidden, "lbnDelete");
        Assert.Equal("Vehicle is removed  ", removed.ById("lblMessage").TextContent);
        Assert.Equal(0L, Count("select count(*) from tblGarage where intMemberId=@m", ("@m", mid)));
    }

    [Fact]
    public void Friends_are_listed_and_removed_by_selection_or_by_their_link()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        string f1 = NewName(), f2 = NewName();
        foreach (var f in new[] { f1, f2 })
            SiteFixture.Exec("insert into tblFriends (intMyid, intFriendid) values (@m, @f)", ("@m", mid), ("@f", Member(f)));

        var list = b.Get("dealers_my_friends.aspx");
        Assert.Contains(f1, list.ById("dgFriends").TextContent);
        Assert.Contains(f2, list.ById("dgFriends").TextContent);
        // The friend's link in the list opens that member's profile.
        var profile = b.Get(list.ById("dgFriends").QuerySelectorAll("a").First(a => a.TextContent == f1).GetAttribute("href"));
        Assert.Equal(f1, profile.ById("lblName").TextContent);
        var rows = list.ById("dgFriends").QuerySelectorAll("tr").Skip(1).ToList();
        // Row index of f1 among the data rows, used to tick that row's box.
        int row = rows.FindIndex(r => r.TextContent.Contains(f1));
        // Removing by selection drops f1 from the list and leaves one row in tblFriends.
        var one = b.Post(list, "ibtnDelFrd", (Name(list, "chkDelFrd", row), "on"));
        Assert.Equal("Selected friends are removed  ", one.ById("lblMessage").TextContent);
        Assert.DoesNotContain(f1, one.ById("dgFriends").TextContent);
        Assert.Equal(1L, Count("select count(*) from tblFriends where intMyid=@m", ("@m", mid)));

        // The remaining friend is removed through its row link.
        Click(b, one, "lbnDelete");
        Assert.Equal(0L, Count("select count(*) from tblFriends where intMyid=@m", ("@m", mid)));
    }

    [Fact]
    public void A_dealer_replies_to_a_message_and_the_member_is_mailed()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        string sender = NewName();
        int from = Member(sender);
        // A message from a member to the dealer, not tied to an ad.
        int msg = Insert("insert into tblMembersMessages (intFromId, intToId, vcSubject, vcMessage, intAdTitle) values (@f, @m, 'Is it sold?', 'Hi', null)",
            ("@f", from), ("@m", mid));

        var center = b.Get("dealers_my_messagecenter.aspx");
        Assert.Contains("Is it sold?", center.ById("dgMessages").TextContent);
        Assert.Contains("dealers_reply_message.aspx?msgid=" + msg, center.Html);

        // A browser that is not signed in may not open the reply page.
        Assert.Equal("/thankyou.aspx?type=ua", new Browser().Get("dealers_reply_message.aspx?msgid=" + msg).Url.PathAndQuery);
        var reply = b.Get("dealers_reply_message.aspx?msgid=" + msg);
        Assert.Equal(sender, reply.ById("lblTo").TextContent);
        // The reply subject is prefixed with "Re:" and addressed to the sender's user name.
        Assert.Equal("Re:Is it sold?", reply.ById("txtSubject").GetAttribute("value"));
        var sent = b.Post(reply, "ibtnSubmit", ("txtYourName", "Dee"), ("txtMessage", "Not yet"));
        Assert.Contains("thankyou.aspx?type=dmsgr", sent.Url.ToString());
        // The stored reply keeps the original subject, and its text begins with what was typed
        // (hence the like).
        Assert.Equal(1L, Count("select count(*) from tblMembersMessages where intFromId=@m and intToId=@f and vcSubject='Is it sold?'" +
            " and vcMessage like 'Not yet%'", ("@m", mid), ("@f", from)));
        // Exactly one notice mail goes to the sender.
        Assert.Single(SiteFixture.Mails(sender + "@example.test", "New message in your message center"));

        var deleted = Click(b, b.Get("dealers_my_messagecenter.aspx"), "lbnDelete");
        At(deleted, "dealers_my_messagecenter.aspx");
        // Deleting a message sets intStatus 3.
        Assert.Equal(3L, Count("select intStatus from tblMembersMessages where intMessageId=@i", ("@i", msg)));
    }

    // ------------------------------------------------------------------ saved searches

    [Fact]
    public void Saved_searches_show_their_criteria_switch_alerts_open_and_delete()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        // vcSearch holds colon-separated criteria, with SQL-doubled quotes around make and model.
        // vcCriteria holds a SQL fragment that must never reach the page.
        int sid = Insert("insert into tblSavedSearch (intMemberId, vcName, vcSearch, vcCriteria, bAlert, intType) values" +
            " (@m, 'Early Mustangs', 'Year:1964,1968:''Ford'':''Mustang'':5000,30000', ' and a.vcYear >= 1964', 0, 1)", ("@m", mid));

        var list = b.Get("dealers_our_saved_searches.aspx");
        Assert.DoesNotContain("a.vcYear", list.Text);
        // The year pair 1964,1968 is shown as "1964 - 1968", and the price pair 5000,30000 as "$
        // 5000 - $ 30000".
        Assert.Equal("1964 - 1968", list.Doc.QuerySelector("span[id*=lblYear]")!.TextContent);
        Assert.Equal("Ford", list.Doc.QuerySelector("span[id*=lblMake]")!.TextContent);
        Assert.Equal("$ 5000 - $ 30000", list.Doc.QuerySelector("span[id*=lblPrice]")!.TextContent);

        // Ticking the alert box sets bAlert 1.
        var alert = Check(b, list, "chkAlert");
        Assert.Equal("Email Alerts will send for selected search", alert.ById("lblMessage").TextContent);
        Assert.Equal(1L, Count("select bAlert from tblSavedSearch where intSavedSearch=@s", ("@s", sid)));

        var details = Click(b, alert, "lbnDetails");
        // Details opens the search results for the saved search id.
        Assert.Equal("/search_results.aspx?sid=" + sid, details.Url.PathAndQuery);

        var deleted = Click(b, b.Get("dealers_our_saved_searches.aspx"), "lbnDelete");
        Assert.Equal("Selected search is removed  ", deleted.ById("lblMessage").TextContent);
        // Deleting a saved search sets intStatus 3.
        Assert.Equal(3L, Count("select intStatus from tblSavedSearch where intSavedSearch=@s", ("@s", sid)));
    }

    // ------------------------------------------------------------------ profile

    [Fact]
    public void The_profile_pages_update_account_community_and_business_each_with_its_own_photo()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        var mk = MakeAndModel();
        int category = Category();

        var profile = b.Get("dealers_update_profile.aspx");
        Assert.Equal(user, profile.ById("lblName").TextContent);
        // Updating the account goes on to the community page and keeps plan 2.
        var community = b.Post(profile, "ibtnUpdate", ("txtFName", "Newfirst"));
        At(community, "dealers_update_community_profile.aspx");
        Assert.Equal(1L, Count("select count(*) from tblMember where intMemberId=@m and vcFirstName='Newfirst' and intPlanType=2", ("@m", mid)));

        // The community photo is posted as "commPhoto"; rblDProfile "1" turns the community
        // profile on.
        var business = b.PostFiles(community, "ibtnSubmit", new() { ["commPhoto"] = ("me.png", Png) },
            ("rblDProfile", "1"), ("ddlCategory", mk.category.ToString()), ("txtMake", "Shelby"), ("txtIandE", "Road trips"));
        At(business, "dealers_update_business_profile.aspx");
        string photo = (string)SiteFixture.Scalar("select vcImage from tblCommunity where intMemberId=@m and bProfile=1 and vcInterest like 'Road trips%'", ("@m", mid));
        // The stored name gets the "_imgcrop.png" suffix.
        Assert.EndsWith("me_imgcrop.png", photo);

        // Back on the community page (which loads its photo) and on to the business page, which
        // has no photo yet: the business profile must not take the community photo.
        var again = b.Get("dealers_update_community_profile.aspx");
        // A non-empty view label shows the page loaded the saved photo.
        Assert.True(again.ById("lblView").TextContent.Length > 0);
        var next = b.PostFiles(again, "ibtnSubmit", new(), ("txtIandE", "Road trips and shows"));
        At(next, "dealers_update_business_profile.aspx");
        // Submitting again with no file keeps the same photo.
        Assert.Equal(photo, (string)SiteFixture.Scalar("select vcImage from tblCommunity where intMemberId=@m", ("@m", mid)));
        var saved = Business(b, "Co" + user, category);
        Assert.Contains("thankyou.aspx?type=DUR", saved.Url.ToString());
        // The business row saved afterwards has no image.
        Assert.Equal("", SiteFixture.Scalar("select ifnull(vcImage, '') from tblMemberBusiness where intMemberId=@m and vcCompanyName=@c",
            ("@m", mid), ("@c", "Co" + user)));
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Get("dealers_update_community_profile_confirmation.aspx").Status);
        // A browser that is not signed in is sent to members.aspx with the page as returnurl.
        Assert.Equal("/members.aspx?returnurl=dealers_update_community_profile.aspx", new Browser().Get("dealers_update_community_profile.aspx").Url.PathAndQuery);
    }

    // ------------------------------------------------------------------ referral

    [Fact]
    public void A_dealer_who_referred_another_by_user_name_sees_the_referral_and_its_amount()
    {
        var a = new Browser();
        string referrer = NewDealer(a);

        var b = new Browser();
        string user = NewName();
        var p = Register(b, user, "rblPlan1");
        // The referrer's user name works as a coupon code, bringing plan 1 down to 0.00.
        var coupon = b.Post(p, "ibtnCoupon", ("txtCouponCode", referrer));
        Assert.Equal("0.00", coupon.ById("lblTotal").TextContent);
        // By the per-day rule in the upgrade test, 75.00 a month is 2.50 a day, so 20 days stand
        // for 50.00 beyond the first month.
        Assert.Equal(" for 1 Month(s) and 20 Day(s) ", coupon.ById("lblFreeMsg").TextContent);
        ApproveNext();
        Pay(b, coupon);
        string charge = LastCharge();
        Assert.Contains("OPTIONALTRX=A", charge);
        // The recurring billing starts one month and 20 days from today, written as MMddyyyy.
        Assert.Contains("START=" + DateTime.Today.AddMonths(1).AddDays(20).ToString("MMddyyyy"), charge);
        Assert.Equal(1L, Count("select count(*) from tblRefferal where intMemberId=@a and intRefUsedMemberId=@b and intSignUp=1",
            ("@a", Id(referrer)), ("@b", Id(user))));

        var layout = a.Get("dealers_referral_layout.aspx");
        // The referrer's layout page shows 125 as the referral amount, and the member list shows
        // the new dealer.
        Assert.Equal("125", layout.ById("lblRefAmt").TextContent);
        var members = a.Get("dealers_referral_memberlist.aspx");
        Assert.Contains("Dee" + user, members.ById("dgResults").TextContent);
        // The other referral layout page shows 20.
        Assert.Equal("20", a.Get("dealers_refferal_layout.aspx").ById("lblRefAmt").TextContent);
        // Example e-mail 3 shows the referrer's user name as the coupon code.
        Assert.Equal(referrer, a.Get("dealers_email_examples.aspx?e=3").ById("lblCouponCode").TextContent);
    }

    // ------------------------------------------------------------------ dealer web site

    [Fact]
    public void A_dealer_builds_a_web_site_that_shows_its_texts_and_inventory_and_mails_the_dealer()
    {
        var b = new Browser();
        string user = NewDealer(b);
        int mid = Id(user);
        // The auction date given here is shown on the web site's inventory below in MM/dd/yyyy
        // form.
        int v = Vehicle(mid, "Website Camaro", new DateTime(2031, 5, 17));
        Assert.NotNull(b.Get("manage_website.aspx").Doc.QuerySelector("a[href='edit_template.aspx']"));

        var template = b.Get("edit_template.aspx");
        // Submitting without a color is refused.
        var noColor = b.Post(template, "ibtnSubmit", ("txtTitle", "Site " + user));
        Assert.Equal("Choose a color", noColor.ById("lblMessage").TextContent);
        // Radio value "radColor3" is stored as color "color3", together with the title.
        var content = b.Post(noColor, "ibtnSubmit", ("txtTitle", "Site " + user), ("color", "radColor3"));
        At(content, "Content_management.aspx");
        Assert.Equal(1L, Count("select count(*) from tblDealerSite where intDealerId=@m and vcSiteColor='color3' and vcSiteTitle=@t",
            ("@m", mid), ("@t", "Site " + user)));

        // Choosing a page in the list redirects to content_management.aspx?page=Home.
        var home = b.Post(content, null, ("__EVENTTARGET", "ddlPage"), ("ddlPage", "Home"));
        Assert.Equal("/content_management.aspx?page=Home", home.Url.PathAndQuery);
        // The editor's posted name is read once and reused for the Contact page, which has the
        // same editor.
        string editor = home.Doc.QuerySelector("textarea")!.GetAttribute("name")!;
        var saved = b.Post(home, "ibtnSave", (editor, "Bob's <b>classic</b> cars"));
        Assert.Equal("Home Page Text Updated Successfully", saved.ById("lblMessage").TextContent);
        // The home text is stored with its HTML as typed.
        Assert.Equal("Bob's <b>classic</b> cars", SiteFixture.Scalar("select vcHomeText from tblDealerSite where intDealerId=@m", ("@m", mid)));

        // Saving the contact text leads to the preview page, and confirming it leads to the
        // confirmation page.
        var contact = b.Post(b.Get("content_management.aspx?page=Contact"), "ibtnSubmit", (editor, "Call us any day"));
        At(contact, "preview_site.aspx");
        var confirmed = b.Post(contact, "ibtnSubmit");
        At(confirmed, "website_confirmation.aspx");

        var site = b.Get("dealer_website.aspx");
        // TextContent drops the tags, so the stored bold text reads as plain text.
        Assert.Contains("Bob's classic cars", site.ById("lblTopPart").TextContent);
        // The color chosen earlier picks the stylesheet, whose path contains a space, and that
        // file is served.
        Assert.Contains("Controls/color3_ style_sheet.css", site.Html);
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Get("Controls/color3_ style_sheet.css").Status);
        var inventory = b.Get("dealer_website_inventory.aspx");
        Assert.Contains("Website Camaro", inventory.ById("dgMyInventory").TextContent);
        Assert.Equal("05/17/2031", inventory.Doc.QuerySelector("span[id*=lblExDate]")!.TextContent);
        var details = b.Get("dealer_website_details.aspx?aid=" + v);
        Assert.Equal("Website Camaro", details.ById("lblAdTitle").TextContent);
        // The details page shows the vehicle's default photo.
        Assert.Contains("car.png", details.ById("imageDefault").GetAttribute("src"));
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Get("dealer_website_locate_us.aspx").Status);

        var form = b.Get("dealer_website_contact_us.aspx");
        Assert.Equal("Call us any day", form.ById("lblContactUs").TextContent);
        // A country postback loads the state list before the form is filled.
        form = b.Post(form, null, ("__EVENTTARGET", "ddlCountry"), ("ddlCountry", "233"));
        string visitor = NewName() + "@example.test";
        var thanks = b.Post(form, "ibtnSubmit", ("txtName", "Vis Itor"), ("txtAddress", "3 Elm St"), ("txtCity", "Troy"),
            ("txtZipCode", "12180"), ("ddlState", "33"), ("txtPhone", "555-0199"), ("txtEmailAddress", visitor), ("txtComments", "Price?"));
        At(thanks, "dealer_website_contact_us_thankyou.aspx");
        // SiteFixture.Mails is asked for mail matching the visitor address and a "To:" line with
        // the dealer's address; exactly one must match, and it carries the visitor's comment.
        var mail = Assert.Single(SiteFixture.Mails(visitor, "To: " + user + "@example.test"));
        Assert.Contains("Price?", mail);
    }
}
