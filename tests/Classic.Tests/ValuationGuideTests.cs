/*
 * End-to-end xUnit tests that drive the valuation guide over HTTP as a member, a dealer or the
 * admin would, then check the returned pages, the text lookups and the database rows. Every test
 * makes its own unique usernames, makes, coupons and ad titles, so tests in the shared "site"
 * collection don't see each other's data. Uploaded valuation rows are removed in a finally block.
 * The helpers build on each other: SignedInMember registers and signs in, Subscribe queues a
 * gateway approval before Pay submits the card form, and Subscriber combines the two. Click
 * replays __doPostBack links as form posts, and InRow and Rows read the grids.
 */
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Xunit;

namespace Classic.Tests;

/// <summary>The historical valuation guide: subscription, the consoles, quick valuation,
/// portfolio, fastest appreciating cars, charts, getdata.aspx and traffic statistics, driven as a
/// member or dealer would, on valuation rows the admin uploads through valbeVo/FileRead.aspx.</summary>
[Collection("site")]
public class ValuationGuideTests
{
    /// <summary>
    /// The local payment gateway that the site under test charges. Tests steer its answers: posting
    /// to "approve-next" queues an approval, and a charge posted to the root comes back "Declined"
    /// when no approval is queued.
    /// </summary>
    const string Gateway = "http://127.0.0.1:8081/";

    /// <summary>
    /// "v" plus the first 12 hex digits of a new Guid gives a 13-character name, so repeated runs
    /// against the same database never reuse a username.
    /// </summary>
    static string NewName() => "v" + Guid.NewGuid().ToString("N")[..12];

    /// <summary>
    /// Maps a username to its member id. The tests use the id to check the "mid" cookie and to
    /// limit each database count to one member's rows.
    /// </summary>
    static int Id(string user) =>
        Convert.ToInt32(SiteFixture.Scalar("select intMemberId from tblMember where vcUsername=@u", ("@u", user)));

    static void ApproveNext()
    {
        // .Result blocks until the gateway answers, so the approval is queued before the caller
        // goes on to submit the card form.
        using var http = new HttpClient();
        // EnsureSuccessStatusCode throws on a non-2xx reply, so a gateway that failed to queue the
        // approval fails the test here and not later as a puzzling decline.
        http.PostAsync(Gateway + "approve-next", new StringContent("")).Result.EnsureSuccessStatusCode();
    }

    /// <summary>Charges of the test's own until the gateway declines, so that an approval left over by
    /// an interrupted run cannot approve the charge a test expects declined.</summary>
    static void DrainApprovals()
    {
        // Each loop sends a zero-amount charge, which uses up one leftover approval. There are at
        // most 10 tries, and the method returns quietly if no decline appears by then.
        using var http = new HttpClient();
        for (int i = 0; i < 10; i++)
            if (http.PostAsync(Gateway, new StringContent("TRXTYPE=S&AMT=0")).Result.Content.ReadAsStringAsync().Result.Contains("Declined")) return;
    }

    /// <summary>A new member, signed up through members_registration.aspx and signed in through members.aspx.</summary>
    static string SignedInMember(Browser b)
    {
        // The registration form is filled with a fresh name and the shared test password. The
        // e-mail address is derived from the name, so it is unique too.
        string user = NewName();
        b.Post(b.Get("members_registration.aspx"), "ibtnSubmit",
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"),
            ("txtFName", "Val"), ("txtLName", "Uer"), ("txtEmail", user + "@example.test"),
            ("txtSAddress1", "1 Main St"), ("txtCity", "Springfield"), ("ddlState", "1"), ("txtZip", "12345"));
        // Registration alone is not relied on to leave a session. Signing in explicitly sets the
        // cookies the later pages read.
        SignIn(b, user);
        // Compares the "mid" cookie with the database id, which proves that the sign-in bound this
        // browser to the new member.
        Assert.Equal(Id(user).ToString(), b.Cookie("mid"));
        // Returns the username, so callers can look up the id or reuse the name as a referral
        // code.
        return user;
    }

    /// <summary>
    /// Every member made here shares one password, so any test can sign the same user in again from
    /// a new browser.
    /// </summary>
    static Page SignIn(Browser b, string user) =>
        b.Post(b.Get("members.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"));

    /// <summary>The card form of hvtSubscription_payment.aspx filled in and submitted.</summary>
    static Page Pay(Browser b, Page p) => b.Post(p, "ibtnSubmit",
        ("txtFName", "Val"), ("txtLName", "Uer"), ("txtEmail", "billing@example.test"), ("txtAddress", "1 Main St"),
        ("txtCity", "Springfield"), ("ddlState", "AL"), ("txtZip", "12345"), ("txtCreditName", "Val Uer"),
        ("ddlCardType", "1"), ("txtCardNo", "4111111111111111"), ("ddlMonth", "12"),
        ("ddlYear", (DateTime.Today.Year + 2).ToString()), ("txtVerify", "123"));

    /// <summary>Subscribes the signed-in browser through hvt_tryriskfree.aspx and a charge the gateway approves.</summary>
    static Page Subscribe(Browser b)
    {
        // The try button redirects a signed-in visitor to the payment form; a visitor who is not
        // signed in is sent to members.aspx instead, as the declined-payment test shows.
        var p = b.Post(b.Get("hvt_tryriskfree.aspx"), "ibtntry");
        Assert.EndsWith("/hvtSubscription_payment.aspx", p.Url.AbsolutePath);
        // The approval is queued only after the form is reached and before Pay, so exactly the one
        // charge that Pay triggers is approved.
        ApproveNext();
        return Pay(b, p);
    }

    static Browser Admin()
    {
        // A separate browser keeps the admin session apart from any member browser the test holds.
        var b = new Browser();
        // The admin's sign-in is not asserted. A failed login surfaces later, when the admin pages
        // don't show the expected messages.
        b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        return b;
    }

