/*
 * Exercises the admin content pages with the same simulated browser. Admin signs in and asserts
 * the auth cookie, Member and Insert seed rows directly in the database, and each test then posts
 * forms and compares page labels, files written under the site's src folder and database rows.
 * Some flows start as a visitor in a separate Browser (a bug report, a newsletter signup, a banner
 * view) and are then handled by the admin. Png builds real image files of a chosen size for the
 * pages that check dimensions or store photos. Names come from Uniq so reruns do not collide.
 */
using System.IO.Compression;
using System.Text;
using AngleSharp.Dom;
using Xunit;

namespace Classic.Tests;

/// <summary>The admin section's testimonials, bug reports, coupons, referrals, valuation
/// data, banners, newsletters, reports, search links and ads for members, signed in as the seeded admin.</summary>
[Collection("site")]
public class AdminContentTests
{
    /// <summary>
    /// The site's src folder, five levels above the test binaries. Pages write uploads and
    /// MaxLastDate.txt here, and the tests read them back.
    /// </summary>
    static readonly string Src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));

    static string Uniq(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Unlike a helper that only posts the form, this asserts the sign-in through the .CLASSICAUTH
    /// cookie, so a failed login stops the test at once.
    /// </summary>
    static Browser Admin()
    {
        var b = new Browser();
        b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        Assert.NotNull(b.Cookie(".CLASSICAUTH"));
        return b;
    }

    /// <summary>
    /// Runs the insert and last_insert_id() as one batch and returns the new row's id as a long.
    /// </summary>
    static long Insert(string sql, params (string, object)[] args)
        => Convert.ToInt64(SiteFixture.Scalar(sql + "; select last_insert_id()", args));

    static long Member(string user, string type = "member")
        => Insert("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, cUserType, intPlanType, intStatus) " +
                  "values (@u, PasswordHash('t', 'pw'), 'First', 'Last', concat(@u, '@example.test'), @t, 0, 2)", ("@u", user), ("@t", type));

    /// <summary>The posted name of the control (by id suffix) in the table row that holds the text.</summary>
    static string InRow(Page p, string rowText, string id)
    {
        // Takes the last matching row because an outer layout row's text includes every nested
        // row, and the last match is the innermost.
        var row = p.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(rowText));
        // Matches the input by the end of its name; First throws if the row has no such input.
        return row.QuerySelectorAll("input").First(e => (e.GetAttribute("name") ?? "").EndsWith(id)).GetAttribute("name");
    }

    /// <summary>
    /// Returns an empty string when the label is missing, so Assert.Equal reports a text mismatch
    /// rather than a null reference.
    /// </summary>
    static string Msg(Page p, string id) => p.ById(id)?.TextContent ?? "";

    /// <summary>A plain RGB PNG of the given size.</summary>
    static byte[] Png(int w, int h)
    {
        // Each scanline is a filter byte of 0 followed by w*3 zero bytes, giving an all-black RGB
        // image. For example, w=120 gives 361 bytes per row.
        var raw = new MemoryStream();
        for (int y = 0; y < h; y++) { raw.WriteByte(0); raw.Write(new byte[w * 3]); }
        var z = new MemoryStream();
        // The zlib stream is disposed before z is read, so its final block and checksum are
        // written; leaveOpen keeps z usable afterwards.
        using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(raw.ToArray());
        var png = new MemoryStream();
        // Writes the eight-byte PNG signature at the start of the file.
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        // Writes one chunk: a big-endian length, the type, the data, then the CRC-32 of type plus
        // data. ReverseEndianness before BitConverter produces big-endian bytes on a little-endian
        // host.
        void Chunk(string type, byte[] data)
        {
            var t = Encoding.ASCII.GetBytes(type);
            png.Write(BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(data.Length)));
            png.Write(t); png.Write(data);
            // Computes the CRC bit by bit with the reflected polynomial used by PNG's CRC-32,
            // starting from all ones and inverting at the end.
            uint c = 0xFFFFFFFF;
            foreach (var bt in t.Concat(data))
            {
                c ^= bt;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            png.Write(BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(~c)));
        }
        // IHDR holds big-endian width and height, then bit depth 8 and colour type 2 (truecolour).
        // The compression, filter and interlace bytes stay 0.
        var ihdr = new byte[13];
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(ihdr, w);
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(ihdr.AsSpan(4), h);
        ihdr[8] = 8; ihdr[9] = 2;
        var phys = new byte[9];   // 72 dpi, as cameras and editors write it
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(phys, 2835);
        System.Buffers.Binary.BinaryPrimitives.WriteInt32BigEndian(phys.AsSpan(4), 2835);
        // A unit byte of 1 means the two 2835 values are pixels per metre.
        phys[8] = 1;
        // Chunks go in the order PNG requires: the header first, pHYs before the image data, IEND
        // last.
        Chunk("IHDR", ihdr); Chunk("pHYs", phys); Chunk("IDAT", z.ToArray()); Chunk("IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    [Fact]
    public void Testimonials_are_added_edited_viewed_and_deleted_and_shown_publicly()
    {
        var b = Admin();
        string name = Uniq("Testi");
        // The add page redirects to the list, whose label text is compared word for word,
        // including its spelling.
        var p = b.Post(b.Get("valbeVo/add_testimonial.aspx"), "ibtnAddNew", ("txtName", name), ("txtLocation", "Dayton"),
            ("txtDate", "12/31/2099"), ("txtDescription", "Sold my Bel Air in a week"));
        Assert.EndsWith("/valbeVo/testimonials_list.aspx", p.Url.AbsolutePath);
        Assert.Equal("Testmonial Added Successfully", Msg(p, "lblMessage"));
        Assert.Contains(name, p.ById("dgTestimonials").TextContent);
        long id = Convert.ToInt64(SiteFixture.Scalar("select intTestmonialid from tblTestimonial where vcName=@n", ("@n", name)));
        // A visitor's browser with no sign-in sees the new testimonial on the public page.
        Assert.Contains(name, new Browser().Get("testimonials.aspx").Text);

        p = b.Get($"valbeVo/edit_testimonial.aspx?tid={id}");
        Assert.Equal("Dayton", p.ById("txtLocation").GetAttribute("value"));
        // Only the location is overridden; the other fields are posted as the edit page rendered
        // them.
        p = b.Post(p, "ibtnUpdate", ("txtLocation", "Toledo"));
        Assert.Equal("Testmonial Updated Successfully", Msg(p, "lblMessage"));
        Assert.Equal("Toledo", SiteFixture.Scalar("select vcLocation from tblTestimonial where intTestmonialid=@i", ("@i", id)));
        // The read-only view page shows the updated location as well.
        Assert.Equal("Toledo", Msg(b.Get($"valbeVo/view_testimonial.aspx?tid={id}"), "lblLocation"));

        // Testimonials are removed outright, so the count afterwards is zero.
        p = b.Post(p, InRow(p, name, "ibtnDelete"));
        Assert.Equal("Testimonial Deleted Sucessfully", Msg(p, "lblMessage"));
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblTestimonial where intTestmonialid=@i", ("@i", id))));
    }

    [Fact]
    public void A_reported_bug_is_listed_closed_viewed_and_deleted()
    {
        string name = Uniq("Bug");
        var v = new Browser();
        // A visitor files the report through the public form. The admin side then finds it by its
        // unique name.
        v.Post(v.Get("report_a_bug.aspx"), "ibtnSend", ("txtYourName", name), ("txtSenderEmail", name + "@example.test"),
            ("txtDescription", "The search button does nothing"));
        long id = Convert.ToInt64(SiteFixture.Scalar("select intBugReport from tblBugReport where vcName=@n", ("@n", name)));

        var b = Admin();
        var p = b.Get("valbeVo/bugreport_list.aspx");
        Assert.Contains(name, p.ById("dgBugs").TextContent);
        // ibtnFeatured on a bug row closes the report: intStatus becomes 2 and the default list no
        // longer shows it.
        p = b.Post(p, InRow(p, name, "ibtnFeatured"));
        Assert.DoesNotContain(name, p.Text);
        Assert.Equal(2, Convert.ToInt32(SiteFixture.Scalar("select intStatus from tblBugReport where intBugReport=@i", ("@i", id))));

        var view = b.Get($"valbeVo/view_bug.aspx?bid={id}");
        Assert.Equal(name + "@example.test", Msg(view, "lblEmail"));
        Assert.Equal("The search button does nothing", Msg(view, "lblDescription"));

        // type=2 lists the closed reports, and that is where the delete button is clicked.
        p = b.Get("valbeVo/bugreport_list.aspx?type=2");
        Assert.Contains(name, p.ById("dgBugs").TextContent);
        p = b.Post(p, InRow(p, name, "ibtnDelete"));
        Assert.DoesNotContain(name, p.Text);
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblBugReport where intBugReport=@i", ("@i", id))));
    }

    [Fact]
    public void The_coupon_report_lists_each_code_with_the_members_who_used_it()
    {
        string code = Uniq("CP");
        long ad = Member(Uniq("cad")), signup = Member(Uniq("csu"));
        SiteFixture.Exec("insert into tblCouponCode (vcCouponCode, smValue, dtExpDate) values (@c, 15, '2030-01-01')", ("@c", code));
        // Two referrals use the code, one with intAd 1 and one with intSignUp 1, so each member
        // falls into a different list.
        SiteFixture.Exec("insert into tblRefferal (vcCouponCode, intRefUsedMemberId, intAd, intSignUp, intHVT) values " +
            "(@c, @a, 1, 0, 0), (@c, @s, 0, 1, 0)", ("@c", code), ("@a", ad), ("@s", signup));
        string adUser = (string)SiteFixture.Scalar("select vcUsername from tblMember where intMemberId=@i", ("@i", ad));
        string suUser = (string)SiteFixture.Scalar("select vcUsername from tblMember where intMemberId=@i", ("@i", signup));

        var b = Admin();
        var p = b.Get("valbeVo/report_couponcode.aspx");
        var row = p.Doc.QuerySelectorAll("#dgCouponCode tr").First(r => r.TextContent.Contains(code));
        var links = row.QuerySelectorAll("a").Select(a => a.GetAttribute("href")).ToList();
        // The report links each count to a member list. type=1 must show the ad user but not the
        // sign-up, and type=3 shows the sign-up.
        Assert.Contains($"report_couponcode_memberlist.aspx?cc={code}&type=1", links);
        p = b.Get("valbeVo/" + links.First(l => l.EndsWith("type=1")));
        Assert.Contains(adUser, p.Text);
        Assert.DoesNotContain(suUser, p.Text);
        p = b.Get($"valbeVo/report_couponcode_memberlist.aspx?cc={code}&type=3");
        Assert.Contains(suUser, p.Text);
    }

    [Fact]
    public void Dealer_referrals_are_counted_listed_searched_and_paid_out()
    {
        string dealer = Uniq("ref");
        long d = Member(dealer, "dealer"), m1 = Member(Uniq("rm")), m2 = Member(Uniq("rm"));
        // The dealer's two referrals are one ad and one sign-up, made by two different members.
        SiteFixture.Exec("insert into tblRefferal (intMemberId, intRefUsedMemberId, intAd, intSignUp, intHVT) values " +
            "(@d, @a, 1, 0, 0), (@d, @s, 0, 1, 0)", ("@d", d), ("@a", m1), ("@s", m2));
        string u1 = (string)SiteFixture.Scalar("select vcUsername from tblMember where intMemberId=@i", ("@i", m1));
        string u2 = (string)SiteFixture.Scalar("select vcUsername from tblMember where intMemberId=@i", ("@i", m2));

        var b = Admin();
        var p = b.Get("valbeVo/dealers_refferal.aspx");
        var row = p.Doc.QuerySelectorAll("#dgMembers tr").First(r => r.TextContent.Contains(dealer));
        // The row shows $40 for these two referrals.
        Assert.Contains("$40", row.TextContent);
        var list = b.Get($"valbeVo/dealers_refferal_memberslist.aspx?mid={d}&type=1");
        Assert.Contains(u1, list.Text);
        Assert.DoesNotContain(u2, list.Text);

        p = b.Post(p, "ibtnGo", ("txtKeyWord", dealer));
        // Rows that contain an input are data rows; the keyword search leaves exactly one.
        Assert.Single(p.Doc.QuerySelectorAll("#dgMembers tr").Where(r => r.QuerySelector("input") != null));
        // On this grid ibtnDelete generates a payout. Afterwards none of the dealer's referrals is
        // left unpaid.
        p = b.Post(p, InRow(p, dealer, "ibtnDelete"));
        Assert.Equal("Payout generated successfully.", Msg(p, "lblMessage"));
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblRefferal where intMemberId=@d and bPaid=0", ("@d", d))));

        // The next payout date is read back without a filter, since the check expects
        // tblPayoutDate to hold a single value.
        p = b.Post(p, "ibtnUpdate", ("txtNextPayout", "12/31/2030"));
        Assert.Equal("Payout date updated Successfully", Msg(p, "lblMessage"));
        Assert.Equal(new DateTime(2030, 12, 31), (DateTime)SiteFixture.Scalar("select dtNextPayoutDate from tblPayoutDate"));
        Assert.StartsWith("12/31/2030", Msg(p, "lblNextPayout"));
    }

    [Fact]
    public void Club_referrals_list_the_members_that_used_a_clubs_code()
    {
        string club = Uniq("Club");
        // The club gets its own referral code. The referral row ties the member to the club with
        // intSignUp 1.
        long c = Insert("insert into tblClub (vcClub, vcReferralCode) values (@c, @r)", ("@c", club), ("@r", Uniq("RC")));
        long m = Member(Uniq("cm"));
        SiteFixture.Exec("insert into tblRefferal (intMemberId, intClubId, intAd, intSignUp, intHVT) values (@m, @c, 0, 1, 0)",
            ("@m", m), ("@c", c));
        string user = (string)SiteFixture.Scalar("select vcUsername from tblMember where intMemberId=@i", ("@i", m));

        var b = Admin();
        var p = b.Get("valbeVo/clubs_referral.aspx");
        var row = p.Doc.QuerySelectorAll("#dgClub tr").First(r => r.TextContent.Contains(club));
        // The sign-up column's link ends in type=3 and shows a count of 1. The type=1 list for the
        // same club shows the no-members message.
        var signups = row.QuerySelectorAll("a").First(a => a.GetAttribute("href").EndsWith("type=3"));
        Assert.Equal("1", signups.TextContent);
        Assert.Contains(user, b.Get("valbeVo/" + signups.GetAttribute("href")).Text);
        Assert.Equal("There are no members", Msg(b.Get($"valbeVo/clubs_referral_memberslist.aspx?cid={c}&type=1"), "lblMessage"));
    }

    [Fact]
    public void Valuation_data_is_uploaded_inserted_to_the_last_row_and_managed()
    {
        string make = Uniq("Mk");
        // The last row has no newline after it.
        string csv = $"1/1/2031,1957,{make},Roadster,50000,40000,30000\n1/1/2031,1958,{make},Coupe,45000,35000,25000";
        // Loading data takes two steps: btnUpload accepts the file, then btnInsert saves its rows,
        // here exactly the two CSV lines.
        var b = Admin();
        var p = b.PostFiles(b.Get("valbeVo/FileRead.aspx"), "btnUpload",
            new() { ["fileupload"] = ("values.csv", Encoding.ASCII.GetBytes(csv)) });
        Assert.Equal("uploaded successfully", Msg(p, "lblMessage"));
        p = b.Post(p, "btnInsert");
        Assert.Equal("saved successfully", Msg(p, "lblMessage"));
        Assert.Equal(2L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVT where vcMake=@m", ("@m", make))));
        // Inserting also writes MaxLastDate.txt as the latest dtEvalDate in
        // month-abbreviation-plus-year form, e.g. Jan2031. Comparing against the database maximum
        // keeps the check right when other rows are later.
        Assert.Equal(SiteFixture.Scalar("select date_format(max(dtEvalDate), '%b%Y') from tblHVT"),
            File.ReadAllText(Path.Combine(Src, "valbeVo/HVT/MaxLastDate.txt")).Trim());

        p = b.Get("valbeVo/hvtmanagement.aspx");
        // Posting the make with no button reloads the model list for that make.
        p = b.Post(p, null, ("ddlMake", make));
        Assert.Contains("Coupe", p.ById("ddlModel").TextContent);
        p = b.Post(p, "btnSubmit", ("ddlMake", make), ("ddlModel", "Coupe"));
        Assert.Contains("1958", p.ById("dgHVT").TextContent);
        Assert.DoesNotContain("Roadster", p.ById("dgHVT").TextContent);
        // Model "0" lists every model of the make.
        p = b.Post(p, "btnSubmit", ("ddlMake", make), ("ddlModel", "0"));
        Assert.Contains("Roadster", p.ById("dgHVT").TextContent);
        p = b.Post(p, InRow(p, "Coupe", "ibtnDelete"));
        Assert.Equal("HVT Record Deleted Successfully.", Msg(p, "lblMessage"));
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblHVT where vcMake=@m", ("@m", make))));
        // Removes the remaining row so the test leaves no valuation data behind.
        SiteFixture.Exec("delete from tblHVT where vcMake=@m", ("@m", make));
        b.Get("valbeVo/FileRead.aspx");   // rewrites MaxLastDate.txt from what is left
    }

    [Fact]
    public void A_valuation_subscribers_expiry_is_edited_and_the_subscription_reports_list_it()
    {
        string user = Uniq("hvt");
        long m = Member(user);
        // An expiry five days out and a hit count of 3 give this member a row in both the
        // subscriber report and the hits report.
        SiteFixture.Exec("insert into tblHVTSubscribers (intMemberId, mAmount, vcEmail, dtExpiresOn) values (@m, 20, 'h@example.test', date_add(now(), interval 5 day))", ("@m", m));
        SiteFixture.Exec("insert into tblHVTHit (MemberId, CountFor, LastDt, intCount) values (@m, 'historical_valuation', now(), 3)", ("@m", m));

        var b = Admin();
        Assert.Contains(user, b.Get("valbeVo/report_Hvt.aspx").ById("dgHVTSubscriber").TextContent);
        Assert.Contains(user, b.Get("valbeVo/report_HVTHits.aspx").ById("dgHVT").TextContent);

        var p = b.Get("valbeVo/hvtSubscribers.aspx");
        // The first link in the subscriber's row opens the expiry edit page.
        var link = p.Doc.QuerySelectorAll("#dgHVTSubscribers tr").First(r => r.TextContent.Contains(user)).QuerySelector("a").GetAttribute("href");
        p = b.Get("valbeVo/" + link);
        Assert.Equal("Edit HVT Expiry Date: ", Msg(p, "lblHead"));
        p = b.Post(p, "ibtnUpdate", ("txtDate", "6/30/2031"));
        Assert.EndsWith("/valbeVo/hvtSubscribers.aspx", p.Url.AbsolutePath);
        Assert.Equal("HVT Expiry Date Updated Successfully", Msg(p, "lblMessage"));
        // The date posted as 6/30/2031 is stored as 30 June 2031.
        Assert.Equal(new DateTime(2031, 6, 30), (DateTime)SiteFixture.Scalar("select dtExpiresOn from tblHVTSubscribers where intMemberId=@m", ("@m", m)));
    }

    [Fact]
    public void A_banner_is_added_shown_on_its_page_and_invoiced()
    {
        string banner = Uniq("Ban"), file = Uniq("b") + ".png", email = Uniq("adv") + "@example.test";
        // Moves any active banner on dealers_help.aspx to status 3, so the new banner is the one
        // that page shows.
        SiteFixture.Exec("update tblBannerAds set intStatus=3 where vcPage='dealers_help.aspx' and intStatus=1");
        var b = Admin();
        // A 120x600 PNG is posted for this page. Other pages demand other sizes, as the refused
        // 100x100 upload in the last test shows.
        var p = b.PostFiles(b.Get("valbeVo/add_banner_ad.aspx"), "ibtnAddNew", new() { ["fleImage"] = (file, Png(120, 600)) },
            ("ddlPage", "dealers_help.aspx"), ("txtBannerName", banner), ("txtMember", "Acme Restorations"),
            ("txtEmailAddress", email), ("txtURL", "http://acme.example.test/"));
        Assert.EndsWith("/valbeVo/banner_ads_list.aspx", p.Url.AbsolutePath);
        Assert.Equal("Banner Ad Added Succesfully.", Msg(p, "lblMessage"));
        Assert.True(File.Exists(Path.Combine(Src, "BannerAds", file)));
        // A new banner is stored with intStatus 1 and intType 1.
        long id = Convert.ToInt64(SiteFixture.Scalar("select intBannerId from tblBannerAds where vcBannerName=@n and intStatus=1 and intType=1", ("@n", banner)));

        var shown = new Browser().Get("dealers_help.aspx");
        Assert.EndsWith("BannerAds/" + file, shown.ById("ibtnBannerAd").GetAttribute("src"));

        // 1200 clicks are set directly. The invoice then bills 1000 hits for a payment of 700$.
        SiteFixture.Exec("update tblBannerAds set intClicks=1200 where intBannerId=@i", ("@i", id));
        p = b.Post(b.Get("valbeVo/banner_ads_list.aspx"), "ibtnSearch", ("ddlBannerName", banner));
        p = b.Post(p, InRow(p, banner, "ibtnInvoice"));
        Assert.Equal("Mail sent succesfully.", Msg(p, "lblMessage"));
        // Invoicing moves the banner to intStatus 2.
        Assert.Equal(2, Convert.ToInt32(SiteFixture.Scalar("select intStatus from tblBannerAds where intBannerId=@i", ("@i", id))));
        Assert.Single(SiteFixture.Mails(email, "MotorSite : Banner Ad Invoice", "Number of Hits : 1000", "Payment : 700$"));

        p = b.Post(p, InRow(p, banner, "ibtnReassign"));
        Assert.Equal("Ad Reassigned succesfully.", Msg(p, "lblMessage"));
        // Reassigning leaves an active row (intStatus 1) holding 200 clicks, the 1200 minus the
        // 1000 billed.
        Assert.Equal(200, Convert.ToInt32(SiteFixture.Scalar("select intClicks from tblBannerAds where intBannerId=@i and intStatus=1", ("@i", id))));
    }

    [Fact]
    public void A_message_goes_to_a_subscriber_the_home_page_signed_up()
    {
        string email = Uniq("news") + "@example.test", second = Uniq("news") + "@example.test";
        var v = new Browser();
        // Each signup posts from a fresh load of home.aspx. The count check shows the first
        // address is stored once.
        v.Post(v.Get("home.aspx"), "ImgbtnSignup", ("txtName", "Reader"), ("txtEmail", email));
        v.Post(v.Get("home.aspx"), "ImgbtnSignup", ("txtName", "Reader"), ("txtEmail", second));
        Assert.Equal(1L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblNewsLetterSignUp where vcEmail=@e", ("@e", email))));

        var b = Admin();
        var p = b.Get("valbeVo/news_letters.aspx");
        Assert.Contains(email, p.ById("lstEmail1").TextContent);
        // btnAdd moves the address selected in lstEmail1 into the send list, lstEmail2.
        p = b.Post(p, "btnAdd", ("lstEmail1", email));
        Assert.Contains(email, p.ById("lstEmail2").TextContent);
        // the second Add posts the first address back selected in the send list, as a browser does
        p = b.Post(p, "btnAdd", ("lstEmail1", second), ("lstEmail2", email));
        Assert.Contains(second, p.ById("lstEmail2").TextContent);
        // Finds the radio whose id ends in rdoMessage and posts its value with no button, so the
        // page takes that option before the send.
        var radio = p.Doc.QuerySelectorAll("input[type=radio]").First(e => e.Id.EndsWith("rdoMessage"));
        p = b.Post(p, null, (radio.GetAttribute("name"), radio.GetAttribute("value")));
        string subject = Uniq("Spring meet ");
        // Only the first address is selected for the send, and exactly one mail with the subject
        // and body must reach it.
        p = b.Post(p, "btnSend", ("lstEmail2", email), ("txtSubject", subject), ("txtMessage", "See you at the show"));
        Assert.Equal("Your message was successfully sent to its recipients!", Msg(p, "lblMessage"));
        Assert.Single(SiteFixture.Mails(email, subject, "See you at the show"));
    }

    [Fact]
    public void Reports_show_their_rows_and_export_them_as_html_tables()
    {
        string user = Uniq("rep"), title = Uniq("Ad "), club = Uniq("RClub");
        long m = Member(user);
        // The ad is active (intStatus 2) and expires on 2031-03-15, inside the March 2031 range
        // the expired-ads report is given below.
        long ad = Insert("insert into tblAdTitle (intMemberId, vcTitle, mPrice, intAdType, intStatus, exDate) values (@m, @t, 9000, 1, 2, '2031-03-15')",
            ("@m", m), ("@t", title));
        SiteFixture.Exec("insert into tblAdHit (intAdTitle) values (@a)", ("@a", ad));
        SiteFixture.Exec("insert into tblClub (vcClub) values (@c)", ("@c", club));
        var alert = new DateTime(2031, 1, 1).AddDays(Random.Shared.Next(3000));   // a day of its own, so reruns don't crowd it out
        // The alert is stamped at 10:00 on the random day, so a from date of that day and a to
        // date of the next day bracket it.
        SiteFixture.Exec("insert into tblSavedSearch (intMemberId, vcName, dtLastAlert) values (@m, 'Corvettes', @d)", ("@m", m), ("@d", alert.AddHours(10)));
        var b = Admin();

        var p = b.Get("valbeVo/Report_AdHits.aspx");
        Assert.NotNull(p.ById("dgAds"));
        // An export answers with a bare HTML table instead of a page; this first export checks
        // that the response starts with <table.
        var x = b.Post(p, "btnExport");
        Assert.Contains(title, x.Html);
        Assert.StartsWith("<table", x.Html.TrimStart());

        p = b.Get("valbeVo/Report_Clublist.aspx");
        Assert.Contains(club, p.ById("dgClubs").TextContent);
        Assert.Contains(club, b.Post(p, "btnExport").Doc.QuerySelector("table").TextContent);

        // Dates are posted in M/d/yyyy form, e.g. 3/1/2031.
        p = b.Post(b.Get("valbeVo/Report_EmailSent.aspx"), "ibtnSubmit", ("txtFrmDate", alert.ToString("M/d/yyyy")), ("txtToDate", alert.AddDays(1).ToString("M/d/yyyy")));
        Assert.Contains(user, p.ById("dgSavedSearchEmail").TextContent);
        Assert.Contains(user, b.Post(p, "btnExport").Doc.QuerySelector("table").TextContent);

        p = b.Get("valbeVo/Report_ExpireAds.aspx");
        // The member filter and the March range together select the seeded ad.
        p = b.Post(p, "ibtnSubmit", ("ddlMember", m.ToString()), ("txtFrmDate", "3/1/2031"), ("txtToDate", "3/31/2031"));
        Assert.Contains(title, p.ById("dgAds").TextContent);
        Assert.Contains(title, b.Post(p, "btnExport").Doc.QuerySelector("table").TextContent);

        p = b.Get("valbeVo/report_member.aspx");
        Assert.Contains(user, p.ById("dgHVTSubscriber").TextContent);
        Assert.Contains(user, b.Post(p, "btnExport").Doc.QuerySelector("table").TextContent);

        p = b.Get("valbeVo/report_googlebase.aspx");
        Assert.Contains(title, b.Post(p, "btnExport").Doc.QuerySelector("table").TextContent);
    }

    [Fact]
    public void Search_links_are_built_with_and_without_an_uploaded_image()
    {
        string make = Uniq("Lk");
        long mk = Insert("insert into tblMake (vcMake) values (@m)", ("@m", make));
        SiteFixture.Exec("insert into tblModel (intMake, vcModel) values (@k, 'Speedster')", ("@k", mk));
        var b = Admin();

        var p = b.Get("valbeVo/add_link.aspx");
        // Posting the make with no button fills drpModel with that make's models.
        p = b.Post(p, null, ("drpMake", mk.ToString()));
        string model = p.Doc.QuerySelectorAll("#drpModel option").First(o => o.TextContent == "Speedster").GetAttribute("value");
        p = b.Post(p, "ibtnSubmit", ("drpMake", mk.ToString()), ("drpModel", model), ("ddlFYear", "1950"), ("ddlTYear", "1960"));
        // The link is built from the make and model names and both years as query values.
        Assert.Contains($"search_results.aspx?make={make}&model=Speedster&fyear=1950&tyear=1960", p.ById("lblLink").TextContent);

        string file = Uniq("lnk") + ".png";
        // ad_link.aspx saves the image under images/LinkImages and lists it in lstFiles under an
        // absolute URL on the test host.
        p = b.PostFiles(b.Get("valbeVo/ad_link.aspx"), "btnUpload", new() { ["upload"] = (file, Png(10, 10)) });
        Assert.True(File.Exists(Path.Combine(Src, "images/LinkImages", file)));
        string img = p.Doc.QuerySelectorAll("#lstFiles option").First(o => o.TextContent == file).GetAttribute("value");
        Assert.Equal("http://127.0.0.1:8080/images/LinkImages/" + file, img);
        p = b.Post(p, null, ("drpMake", mk.ToString()));
        p = b.Post(p, "ibtnSubmit", ("drpMake", mk.ToString()), ("lstFiles", img), ("ddlFYear", "1950"));
        // No model is chosen this time, so the link carries only the make and the from year, and
        // the text area shows it HTML-encoded as &amp;.
        Assert.Contains($"search_results.aspx?make={make}&amp;fyear=1950", p.ById("txtaLinkCodeImg").TextContent);
        Assert.Contains("src='" + img + "'", p.ById("txtaLinkCodeImg").TextContent);
    }

    [Fact]
    public void An_ad_is_posted_for_a_member_with_a_photo_then_featured_edited_and_its_expiry_moved()
    {
        string user = Uniq("adm"), make = Uniq("Mk"), title = Uniq("Tbird ");
        long m = Member(user);
        long mk = Insert("insert into tblMake (vcMake) values (@m)", ("@m", make));
        long md = Insert("insert into tblModel (intMake, vcModel) values (@k, 'Thunderbird')", ("@k", mk));
        long cat = Insert("insert into tblCategory (vcCategory, intType) values (@c, 1)", ("@c", Uniq("Cat")));
        var b = Admin();

        var p = b.Get("valbeVo/post_ad_plan.aspx");
        // The plan page shows plan 3 at 19.00. ibtnType1 leads to the new-ad form with type=1 and
        // plan=3.
        Assert.Equal("19.00", Msg(p, "lblCost3"));
        p = b.Post(p, "ibtnType1");
        Assert.Equal("/valbeVo/post_ad_new.aspx", p.Url.AbsolutePath);
        Assert.Equal("?nav=ADM&type=1&plan=3", p.Url.Query);
        // Each postback resends the earlier choices, so the dependent lists fill in turn: the
        // member, then the make's models.
        p = b.Post(p, null, ("ddlMember", m.ToString()));
        p = b.Post(p, null, ("ddlMember", m.ToString()), ("ddlMake", mk.ToString()));
        p = b.Post(p, "ibtnUploadPhotos", ("ddlMember", m.ToString()), ("ddlMake", mk.ToString()), ("ddlModel", md.ToString()),
            ("txtAdtitle", title), ("txtPrice", "23500"), ("ddlYear", "1957"), ("ddlCategory", cat.ToString()),
            ("txtDescription", "Two owners"), ("txtCity", "Reno"), ("ddlState", p.Doc.QuerySelectorAll("#ddlState option")[1].GetAttribute("value")),
            ("txtPhone", "555-0100"));
        Assert.Equal("/valbeVo/post_ad_upload_photos.aspx", p.Url.AbsolutePath);
        long ad = Convert.ToInt64(SiteFixture.Scalar("select intAdTitle from tblAdTitle where vcTitle=@t", ("@t", title)));
        // Plan 3 offers one photo input. The same upload page offers 24 for plan 1 and 12 for plan
        // 2.
        Assert.Single(p.Doc.QuerySelectorAll("input[type=file]"));
        Assert.Equal(24, b.Get($"valbeVo/post_ad_upload_photos.aspx?adid={ad}&plan=1&mid={m}").Doc.QuerySelectorAll("input[type=file]").Length);
        Assert.Equal(12, b.Get($"valbeVo/post_ad_upload_photos.aspx?adid={ad}&plan=2&mid={m}").Doc.QuerySelectorAll("input[type=file]").Length);

        var first = p.Doc.QuerySelectorAll("input[type=file]")[0].GetAttribute("name");
        var caption = p.Doc.QuerySelectorAll("input[type=text]")[0].GetAttribute("name");
        // The first file input and the first caption box are paired by position.
        p = b.PostFiles(p, "ibtnSubmit", new() { [first] = ("front.png", Png(40, 30)) }, (caption, "Front"));
        Assert.Equal("/valbeVo/ads_list.aspx", p.Url.AbsolutePath);
        Assert.Equal("Ad posted successfully", Msg(p, "lblMessage"));
        string photo = (string)SiteFixture.Scalar("select vcImageName from tblAdPhoto where intAdTitle=@a", ("@a", ad));
        Assert.EndsWith("_imgcrop.png", photo);
        // The photo is stored under AdImages in a folder named by the member's id.
        Assert.True(File.Exists(Path.Combine(Src, "AdImages", m.ToString(), photo)));
        // After the photo step the ad is stored with intStatus 2.
        Assert.Equal(2, Convert.ToInt32(SiteFixture.Scalar("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad))));

        Assert.Contains(title, p.ById("dgMyAds").TextContent);
        // On the ad grid, ibtnFeatured sets bFeatured.
        p = b.Post(p, InRow(p, title, "ibtnFeatured"));
        Assert.Equal("Changed to featured ad successfully", Msg(p, "lblMessage"));
        Assert.True(Convert.ToBoolean(SiteFixture.Scalar("select bFeatured from tblAdTitle where intAdTitle=@a", ("@a", ad))));

        p = b.Get($"valbeVo/post_ad_edit.aspx?nav=ADM&aid={ad}");
        Assert.Equal(title, p.ById("txtAdtitle").GetAttribute("value"));
        // Editing continues to the photos page, which shows the caption saved earlier.
        p = b.Post(p, "ibtnUploadPhotos", ("txtAdtitle", title + " Convertible"));
        Assert.Equal("/valbeVo/members_edit_ads_photos.aspx", p.Url.AbsolutePath);
        caption = p.Doc.QuerySelectorAll("input[type=text]")[0].GetAttribute("name");
        Assert.Equal("Front", p.Doc.QuerySelectorAll("input[type=text]")[0].GetAttribute("value"));
        first = p.Doc.QuerySelectorAll("input[type=file]")[0].GetAttribute("name");
        p = b.PostFiles(p, "ibtnSubmit", new() { [first] = ("rear.png", Png(30, 40)) }, (caption, "Rear"));
        Assert.Equal("Ad Updated successfully", Msg(p, "lblMessage"));
        Assert.Equal(title + " Convertible", SiteFixture.Scalar("select vcTitle from tblAdTitle where intAdTitle=@a", ("@a", ad)));
        Assert.Equal("Rear", SiteFixture.Scalar("select vcCaption from tblAdPhoto where intAdTitle=@a", ("@a", ad)));
        string replaced = (string)SiteFixture.Scalar("select vcImageName from tblAdPhoto where intAdTitle=@a", ("@a", ad));
        // Uploading rear.png gives the photo row a new file name, and the caption is changed as
        // well.
        Assert.NotEqual(photo, replaced);
        photo = replaced;

        // The expiry page stores 8/1/2031 as 1 August and returns to ads_list.
        p = b.Post(b.Get($"valbeVo/post_ad_edit_exp_date.aspx?nav=ADM&aid={ad}"), "ibtnUpdate", ("txtDate", "8/1/2031"));
        Assert.Equal("/valbeVo/ads_list.aspx", p.Url.AbsolutePath);
        Assert.Equal(new DateTime(2031, 8, 1), (DateTime)SiteFixture.Scalar("select exDate from tblAdTitle where intAdTitle=@a", ("@a", ad)));

        // The view page reflects the edited title, the model and the replaced photo.
        var view = b.Get($"valbeVo/view_ad.aspx?aid={ad}");
        Assert.Equal(title + " Convertible", Msg(view, "lblAdTitle"));
        Assert.Equal("Thunderbird", Msg(view, "lblModel"));
        Assert.Contains(photo, view.ById("dgPhotos").InnerHtml);
    }

    // ---------------------------------------------------------------- rules and error paths
    [Fact]
    public void Uploads_of_the_wrong_kind_are_refused_with_each_pages_message()
    {
        var b = Admin();
        // The coupon upload refuses a .csv by its file type.
        var p = b.PostFiles(b.Get("valbeVo/CouponCodeUpload.aspx"), "ibtnSubmit", new() { ["uploadCoupons"] = ("codes.csv", Encoding.ASCII.GetBytes("A,1,1/1/2030")) });
        Assert.Equal("Invalid file type", Msg(p, "lblMessage"));
        // an .xls reaches the Jet provider, which Mono lacks; the connection's finalizer throws later and the host lives on
        p = b.PostFiles(b.Get("valbeVo/CouponCodeUpload.aspx"), "ibtnSubmit", new() { ["uploadCoupons"] = ("codes.xls", Encoding.ASCII.GetBytes("A,1,1/1/2030")) });
        Assert.Contains("OleDb is not implemented.", Msg(p, "lblMessage"));
        // Thirty further requests check that the site keeps answering 200. The gc value only makes
        // each URL distinct.
        for (int i = 0; i < 30; i++) Assert.Equal(System.Net.HttpStatusCode.OK, b.Get("valbeVo/CouponCodeUpload.aspx?gc=" + i).Status);

        p = b.PostFiles(b.Get("valbeVo/FileRead.aspx"), "btnUpload", new() { ["fileupload"] = ("values.txt", Encoding.ASCII.GetBytes("x")) });
        // The valuation upload refuses a .txt with its own capitalisation of the message.
        Assert.Equal("Invalid File Type", Msg(p, "lblMessage"));

        string banner = Uniq("Bad");
        p = b.PostFiles(b.Get("valbeVo/add_banner_ad.aspx"), "ibtnAddNew", new() { ["fleImage"] = (Uniq("f") + ".png", Png(100, 100)) },
            ("ddlPage", "FooterAdLeft"), ("txtBannerName", banner), ("txtMember", "Acme"),
            ("txtEmailAddress", "acme@example.test"), ("txtURL", "http://acme.example.test/"));
        // FooterAdLeft needs 468 by 60, so a 100x100 image is refused and no banner row is
        // written.
        Assert.Equal("Dimensions of the Image needs to be 468 * 60", Msg(p, "lblMessage"));
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblBannerAds where vcBannerName=@n", ("@n", banner))));
    }

    [Fact]
    public void The_plan_panel_shows_only_for_part_and_wanted_vehicle_ads()
    {
        var b = Admin();
        var p = b.Get("valbeVo/post_ad_plan.aspx");
        // The ad-type radios share one name, and posting a value with no button drives the
        // postback.
        var radio = p.Doc.QuerySelectorAll("input[type=radio]").First().GetAttribute("name");
        p = b.Post(p, null, (radio, "4"));
        // Types 4 and 1 hide the cost panel, and type 2 shows it.
        Assert.Null(p.ById("lblCost1"));
        p = b.Post(p, null, (radio, "2"));
        Assert.NotNull(p.ById("lblCost1"));
        p = b.Post(p, null, (radio, "1"));
        Assert.Null(p.ById("lblCost1"));
    }
}