    /// <summary>Valuations of a new make, uploaded and inserted by the admin on valbeVo/FileRead.aspx:
    /// a 1960 Coupe (Good 20000, 22000, 25000: +25%) and a 1961 Roadster (Good 30000, 33000, 36000: +20%),
    /// evaluated in January, February and March 2025.</summary>
    static string LoadValuations()
    {
        // "Vg" plus 8 hex digits makes a make that no other test uses, so every lookup and count
        // below sees only these six rows.
        string make = "Vg" + Guid.NewGuid().ToString("N")[..8];
        // Each CSV line reads date, year, make, model, then three values. The second value is Good
        // and the first is Excellent, as the asserts show: the Excellent Coupe goes 30000 to 36000
        // (20.00%) and the Excellent Roadster 40000 to 42000 (5.00%).
        string csv = string.Join("\n",
            $"1/1/2025,1960,{make},Coupe,30000,20000,10000",
            $"2/1/2025,1960,{make},Coupe,33000,22000,11000",
            $"3/1/2025,1960,{make},Coupe,36000,25000,12000",
            $"1/1/2025,1961,{make},Roadster,40000,30000,20000",
            $"2/1/2025,1961,{make},Roadster,41000,33000,21000",
            $"3/1/2025,1961,{make},Roadster,42000,36000,22000");
        var b = Admin();
        // Posts the file as multipart form data under the "fileupload" field, as the page's upload
        // control expects.
        var p = b.PostFiles(b.Get("valbeVo/FileRead.aspx"), "btnUpload",
            new() { ["fileupload"] = ("values.csv", Encoding.ASCII.GetBytes(csv)) });
        // The upload is a two-step flow: the first post only stores the file, and btnInsert then
        // writes the rows. Each step's message is checked.
        Assert.Equal("uploaded successfully", p.ById("lblMessage").TextContent);
        p = b.Post(p, "btnInsert");
        Assert.Equal("saved successfully", p.ById("lblMessage").TextContent);
        // Exactly 6 rows, one per CSV line. A duplicate or skipped line would change this count.
        Assert.Equal(6L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVT where vcMake=@m", ("@m", make))));
        return make;
    }

    /// <summary>
    /// Deletes every row of the make. Callers run it in a finally block, so a failing test still
    /// leaves no rows behind for other tests' make lists.
    /// </summary>
    static void Unload(string make) => SiteFixture.Exec("delete from tblHVT where vcMake=@m", ("@m", make));

    /// <summary>Clicks a LinkButton (a __doPostBack link) of the page.</summary>
    static Page Click(Browser b, Page p, IElement link)
    {
        // Captures the two single-quoted arguments of __doPostBack. A link with no href is matched
        // as an empty string, so the assert fails and reports the link's HTML.
        var m = Regex.Match(link.GetAttribute("href") ?? "", @"__doPostBack\('([^']*)','([^']*)'\)");
        Assert.True(m.Success, "not a postback link: " + link.OuterHtml);
        // A null button posts the page's form with only the event target and argument added, as
        // the page's own postback script would.
        return b.Post(p, null, ("__EVENTTARGET", m.Groups[1].Value), ("__EVENTARGUMENT", m.Groups[2].Value));
    }

    /// <summary>The link (by id) in the index-th data row of a grid (Mono ends a row control's id with _0).</summary>
    static IElement InRow(Page p, string grid, int index, string id) =>
        p.ById(grid).QuerySelectorAll("tr").Skip(1 + index).First()
            .QuerySelectorAll("a").First(a => (a.Id ?? "").Contains("_" + id));

    /// <summary>The console's quick valuation form, as the page's script fills it.</summary>
    static Page QuickValuation(Browser b, Page console, string make, string year = "1960", string model = "Coupe", string cond = "Good") =>
        b.Post(console, "ibtnSubmit", ("idYr", year), ("idMake", make), ("idModel", model), ("idVehicle", cond),
            ("ddlFYear", "Jan/2025"), ("ddlTYear", "Mar/2025"), ("hidYear", year));

    /// <summary>
    /// Returns an empty string when the grid is absent. DoesNotContain then passes on a page
    /// without the grid, while Contains fails.
    /// </summary>
    static string Rows(Page p, string grid) => p.ById(grid)?.TextContent ?? "";

    /// <summary>
    /// Covers the whole member path: the subscribe page, the risk-free offer, an approved payment,
    /// the thank-you page and the unlocked console, followed by how index.aspx routes subscribers
    /// and non-subscribers.
    /// </summary>
    [Fact]
    public void A_member_subscribes_through_an_approved_payment_and_reaches_the_console()
    {
        var b = new Browser();
        string user = SignedInMember(b);
        int mid = Id(user);

        // The subscribe page is still served to a member who has not subscribed; after payment it
        // redirects instead, as checked below.
        var p = b.Get("subscribehvt.aspx");
        Assert.EndsWith("/subscribehvt.aspx", p.Url.AbsolutePath);
        p = b.Post(p, "ibtnSubscribe");
        Assert.EndsWith("/Classic_Car_Price_Guide.aspx", p.Url.AbsolutePath);

        p = b.Post(b.Get("hvt_tryriskfree.aspx"), "ibtntry");
        Assert.EndsWith("/hvtSubscription_payment.aspx", p.Url.AbsolutePath);
        // 89.00 is the full price before any referral or coupon; the referral test expects 69.00
        // after the 20 discount.
        Assert.Equal("89.00", p.ById("lblTotal").TextContent.Trim());
        ApproveNext();
        p = Pay(b, p);
        Assert.Contains("thankyou.aspx?type=hvtsub", p.Url.ToString());
        Assert.Contains("Thank you for subscribing", p.Text);
        // A single successful row for 89 whose expiry is more than 364 days away, which confirms a
        // one-year term, with a transaction number starting with V.
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar(
            "select count(*) from tblHVTSubscribers where intMemberId=@m and vcSuccess='Success' and mAmount=89 " +
            "and dtExpiresOn > date_add(now(), interval 364 day) and vcTransactionNo like 'V%'", ("@m", mid))));

        // Follows the thank-you page's own link rather than a typed URL, so the link itself is
        // tested.
        p = b.Get(p.Doc.QuerySelector("a[href='members_my_valuation_guide.aspx']")!.GetAttribute("href")!);
        Assert.EndsWith("/members_my_valuation_guide.aspx", p.Url.AbsolutePath);
        // The Validate onclick is present only for a subscriber (compare the null checks in the
        // declined and expired tests), so these tests use it as the marker of an unlocked console.
        Assert.Equal("return Validate();", p.ById("ibtnSubmit").GetAttribute("onclick"));
        // Once subscribed, both subscription pages send the member straight to the console, so
        // nobody pays twice.
        Assert.EndsWith("/members_my_valuation_guide.aspx", b.Get("subscribehvt.aspx").Url.AbsolutePath);
        Assert.EndsWith("/members_my_valuation_guide.aspx", b.Get("hvtSubscription_payment.aspx").Url.AbsolutePath);

        // a subscriber who signs in again is sent on by index.aspx as a subscriber
        var again = new Browser();
        // A fresh browser has no cookies from the first session, so the redirect depends only on
        // the sign-in and the subscription row.
        SignIn(again, user);
        Assert.EndsWith("/members_my_saved_searches.aspx", again.Get("index.aspx").Url.AbsolutePath);
        // and a member who has not subscribed to the price guide
        var other = new Browser();
        SignedInMember(other);
        Assert.EndsWith("/Classic_Car_Price_Guide.aspx", other.Get("index.aspx").Url.AbsolutePath);
    }

    [Fact]
    public void A_declined_payment_shows_the_gateways_message_and_subscribes_no_one()
    {
        var b = new Browser();
        int mid = Id(SignedInMember(b));
        // Clears leftover approvals first; otherwise a queued one could approve this charge and
        // the decline would never show.
        DrainApprovals();
        // Goes to the payment page directly, without the try page, and submits the same card form.
        var p = Pay(b, b.Get("hvtSubscription_payment.aspx"));
        // A declined charge keeps the visitor on the payment form and shows the gateway's text in
        // lblMessage.
        Assert.EndsWith("/hvtSubscription_payment.aspx", p.Url.AbsolutePath);
        Assert.Contains("Declined", p.ById("lblMessage").TextContent);
        // Not even a failed row is written for the member.
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTSubscribers where intMemberId=@m", ("@m", mid))));
        // the console keeps its subscription check: its buttons send a non-subscriber to the price guide
        var console = b.Get("members_my_valuation_guide.aspx");
        // No Validate onclick here means the console's buttons post back, and the server then
        // redirects a non-subscriber.
        Assert.Null(console.ById("ibtnSubmit").GetAttribute("onclick"));
        Assert.EndsWith("/Classic_Car_Price_Guide.aspx", b.Post(console, "ibtnShowValues").Url.AbsolutePath);
        // a visitor who is not signed in is asked to sign in first
        Assert.Contains("members.aspx?returnurl=hvtSubscription_payment.aspx",
            new Browser().Post(new Browser().Get("hvt_tryriskfree.aspx"), "ibtntry").Url.ToString());
    }

    [Fact]
    public void An_expired_subscription_locks_the_console_until_the_admin_extends_it()
    {
        var (b, mid) = Subscriber();
        // The "Username" cookie identifies the subscriber's row on the admin's list page.
        string user = b.Cookie("Username");
        var admin = Admin();
        // The list is fetched again on each call, and the edit link is taken from the row
        // containing the username. The link is relative, so "valbeVo/" is prefixed.
        Page ExpiryPage()
        {
            var list = admin.Get("valbeVo/hvtSubscribers.aspx");
            var link = list.Doc.QuerySelectorAll("#dgHVTSubscribers tr").First(r => r.TextContent.Contains(user)).QuerySelector("a")!.GetAttribute("href");
            return admin.Get("valbeVo/" + link);
        }
        // Yesterday's date, formatted as M/d/yyyy with the invariant culture, so the machine's
        // locale cannot change the text that the admin form parses.
        admin.Post(ExpiryPage(), "ibtnUpdate", ("txtDate", DateTime.Today.AddDays(-1).ToString("M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture)));
        var p = b.Get("members_my_valuation_guide.aspx");
        Assert.Null(p.ById("ibtnSubmit").GetAttribute("onclick"));
        // With the subscription expired, the console's submit redirects to the price guide, just
        // as it does for someone who never paid.
        Assert.EndsWith("/Classic_Car_Price_Guide.aspx", b.Post(p, "ibtnSubmit").Url.AbsolutePath);

        admin.Post(ExpiryPage(), "ibtnUpdate", ("txtDate", "6/30/2031"));
        // The new expiry is stored exactly as entered. The cast throws if the column comes back as
        // anything other than a DateTime.
        Assert.Equal(new DateTime(2031, 6, 30), (DateTime)SiteFixture.Scalar("select dtExpiresOn from tblHVTSubscribers where intMemberId=@m", ("@m", mid)));
        // Extending the date alone unlocks the console again; no new payment is needed.
        Assert.Equal("return Validate();", b.Get("members_my_valuation_guide.aspx").ById("ibtnSubmit").GetAttribute("onclick"));
    }

    [Fact]
    public void A_referral_code_takes_20_off_and_is_recorded_and_a_full_coupon_subscribes_without_a_charge()
    {
        var referrer = new Browser();
        // The referrer is an ordinary member; their username serves as the referral code below.
        string refUser = SignedInMember(referrer);
        var b = new Browser();
        int mid = Id(SignedInMember(b));
        // Applying a code is its own postback (ibtnCoupon), and it recalculates the total before
        // any card is charged.
        var p = b.Post(b.Get("hvtSubscription_payment.aspx"), "ibtnCoupon", ("txtCouponCode", refUser));
        // 89.00 minus the 20 referral discount gives 69.00.
        Assert.Equal("69.00", p.ById("lblTotal").TextContent);
        ApproveNext();
        Assert.Contains("type=hvtsub", Pay(b, p).Url.ToString());
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTSubscribers where intMemberId=@m and mAmount=69", ("@m", mid))));
        // The referral is recorded against both members: the referrer's id, the new subscriber's
        // id and intHVT=1.
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblRefferal where intMemberId=@r and intRefUsedMemberId=@m and intHVT=1",
            ("@r", Id(refUser)), ("@m", mid))));

        // A unique coupon inserted directly with value 100, active status and a 30-day expiry, so
        // it is valid right away.
        string coupon = "C" + Guid.NewGuid().ToString("N")[..10];
        SiteFixture.Exec("insert into tblCouponCode (vcCouponCode, smValue, dtExpDate, intStatus) values (@c, 100, date_add(now(), interval 30 day), 1)", ("@c", coupon));
        var c = new Browser();
        int cid = Id(SignedInMember(c));
        p = c.Post(c.Get("hvtSubscription_payment.aspx"), "ibtnCoupon", ("txtCouponCode", coupon));
        // The coupon covers the whole price, so the page says that no billing or card details are
        // needed.
        Assert.Equal("No need to fill up Billing Information and Credit Card Information.", p.ById("lblMessage").TextContent);
        // The no-charge path submits with ibtnSubmitPg; no approval is queued because no charge is
        // made.
        p = c.Post(p, "ibtnSubmitPg");
        Assert.EndsWith("/members_my_valuation_guide.aspx", p.Url.AbsolutePath);
        Assert.Equal("return Validate();", p.ById("ibtnSubmit").GetAttribute("onclick"));
        Assert.EndsWith("/members_my_saved_searches.aspx", c.Get("index.aspx").Url.AbsolutePath);   // a subscriber now
        // The subscription row records 0 as the amount and names the coupon used.
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTSubscribers where intMemberId=@m and mAmount=0 and vcCouponCode=@c", ("@m", cid), ("@c", coupon))));
        // Coupon use is also written to tblRefferal, keyed by the coupon code instead of a
        // referrer.
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblRefferal where vcCouponCode=@c and intRefUsedMemberId=@m and intHVT=1", ("@m", cid), ("@c", coupon))));
    }

    [Fact]
    public void The_price_guide_request_form_mails_the_request_with_the_chosen_vehicle()
    {
        string make = LoadValuations();
        try
        {
            var b = new Browser();
            var p = b.Get("Classic_Car_Price_Guide.aspx");
            // The year list is built from the valuation rows, so the uploaded 1960 rows must
            // appear in it.
            Assert.Contains("1960", p.Html);   // the page's year list (arrYears)
            string name = NewName();
            // The hidden fields are filled directly, as the page's script would fill them from the
            // chosen vehicle.
            p = b.Post(p, "ibtnSubmitPg", ("hidYear", "1960"), ("hidMake", make), ("hidModel", "Coupe"),
                ("txtMileage", "42000"), ("txtCondition", "Restored"), ("txtFName", name), ("txtLName", "Buyer"),
                ("txtEmail", name + "@example.test"), ("txtZip", "12345"));
            Assert.Contains("Your Request Forwarded Successfully", p.Html);
            // Mails filters by recipient and the unique first name; Assert.Single requires exactly
            // one mail for this request.
            var mail = Assert.Single(SiteFixture.Mails("To: request@classic.test", name));
            Assert.Contains(make, mail);
            Assert.Contains("Coupe", mail);
            // a required field left empty sends nothing
            p = b.Post(b.Get("Classic_Car_Price_Guide.aspx"), "ibtnSubmitPg", ("hidYear", "1960"), ("txtLName", name + "x"), ("txtEmail", "x@example.test"));
            Assert.DoesNotContain("Forwarded", p.Html);
            Assert.Empty(SiteFixture.Mails("To: request@classic.test", name + "x"));
        }
        finally { Unload(make); }
    }
    /// <summary>A new member who signed up, signed in and subscribed.</summary>
    static (Browser, int) Subscriber()
    {
        var b = new Browser();
        // Signs up, signs in and subscribes with an approved charge; the redirect to the hvtsub
        // thank-you page is the proof.
        int mid = Id(SignedInMember(b));
        Assert.Contains("type=hvtsub", Subscribe(b).Url.ToString());
        return (b, mid);
    }

    /// <summary>A dealer account (made in the database) signed in through members.aspx.</summary>
    static (Browser, int) SignedInDealer(int plan = 2)
    {
        string user = NewName();
        // The dealer is written to the database, skipping registration. The plan goes into
        // intPlanType: the tests use the default 2 for a dealer who can subscribe and 5 for one
        // sent to the trial page.
        SiteFixture.Exec("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, cUserType, intPlanType, intStatus, intCountry) " +
            "values (@u, PasswordHash('t', 'secret1'), 'Dee', 'Ler', @e, 'dealer', @p, 2, 233)", ("@u", user), ("@e", user + "@example.test"), ("@p", plan));
        var b = new Browser();
        SignIn(b, user);
        // The cUserType cookie proves the site signed this account in as a dealer, not a member.
        Assert.Equal("dealer", b.Cookie("cUserType"));
        return (b, Id(user));
    }

    [Fact]
    public void The_console_lists_the_valuation_choices_and_httpValuation_answers_its_lookups()
    {
        string make = LoadValuations();
        try
        {
            var (b, _) = Subscriber();
            var p = b.Get("members_my_valuation_guide.aspx");
            // The hidden fields hold pre-built option HTML that the page's script turns into
            // dropdowns, so both years and the months of the upload must appear in them.
            Assert.Contains("<option value='1961'>1961</option>", p.ById("hidQYear").GetAttribute("value"));
            Assert.Contains($"<option value='{make}'>", p.ById("hidMakeStr").GetAttribute("value"));
            Assert.Contains("<option value='Mar/2025'>Mar/2025</option>", p.ById("hidYearFrm").GetAttribute("value"));

            // httpValuation answers as plain text, with each item followed by "|".
            Assert.Contains(make + "|", b.Get("httpValuation.aspx?strpage=MakeForQuickVal&intYear=1960").Html);
            Assert.Equal("Coupe|", b.Get($"httpValuation.aspx?strpage=ModelForQuickVal&intYear=1960&strMake={make}").Html);
            // "N" is the answer when nothing matches; 1959 has no rows for the make.
            Assert.Equal("N", b.Get($"httpValuation.aspx?strpage=ModelForQuickVal&intYear=1959&strMake={make}").Html);
            Assert.Contains(make + "|", b.Get("httpValuation.aspx?strpage=MakeForFastAppCar&intFYear=1961&intYear=1961").Html);
            // The fast-appreciation make lookup takes a from year and a to year. From 1962 with no
            // to year leaves out the make, whose latest year is 1961.
            Assert.DoesNotContain(make + "|", b.Get("httpValuation.aspx?strpage=MakeForFastAppCar&intFYear=1962&intYear=").Html);
            // With intYear empty, only the intFYear year counts: 1961 gives Roadster alone, while
            // 1960 to 1961 gives both models.
            Assert.Equal("Roadster|", b.Get($"httpValuation.aspx?strpage=ModelForFastCar&intFYear=1961&intYear=&strMake={make}").Html);
            Assert.Equal("Coupe|Roadster|", b.Get($"httpValuation.aspx?strpage=ModelForFastCar&intFYear=1960&intYear=1961&strMake={make}").Html);
            // ModelForFastApp sends the make and year it is given
            Assert.Equal("Roadster|", b.Get($"httpValuation.aspx?strpage=ModelForFastApp&intYear=1961&strMake={make}").Html);
            // The evaluation date comes back as a three-letter month, a pipe and a four-digit
            // year.
            Assert.Matches(@"^[A-Z][a-z]{2}\|\d{4}$", b.Get("httpValuation.aspx?strpage=EvalDate").Html);

            // the console and its copies send a subscriber's choice on to the quick valuation
            foreach (var page in new[] { "members_my_valuation_guide.aspx", "myvalution_guide.aspx", "members_my_valuation_guide_ajax.aspx" })
            {
                p = QuickValuation(b, b.Get(page), make);
                Assert.EndsWith("/Quick_Valuation_Lookup.aspx", p.Url.AbsolutePath);
                Assert.Contains("Coupe", Rows(p, "dgQuickValuation1"));
            }
            p = b.Get("members_my_valuation_guide_ajax.aspx");
            // The ajax console builds its make list in script, so the make appears inside an fdU
            // call.
            Assert.Contains($"fdU('{make}')", p.Html);   // its make list (arrAllMake)
        }
        finally { Unload(make); }
    }

    [Fact]
    public void The_old_consoles_look_values_up_on_the_page()
    {
        string make = LoadValuations();
        try
        {
            var (b, mid) = Subscriber();
            var p = b.Get("members_my_valuation_guide_old.aspx");
            // Each dropdown change is an autopostback that fills the next list, so year, make and
            // model must be posted in that order.
            p = b.Post(p, null, ("__EVENTTARGET", "drpYears"), ("drpYears", "1960"));
            p = b.Post(p, null, ("__EVENTTARGET", "drpMake"), ("drpMake", make));
            p = b.Post(p, null, ("__EVENTTARGET", "drpModel"), ("drpModel", "Coupe"));
            // Here the months are posted with surrounding spaces, and the condition as the column
            // name vcGood.
            p = b.Post(p, "ibtnSubmit", ("drpCondition", "vcGood"), ("ddlFYear", " Jan/2025 "), ("ddlTYear", " Mar/2025 "));
            Assert.Contains("Coupe", Rows(p, "dgQuickValuation1"));
            // $25,000 is the Good Coupe value for March, the last month of the range.
            Assert.Contains("$25,000", Rows(p, "dgQuickValuation2"));
            // The change from 20000 to 25000 is 25.00%.
            Assert.Contains("25.00%", Rows(p, "dgQuickValuation3"));
            p = Click(b, p, InRow(p, "dgQuickValuation3", 0, "lbtnAdd"));
            Assert.Equal("Valuation Portfolio Added Successfully.", p.ById("lblMsg").TextContent);
            Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTPorfolio where intMemberId=@m and vcMake=@k", ("@m", mid), ("@k", make))));

            // the dealers' old console (it checks only for a trial dealer)
            var (d, _) = SignedInDealer();
            p = d.Get("dealers_inventory_valuation_guide_old.aspx");
            // From 1960 to 1961 takes in both uploaded models, so both appear in the fastest list.
            p = d.Post(p, "ibtnShowVehicles", ("ddlFFVcYear", "1960"), ("ddlFTVcYear", "1961"), ("drpFMake", make));
            Assert.Contains("Roadster", Rows(p, "dgFastest1"));
            Assert.Contains("Coupe", Rows(p, "dgFastest1"));
        }
        finally { Unload(make); }
    }

    [Fact]
    public void A_dealer_subscriber_uses_the_dealer_console_and_a_trial_dealer_is_sent_to_the_trial_page()
    {
        string make = LoadValuations();
        try
        {
            var (d, _) = SignedInDealer();
            // A dealer subscribes through the same offer and payment flow as a member.
            Assert.Contains("type=hvtsub", Subscribe(d).Url.ToString());
            // A subscribed dealer is redirected to the dealer console, not the member one.
            Assert.EndsWith("/dealers_inventory_valuation_guide.aspx", d.Get("subscribehvt.aspx").Url.AbsolutePath);
            var p = QuickValuation(d, d.Get("dealers_inventory_valuation_guide.aspx"), make, "1961", "Roadster", "Excellent");
            Assert.EndsWith("/Quick_Valuation_Lookup.aspx", p.Url.AbsolutePath);   // a dealer sees the top 50
            // Excellent Roadster: the March value is 42000, up from 40000, which is 5.00%.
            Assert.Contains("$42,000", Rows(p, "dgQuickValuation2"));
            Assert.Contains("5.00%", Rows(p, "dgQuickValuation3"));
            // a member's subscription does not open the dealer console, nor a dealer's the member console
            Assert.EndsWith("/Classic_Car_Price_Guide.aspx", d.Post(d.Get("members_my_valuation_guide.aspx"), "ibtnSubmit").Url.AbsolutePath);

            // Plan 5 makes a dealer that all three dealer pages send to the trial thank-you page.
            var (t, _) = SignedInDealer(5);
            foreach (var page in new[] { "dealers_inventory_valuation_guide.aspx", "dealers_inventory_valuation_guide_old.aspx", "traffic_stats.aspx" })
                Assert.Contains("thankyou.aspx?type=trial", t.Get(page).Url.ToString());
        }
        finally { Unload(make); }
    }

    [Fact]
    public void Quick_valuation_shows_the_months_adds_to_the_portfolio_and_refuses_an_eleventh_vehicle()
    {
        string make = LoadValuations();
        try
        {
            var (b, mid) = Subscriber();
            var p = QuickValuation(b, b.Get("members_my_valuation_guide.aspx"), make);
            Assert.EndsWith("/Quick_Valuation_Lookup.aspx", p.Url.AbsolutePath);
            // The months grid shows each month in the range; the Good Coupe runs from $20,000 in
            // January to $25,000 in March.
            string months = Rows(p, "dgQuickValuation2");
            Assert.Contains("Jan 2025", months);
            Assert.Contains("Mar 2025", months);
            Assert.Contains("$20,000", months);
            Assert.Contains("$25,000", months);
            Assert.Contains("Good", Rows(p, "dgQuickValuation1"));
            // Only the chosen model is valued; the Roadster rows of the same make are left out.
            Assert.DoesNotContain("Roadster", Rows(p, "dgQuickValuation1"));
            Assert.Equal("25.00%", p.ById("dgQuickValuation3").QuerySelector("span[id*='lblChange']")!.TextContent);
            // Each lookup logs one hit per member under 'Quick Valuation Lookup'.
            Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTHit where MemberId=@m and CountFor='Quick Valuation Lookup'", ("@m", mid))));

            p = Click(b, p, InRow(p, "dgQuickValuation3", 0, "lbtnAdd"));
            Assert.Equal("Valuation Portfolio Added Successfully.", p.ById("lblMsg").TextContent);
            Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar(
                "select count(*) from tblHVTPorfolio where intMemberId=@m and vcYear='1960' and vcMake=@k and vcModel='Coupe' and vcCondition='Good'",
                ("@m", mid), ("@k", make))));

            // the portfolio holds 10 vehicles at most: the 11th is refused, not reported as added
            for (int i = 0; i < 9; i++)
                SiteFixture.Exec("insert into tblHVTPorfolio (intMemberId, vcYear, vcMake, vcModel, vcCondition) values (@m, '1900', @k, @d, 'Good')",
                    ("@m", mid), ("@k", make), ("@d", "M" + i));
            p = QuickValuation(b, b.Get("members_my_valuation_guide.aspx"), make, "1961", "Roadster");
            // Adding the Roadster would make an 11th vehicle; the message replaces the success
            // text.
            p = Click(b, p, InRow(p, "dgQuickValuation3", 0, "lbtnAdd"));
            Assert.StartsWith("You can add only 10 Vehicles information to your valuation portfolio.", p.ById("lblMsg").TextContent);
            // The count stays at 10, so the refused vehicle was not written.
            Assert.Equal(10L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTPorfolio where intMemberId=@m", ("@m", mid))));

            // ibtnBack returns from the lookup to the console.
            Assert.EndsWith("/members_my_valuation_guide.aspx", b.Post(p, "ibtnBack").Url.AbsolutePath);
        }
        finally { Unload(make); }
    }

    [Fact]
    public void The_saved_portfolio_lists_sorts_and_deletes_vehicles()
    {
        string make = LoadValuations();
        try
        {
            var (b, mid) = Subscriber();
            // Each vehicle goes in through its own quick valuation and Add click, exactly as a
            // member would add it.
            foreach (var (year, model) in new[] { ("1960", "Coupe"), ("1961", "Roadster") })
            {
                var q = QuickValuation(b, b.Get("members_my_valuation_guide.aspx"), make, year, model);
                Assert.Equal("Valuation Portfolio Added Successfully.", Click(b, q, InRow(q, "dgQuickValuation3", 0, "lbtnAdd")).ById("lblMsg").TextContent);
            }
            // ibtnShowValues opens the saved portfolio for the chosen month range.
            var p = b.Post(b.Get("members_my_valuation_guide.aspx"), "ibtnShowValues", ("ddlVProFYear", "Jan/2025"), ("ddlVProTYear", "Mar/2025"));
            Assert.EndsWith("/Saved_Valuation_Portfolio.aspx", p.Url.AbsolutePath);
            Assert.Equal(new[] { "Coupe", "Roadster" }, Models(p));   // by change, 25% before 20%
            // $36,000 is the Good Roadster value for March.
            Assert.Contains("$36,000", Rows(p, "dgValuationPortfolio2"));

            // Clicking the change header again reverses the order, so Roadster at 20% now comes
            // first.
            p = Click(b, p, p.ById("dgValuationPortfolio1").QuerySelector("a[id*='lbtnSortPer']")!);
            Assert.Equal(new[] { "Roadster", "Coupe" }, Models(p));   // the other way round
            p = Click(b, p, p.ById("dgValuationPortfolio1").QuerySelector("a[id*='lbtnSortModel']")!);
            Assert.Equal(new[] { "Roadster", "Coupe" }, Models(p));   // by model, descending now

            // Row 0 is Roadster after the model sort, so that is the vehicle deleted.
            p = Click(b, p, InRow(p, "dgValuationPortfolio3", 0, "lbtnVPDelete"));
            Assert.Equal("Valuation Portfolio Deleted Successfully.", p.ById("lblMsg").TextContent);
            Assert.Equal(new[] { "Coupe" }, Models(p));
            Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTPorfolio where intMemberId=@m and vcModel='Roadster'", ("@m", mid))));
        }
        finally { Unload(make); }
    }

    /// <summary>
    /// The model is the third cell (index 2) of each data row; Skip(1) leaves out the header row.
    /// </summary>
    static string[] Models(Page p) => p.ById("dgValuationPortfolio1").QuerySelectorAll("tr").Skip(1)
        .Select(r => r.QuerySelectorAll("td").ElementAt(2).TextContent.Trim()).ToArray();

    [Fact]
    public void Fastest_appreciating_cars_are_ranked_and_added_and_the_historical_valuation_ranks_them_too()
    {
        string make = LoadValuations();
        try
        {
            var (b, mid) = Subscriber();
            // Years 1960 to 1961 with model "0" bring back both models of the make for Good
            // condition.
            var p = b.Post(b.Get("members_my_valuation_guide.aspx"), "ibtnShowVehicles", ("ddlFFVcYear", "1960"), ("ddlFTVcYear", "1961"),
                ("drpFMake", make), ("drpFModel", "0"), ("drpFVehicleCond", "Good"), ("ddlFFYear", "Jan/2025"), ("ddlFTYear", "Mar/2025"));
            Assert.EndsWith("/Fastest_Apprec_Cars.aspx", p.Url.AbsolutePath);
            var rows = p.ById("dgFastest1").QuerySelectorAll("tr").Skip(1).ToList();
            // One row per model, with the Coupe's 25% ranked above the Roadster's 20%.
            Assert.Equal(2, rows.Count);
            Assert.Contains("Coupe", rows[0].TextContent);
            Assert.Contains("Good", rows[0].TextContent);
            Assert.Equal(new[] { "25.00%", "20.00%" }, p.ById("dgFastest3").QuerySelectorAll("span[id*='lblFChange']").Select(e => e.TextContent).ToArray());
            Assert.Equal(new[] { "1", "2" }, p.ById("dgFastest3").QuerySelectorAll("span[id*='lblFRank']").Select(e => e.TextContent).ToArray());

            // After sorting by year, the first data row is the 1960 Coupe.
            p = Click(b, p, p.ById("dgFastest1").QuerySelector("a[id*='lbtnSortYear']")!);
            Assert.Contains("1960", p.ById("dgFastest1").QuerySelectorAll("tr").ElementAt(1).TextContent);

            // After the year sort, row 1 is the 1961 Roadster, which the next count confirms was
            // added.
            p = Click(b, p, InRow(p, "dgFastest3", 1, "lbtnAdd"));
            Assert.Equal("Valuation Portfolio Added Successfully.", p.ById("lblMsg").TextContent);
            Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVTPorfolio where intMemberId=@m and vcModel='Roadster' and vcCondition='Good'", ("@m", mid))));
            // The added Roadster plus nine inserted rows fill the portfolio to 10.
            for (int i = 0; i < 9; i++)
                SiteFixture.Exec("insert into tblHVTPorfolio (intMemberId, vcYear, vcMake, vcModel, vcCondition) values (@m, '1900', @k, @d, 'Good')",
                    ("@m", mid), ("@k", make), ("@d", "M" + i));
            p = Click(b, p, InRow(p, "dgFastest3", 0, "lbtnAdd"));   // an 11th vehicle is refused
            Assert.StartsWith("You can add only 10 Vehicles information to your valuation portfolio.", p.ById("lblMsg").TextContent);

            // historical_valuation.aspx?type=HVT: the valuation view without the ad-posting step
            p = b.Get("historical_valuation.aspx?type=HVT");
            // The HVT view hides the top panel used for posting an ad.
            Assert.Null(p.ById("pnlTop"));
            // Choosing the make posts back and fills the model list.
            p = b.Post(p, null, ("__EVENTTARGET", "drpMake"), ("drpMake", make));
            Assert.Contains("Roadster", p.ById("drpModel").TextContent);
            // A post without a condition is refused with a prompt, not a result.
            var none = b.Post(p, "ibtnViewResults", ("drpMake", make));
            Assert.Contains("Please select the condition", none.Text);
            p = b.Post(p, "ibtnViewResults", ("drpMake", make), ("drpCondition", "Excellent"));
            Assert.Contains("Coupe", Rows(p, "dgQuickValuation1"));
            // This view prints raw values: 36000.00 is the Excellent Coupe for March.
            Assert.Contains("36000.00", Rows(p, "dgQuickValuation2"));
            // Excellent Coupe 30000 to 36000 is 20.00%, and Excellent Roadster 40000 to 42000 is
            // 5.00%, ranked 1 and 2.
            Assert.Equal(new[] { "20.00%", "5.00%" }, p.ById("dgQuickValuation3").QuerySelectorAll("span[id*='lblChange']").Select(e => e.TextContent).ToArray());
            Assert.Equal(new[] { "1", "2" }, p.ById("dgQuickValuation3").QuerySelectorAll("span[id*='lblRank']").Select(e => e.TextContent).ToArray());
        }
        finally { Unload(make); }
    }

    [Fact]
    public void A_graph_opens_chart_aspx_with_the_values_of_its_row()
    {
        string make = LoadValuations();
        try
        {
            var (b, _) = Subscriber();
            var p = QuickValuation(b, b.Get("members_my_valuation_guide.aspx"), make);
            // The chart link posts back; the response holds script that opens chart.aspx.
            p = Click(b, p, InRow(p, "dgQuickValuation3", 0, "lbtnChart"));
            string title = $"1960 {make} Coupe";
            // The title is year, make and model, with spaces replaced by "+" in the query.
            Assert.Contains($"openWinchart('chart.aspx?title={title.Replace(' ', '+')}')", p.Html);
            var chart = b.Get("chart.aspx?title=" + title.Replace(' ', '+'));
            Assert.Equal(title, chart.Doc.QuerySelector("h1")!.TextContent);
            string table = chart.ById("tblChart").TextContent;
            Assert.Contains("Jan 2025", table);
            Assert.Contains("$20,000", table);
            Assert.Contains("$25,000", table);
            // The chart values are pipe-separated: year, make, model, condition, first and last
            // month, then first and last value.
            Assert.StartsWith($"1960|{make}|Coupe|Good|Jan 2025|Mar 2025|$20,000|$25,000|", chart.ById("pChartValues").TextContent);

            // the portfolio's graph
            Click(b, p, InRow(p, "dgQuickValuation3", 0, "lbtnAdd"));
            // "0" is posted for both range dropdowns.
            p = b.Post(b.Get("members_my_valuation_guide.aspx"), "ibtnShowValues", ("ddlVProFYear", "0"), ("ddlVProTYear", "0"));
            p = Click(b, p, InRow(p, "dgValuationPortfolio3", 0, "lbtnChart"));
            // The portfolio's chart title adds the condition to year, make and model.
            Assert.Contains($"openWinchart('chart.aspx?title={title.Replace(' ', '+')}+Good')", p.Html);
            // A title of "x" does not name the vehicle, yet the table still holds $25,000, so the
            // chart's values don't come from the title parameter.
            Assert.Contains("$25,000", b.Get("chart.aspx?title=x").ById("tblChart").TextContent);
        }
        finally { Unload(make); }
    }

    [Fact]
    public void Getdata_answers_the_makes_and_models_of_the_valuations_and_the_catalogue()
    {
        string make = LoadValuations();
        try
        {
            var b = new Browser();
            // getdata answers with each item followed by "^". Functions 1 and 2 read the valuation
            // rows; 3 and 4 read the make and model catalogue.
            Assert.Contains(make + "^", b.Get("getdata.aspx?pgFunction=1&strYear=1961").Html);
            Assert.Contains(make + "^", b.Get("getdata.aspx?pgFunction=1").Html);   // no year: every make
            Assert.Equal("Coupe^", b.Get($"getdata.aspx?pgFunction=2&strYear=1960&strHVTMake={make}").Html);

            string cat = "Gd" + Guid.NewGuid().ToString("N")[..8];
            // The model is linked to the new make through last_insert_id, which holds the id of
            // the make inserted just before it.
            SiteFixture.Exec("insert into tblMake (vcMake) values (@m); insert into tblModel (intMake, vcModel, vcYear) values (last_insert_id(), 'Gmodel', '1971')", ("@m", cat));
            Assert.Contains(cat + "^", b.Get("getdata.aspx?pgFunction=3&strYear=1971").Html);
            Assert.Contains(cat + "^", b.Get("getdata.aspx?pgFunction=3").Html);
            Assert.Equal("Gmodel^", b.Get($"getdata.aspx?pgFunction=4&strHVTMake={cat}").Html);
        }
        finally { Unload(make); }
    }

    [Fact]
    public void Traffic_statistics_count_a_dealers_ad_hits_by_month_and_chart_them()
    {
        var (b, mid) = SignedInDealer();
        string title = "Ad " + NewName();
        // The ad is inserted and its id read back in one call; it belongs to this dealer.
        int ad = Convert.ToInt32(SiteFixture.Scalar(
            "insert into tblAdTitle (intMemberId, vcTitle, mPrice, intAdType, intStatus) values (@m, @t, 9000, 1, 2); select last_insert_id()",
            ("@m", mid), ("@t", title)));
        // Two hits this month and one a month earlier.
        SiteFixture.Exec("insert into tblAdHit (intAdTitle, dtHitDate) values (@a, now()), (@a, now()), (@a, date_sub(now(), interval 1 month))", ("@a", ad));

        var p = b.Get("traffic_stats.aspx");
        var row = p.ById("dgTrafficStats").QuerySelectorAll("tr").First(r => r.TextContent.Contains(title));
        var cells = row.QuerySelectorAll("td").Select(c => c.TextContent.Trim()).ToList();
        // The last three cells of the row are, from the end: Total 3, this month 2 and last month
        // 1.
        Assert.Equal("3", cells[^1]);   // Total
        Assert.Equal("2", cells[^2]);   // this month
        Assert.Equal("1", cells[^3]);   // last month
        string header = p.ById("dgTrafficStats").QuerySelector("tr")!.TextContent;
        // The header names the current month in invariant-culture format.
        Assert.Contains(DateTime.Today.ToString("MMM yyyy", System.Globalization.CultureInfo.InvariantCulture), header);

        p = Click(b, p, InRow(p, "dgChart", 0, "lbtnChart"));
        // Charts of traffic add y=1 to the chart URL.
        Assert.Contains($"openWinchart('chart.aspx?y=1&title={title.Replace(' ', '+')}')", p.Html);
        var chart = b.Get("chart.aspx?y=1&title=" + title.Replace(' ', '+'));
        Assert.Contains(DateTime.Today.ToString("MMM yyyy", System.Globalization.CultureInfo.InvariantCulture), chart.ById("tblChart").TextContent);

        // sold ads only: none
        p = b.Post(p, "ibtnGo", ("rblTrafficFor", "4"));
        Assert.Equal("There are no statistics for this period.", p.ById("lblStatusMessage").TextContent);
    }
}
