/*
 * Drives the running site end to end through Browser and checks each result three ways: in the
 * rendered page, in database rows read through SiteFixture.Scalar, and in mail captured by
 * SiteFixture.Mails. Each test tags its data with a random suffix from Unique, so rows and files
 * from other runs never match its queries. SignedIn inserts a member row directly and then logs in
 * through the real form, giving later requests a session. Encrypt, Bmp and JpegSize build inputs
 * the site expects and read back what it returns. Tests that write rows or files outside the pages
 * remove them in finally blocks.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Classic.Tests;

/// <summary>Site pages for every visitor: contact, bug report, testimonials, referral mails,
/// thankyou.aspx, images and the member/dealer page tops.</summary>
[Collection("site")]
public class VisitorPagesTests
{
    /// <summary>
    /// Climbs five folders from the test output directory to the repository's src folder, where the
    /// thumbnail test drops source images for the site to read.
    /// </summary>
    static readonly string Src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));

    /// <summary>
    /// The "N" format has 32 hex digits and no hyphens, so the first eight give about four billion
    /// values; for example "cu" plus "3f9a1c2e" gives "cu3f9a1c2e".
    /// </summary>
    static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    /// <summary>
    /// Matches by a name ending in ddlState because WebForms prefixes control names with their
    /// containers' ids, and skips the "Select" placeholder; First throws if the list holds only the
    /// placeholder.
    /// </summary>
    static string StateValue(Page p) =>
        p.Doc.QuerySelectorAll("select[name$='ddlState'] option").Select(o => o.GetAttribute("value"))
            .First(v => v != "Select");

    // ------------------------------------------------------------------ contact us

    [Fact]
    public void Contact_us_stores_the_message_mails_the_admin_and_the_admin_reads_and_deletes_it()
    {
        var b = new Browser();
        string name = Unique("cu");
        var p = b.Get("contact_us.aspx");
        string state = StateValue(p);
        p = b.Post(p, "ibtnSubmit", ("txtName", name), ("txtEmail", name + "@example.com"), ("txtJobTitle", "Owner"),
            ("txtCompany", "Garage Co"), ("txtAddress", "1 Main St"), ("txtCity", "Springfield"), ("ddlState", state),
            ("txtZip", "12345"), ("txtPhone", "555-123-4567"), ("txtComments", "Please call me " + name));
        // A stored message redirects to the shared thank-you page with type=Contact.
        Assert.Contains("thankyou.aspx?type=Contact", p.Url.ToString());
        Assert.Contains("Thank you for contacting us", p.Text);
        // The unique name is the only handle on the new row; Convert.ToInt32 accepts whatever
        // numeric type the driver returns for the key.
        int id = Convert.ToInt32(SiteFixture.Scalar("select intContactID from tblContactUs where vcName=@n", ("@n", name)));
        // The state must be stored under its name column, so a posted value that was not mapped
        // leaves null and fails here.
        Assert.NotNull(SiteFixture.Scalar("select vcStateName from tblContactUs where intContactID=@i", ("@i", id)));
        // Exactly one captured mail must match the admin address, the subject text and the unique
        // name; a second send would fail Assert.Single.
        Assert.Single(SiteFixture.Mails("admin@classic.test", "Contact Us", name));

        // the admin's list links to the message; its page shows it; delete removes it
        b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        // The list page is kept because its form state is needed for the delete postback below.
        var list = b.Get("valbeVo/Contactus.aspx");
        Assert.Contains(name, list.Text);
        var view = b.Get($"valbeVo/view_contactus.aspx?id={id}");
        Assert.Equal(name, view.ById("lblName").TextContent);
        Assert.Contains("Please call me " + name, view.ById("lblComments").TextContent);
        // First throws if no row holds the name; the row's image button name is what the postback
        // must carry for the server to know which row to delete.
        string delete = list.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(name))
            .QuerySelector("input[type=image]")!.GetAttribute("name")!;
        // Posting back with that button name runs its delete, and the returned page is the
        // refreshed list.
        list = b.Post(list, delete);
        Assert.DoesNotContain(name, list.Text);
        // count(*) comes back as a 64-bit value, so it is compared against 0L after
        // Convert.ToInt64.
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblContactUs where intContactID=@i", ("@i", id))));
    }

    [Fact]
    public void Contact_us_and_report_a_bug_show_the_validators_messages_and_store_nothing()
    {
        var b = new Browser();
        string name = Unique("cv");
        var p = b.Get("contact_us.aspx");
        // No name and no state, plus a malformed address, trip three validators at once; the city
        // holds the unique name only so the check below can find any row that slipped through.
        p = b.Post(p, "ibtnSubmit", ("txtEmail", name + "-not-an-address"), ("txtCity", name));
        // A failed validation stays on the form rather than redirecting to the thank-you page.
        Assert.Contains("contact_us.aspx", p.Url.ToString());
        Assert.Contains("Please enter your name", p.Text);
        Assert.Contains("Please enter a valid e-mail address", p.Text);
        Assert.Contains("Please select your state", p.Text);
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblContactUs where vcCity=@n", ("@n", name))));

        p = b.Get("report_a_bug.aspx");
        // "nobody" fails the address check and the missing description trips the second validator.
        p = b.Post(p, "ibtnSend", ("txtYourName", name), ("txtSenderEmail", "nobody"));
        Assert.Contains("report_a_bug.aspx", p.Url.ToString());
        Assert.Contains("Please enter a valid e-mail address", p.Text);
        Assert.Contains("Please describe the bug", p.Text);
        Assert.Equal(0L, Convert.ToInt64(SiteFixture.Scalar("select count(*) from tblBugReport where vcName=@n", ("@n", name))));
    }

    // ------------------------------------------------------------------ report a bug

    [Fact]
    public void A_bug_report_is_stored_mailed_to_the_admin_and_thanked()
    {
        var b = new Browser();
        string name = Unique("bug");
        var p = b.Get("report_a_bug.aspx");
        p = b.Post(p, "ibtnSend", ("txtYourName", name), ("txtSenderEmail", name + "@example.com"),
            ("txtDescription", "The search page hangs " + name));
        // The bug form reuses thankyou.aspx with its own type, BugInsert.
        Assert.Contains("thankyou.aspx?type=BugInsert", p.Url.ToString());
        Assert.Contains("We will fix the bug on site as soon as possible.", p.Text);
        Assert.Equal("The search page hangs " + name,
            SiteFixture.Scalar("select vcDescription from tblBugReport where vcName=@n", ("@n", name)));
        Assert.Single(SiteFixture.Mails("admin@classic.test", "Bug Report", name));
        // The separate bug thank-you page must still load with 200 on its own.
        Assert.Equal(HttpStatusCode.OK, b.Get("thankyou_report_bug.aspx").Status);
    }

    // ------------------------------------------------------------------ testimonials

    [Fact]
    public void The_testimonials_page_lists_the_testimonials()
    {
        string name = Unique("tm");
        // The testimonial is inserted straight into the table, so the test covers only how the
        // page lists it.
        SiteFixture.Exec("insert into tblTestimonial (vcDescription, vcName, dtPost, vcLocation) values (@d, @n, now(), 'Austin, TX')",
            ("@d", "Sold my Mustang in a week " + name), ("@n", name));
        // A fresh browser with no sign-in shows the page is open to every visitor.
        var p = new Browser().Get("testimonials.aspx");
        Assert.Contains("Sold my Mustang in a week " + name, p.Text);
        Assert.Contains("Austin, TX", p.Text);
    }

    // ------------------------------------------------------------------ tell a friend, referral mails, refferal.aspx

    [Fact]
    public void Tell_a_friend_asks_a_visitor_to_sign_in_and_sends_a_signed_in_member_to_the_referral_page()
    {
        var p = new Browser().Get("tell_a_friend.aspx");
        Assert.Contains("tell_a_friend.aspx", p.Url.ToString());
        // An anonymous visitor stays on the page, which shows the tdReg block instead of
        // redirecting.
        Assert.NotNull(p.ById("tdReg"));

        var (member, _) = SignedIn("member");
        Assert.Contains("members_referral_layout.aspx", member.Get("tell_a_friend.aspx").Url.ToString());
        var (dealer, _) = SignedIn("dealer");
        Assert.Contains("dealers_referral_layout.aspx", dealer.Get("tell_a_friend.aspx").Url.ToString());
    }

    /// <summary>
    /// Each row gives the page prefix, the user type to sign in as, the example number e, and the
    /// subject the friend's mail must carry.
    /// </summary>
    [Theory]
    [InlineData("members", "member", "1", "Classic Auto Networks :: Ads Program")]
    [InlineData("dealers", "dealer", "3", "Heritage Motor Hub :: Dealer Program")]
    public void An_email_example_is_filled_from_the_profile_and_mailed_to_the_friend(string page, string type, string e, string subject)
    {
        var (b, user) = SignedIn(type);
        var p = b.Get($"{page}_email_examples.aspx?e={e}");
        // The coupon label is expected to show the member's user name.
        Assert.Equal(user, p.ById("lblCouponCode").TextContent);
        Assert.Equal(user + "@example.com", p.ById("txtYourEmail").GetAttribute("value"));
        // SignedIn stores the user name as the last name, so the prefilled name is the fixed first
        // name, a space, then the user name.
        Assert.Equal("Pat " + user, p.ById("txtYourName").GetAttribute("value"));
        string friend = Unique("fr") + "@example.com";
        p = b.Post(p, "ibtnSubmit", ("txtToName", "Sam"), ("txtEmailTo", friend), ("txtMessage", "Have a look"));
        Assert.Equal("Mail sent successfully", p.ById("lblMessage").TextContent);
        // Assert.Single both checks there is one mail to the friend and returns it for the content
        // check.
        var mail = Assert.Single(SiteFixture.Mails(friend, subject));
        Assert.Contains(user, mail);   // the coupon code
    }

    [Fact]
    public void A_trial_dealer_is_sent_to_the_trial_page_from_the_email_examples()
    {
        // Plan 5 replaces the dealer default of 1 that SignedIn would otherwise use.
        var (b, _) = SignedIn("dealer", plan: 5);
        Assert.Contains("thankyou.aspx?type=trial", b.Get("dealers_email_examples.aspx?e=1").Url.ToString());
        // The member examples page redirects this dealer too, so the check does not depend on
        // which prefix is requested.
        Assert.Contains("thankyou.aspx?type=trial", b.Get("members_email_examples.aspx?e=1").Url.ToString());
    }

    [Theory]
    [InlineData("m", "members_registration.aspx")]
    [InlineData("d", "dealer_registration.aspx")]
    public void A_referral_link_goes_to_the_registration_page(string regi, string target)
    {
        // The Base64 cipher text can hold +, / and =, so it is URL-encoded; an unencoded + would
        // reach the server as a space.
        string refid = WebUtility.UrlEncode(Encrypt("42"));
        var p = new Browser().Get($"refferal.aspx?refid={refid}&type=s&regi={regi}");
        // AbsolutePath drops any query string, so only the page the redirect landed on is
        // compared.
        Assert.EndsWith(target, p.Url.AbsolutePath);
    }

    // ------------------------------------------------------------------ thankyou.aspx

    [Theory]
    [InlineData("Contact", "Thank you for contacting us")]
    [InlineData("BugInsert", "We will fix the bug")]
    [InlineData("NewsSignup", "Thank you for subscribing to Vintage Car Hub Newsletter")]
    [InlineData("fp", "You will receive an email with your login information")]
    [InlineData("Invite", "Thank You for Inviting Your Friend")]
    [InlineData("MR", "Your Membership has been accepted")]
    [InlineData("trial", "Please contact us to get access")]
    [InlineData("hvtsub", "Thank you for subscribing to the Vintage Car Hub Historical Valuation Guide")]
    [InlineData("submitclub", "We have accepted your submission of your Car Club")]
    [InlineData("addEvent", "event has been submitted successfully")]
    [InlineData("addFriend", "This Member has been added to your MY FRIENDS list")]
    [InlineData("ua", "You are not the authorized person to edit this ad")]
    [InlineData("MUR", "Your membership profile has been updated successfully")]
    [InlineData("DUR", "Your membership profile has been updated successfully")]
    [InlineData("DUP", "Your membership plan has been updated successfully")]
    [InlineData("DV", "Your vehicle information has been added to your inventory list successfully")]
    [InlineData("DUV", "Your vehicle information has been updated successfully")]
    [InlineData("mmsgr", "Your message has been sent successfully")]
    [InlineData("dmsgr", "Your message has been sent successfully")]
    [InlineData("grg", "has been added to your garage successfully")]
    [InlineData("DRP", "Your membership has been accepted")]
    [InlineData("exp", "This is usually due to a period of inactivity")]
    [InlineData("sesexp", "This is usually due to a period of inactivity")]
    [InlineData("csc", "Your message has been sent successfully!")]
    [InlineData("memailsent", "Your message has been sent successfully!")]
    [InlineData("ccl", "Your message has been sent to this Car Club successfully!")]
    [InlineData("renew", "Ad has been successfully renewed")]
    [InlineData("editphotos", "Your vehicle information has been updated successfully")]
    public void Thankyou_renders_the_message_of_each_type_the_site_sends(string type, string message)
    {
        // Every type is requested by the same kind of signed-in member, and each must render with
        // 200 and its message.
        var (b, _) = SignedIn("member");
        var p = b.Get("thankyou.aspx?type=" + type);
        Assert.Equal(HttpStatusCode.OK, p.Status);
        Assert.Contains(message, p.Text);
    }

    [Fact]
    public void Thankyou_DRP_does_not_sign_in_a_dealer_who_has_not_paid()
    {
        var b = new Browser();
        string user = Unique("d");
        var p = b.Get("dealer_registration.aspx");
        // Continuing without payment creates the registration but stops short of paying.
        p = b.Post(p, "ibtnNoContinue", ("plan", "rblPlan1"),
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"),
            ("txtFName", "Dee"), ("txtLName", "Ler"), ("txtEmail", user + "@example.com"),
            ("txtSAddress1", "1 Main St"), ("txtCity", "Albany"), ("ddlState", "33"), ("txtZip", "12207"));
        // The unpaid registration ends on the payment page.
        Assert.EndsWith("dealers_registration_payment.aspx", p.Url.AbsolutePath);

        // DRP for an unpaid dealer must show the not-completed text and must not set the mid
        // cookie.
        p = b.Get("thankyou.aspx?type=DRP");
        Assert.Contains("Registration process not completed.", p.Text);
        Assert.Null(b.Cookie("mid"));
    }

    // ------------------------------------------------------------------ images

    [Fact]
    public void MakeThumbNail_resizes_an_uploaded_ad_photo_and_a_profile_photo_to_width_w_and_height_h()
    {
        // A unique .bmp name keeps this run's files apart from any others in the shared image
        // folders.
        string file = Unique("ph") + ".bmp";
        // The folder name matches the id query value, since the site looks for ad photos under
        // AdImages/{id}.
        Directory.CreateDirectory(Path.Combine(Src, "AdImages", "900001"));
        // The ad photo is 40x30 and the profile photo 30x40, yet both must come back at exactly w
        // by h, for example 40x30 becoming 452x339.
        File.WriteAllBytes(Path.Combine(Src, "AdImages", "900001", file), Bmp(40, 30));
        File.WriteAllBytes(Path.Combine(Src, "CommunityImages", file), Bmp(30, 40));
        try
        {
            var jpeg = Bytes($"MakeThumbNail.aspx?h=339&w=452&id=900001&file={file}");
            Assert.Equal((452, 339), JpegSize(jpeg));
            // A profile image is found through prof plus img rather than id plus file.
            jpeg = Bytes($"MakeThumbNail.aspx?h=366&w=275&prof=CommunityImages/{file}&img={file}");
            Assert.Equal((275, 366), JpegSize(jpeg));
            // a profile link without an image name gives the no-photo picture
            Assert.Equal((20, 10), JpegSize(Bytes($"MakeThumbNail.aspx?h=10&w=20&prof=CommunityImages/{file}")));
            // a path outside the image folder gives nothing
            Assert.Empty(Bytes("MakeThumbNail.aspx?h=10&w=10&id=..&file=web.config"));
        }
        finally
        {
            // The files are removed even when an assertion fails; the 900001 folder itself is left
            // in place.
            File.Delete(Path.Combine(Src, "AdImages", "900001", file));
            File.Delete(Path.Combine(Src, "CommunityImages", file));
        }
    }

    [Fact]
    public void Viewimage_and_adminviewimage_show_the_image_each_key_names()
    {
        var b = new Browser();
        // The vcImage cookie supplies the file name that viewimage.aspx shows for type c and b.
        b.Cookies.Add(new Uri(SiteFixture.Root), new Cookie("vcImage", "12car_imgcrop.jpg"));
        var p = b.Get("viewimage.aspx?type=c");
        Assert.Equal("CommunityImages/12car_imgcrop.jpg", p.ById("imgView").GetAttribute("src"));
        p = b.Get("viewimage.aspx?type=b");
        Assert.Equal("BusinessImages/12car_imgcrop.jpg", p.ById("imgView").GetAttribute("src"));
        p = b.Get("adminviewimage.aspx?type=b");
        // The admin view drops the _imgcrop suffix, so 12car_imgcrop.jpg becomes 12car.jpg.
        Assert.Equal("BusinessImages/12car.jpg", p.ById("imgView").GetAttribute("src"));

        var a = new Browser();
        // A second browser carries no vcImage cookie, so everything here comes from the query
        // string.
        p = a.Get("adminviewimage.aspx?id=7&file=5car_imgcrop.jpg&title=Front%20view");
        Assert.Equal("AdImages/7/5car.jpg", p.ById("imgView").GetAttribute("src"));
        Assert.Equal("Front view", p.ById("lblImage").TextContent);
        // Each key picks its own folder, and a name without the suffix, such as b.jpg, passes
        // through unchanged.
        Assert.Equal("CommunityImages/a.jpg", a.Get("adminviewimage.aspx?imagec=a_imgcrop.jpg").ById("imgView").GetAttribute("src"));
        Assert.Equal("BusinessImages/b.jpg", a.Get("adminviewimage.aspx?imageb=b.jpg").ById("imgView").GetAttribute("src"));
        Assert.Equal("ClubImages/c.jpg", a.Get("adminviewimage.aspx?imagecl=c_imgcrop.jpg").ById("imgView").GetAttribute("src"));
        // imagehvt shows a fixed screenshot and its caption rather than a named file.
        p = a.Get("adminviewimage.aspx?imagehvt=1");
        Assert.Contains("Member-Console-Screen.jpg", p.ById("imgView").GetAttribute("src"));
        Assert.Equal("Classic Car Price Guide", p.ById("PageCaption").TextContent);
    }

    [Fact]
    public void ScrollImages_lists_the_featured_ads_photos()
    {
        string title = Unique("fa");
        // bFeatured=1 makes this ad a candidate for the scrolling strip; the unique title is how
        // the row is found again.
        SiteFixture.Exec("insert into tblAdTitle (intMemberId, vcTitle, intStatus, bFeatured, bInventory) values (900002, @t, 2, 1, 0)", ("@t", title));
        var ad = SiteFixture.Scalar("select intAdTitle from tblAdTitle where vcTitle=@t", ("@t", title));
        // intDefault=1 marks this as the ad's main photo, which is the one expected in the strip.
        SiteFixture.Exec("insert into tblAdPhoto (intAdTitle, vcImageName, intDefault) values (@a, @f, 1)", ("@a", ad), ("@f", title + ".jpg"));
        try
        {
            var p = new Browser().Get("ScrollImages.aspx");
            // The strip links each photo through the thumbnail page at a fixed 118 by 81, using
            // the ad's member id and file name.
            Assert.Contains($"MakeThumbNail.aspx?h=118&w=81&id=900002&file={title}.jpg", p.Html);
            Assert.Contains("fillup();", p.Html);
        }
        finally
        {
            // The photo rows go first, then the ad row they point at.
            SiteFixture.Exec("delete from tblAdPhoto where intAdTitle=@a", ("@a", ad));
            SiteFixture.Exec("delete from tblAdTitle where intAdTitle=@a", ("@a", ad));
        }
    }

    // ------------------------------------------------------------------ page tops

    [Fact]
    public void The_member_and_dealer_page_tops_show_on_the_pages_that_use_them()
    {
        // The same signed-in member requests every page, so only the thank-you type decides which
        // page top appears.
        var (b, _) = SignedIn("member");
        var p = b.Get("thankyou.aspx?type=MUR");
        Assert.Contains("Update my profile", p.Text);
        Assert.DoesNotContain("Update dealer profile", p.Text);
        p = b.Get("thankyou.aspx?type=DUR");
        Assert.Contains("Update dealer profile", p.Text);
        Assert.DoesNotContain("Update my profile", p.Text);
        p = b.Get("thankyou.aspx?type=Contact");
        Assert.DoesNotContain("Update my profile", p.Text);
        Assert.DoesNotContain("Update dealer profile", p.Text);
    }

    // ------------------------------------------------------------------ helpers

    /// <summary>A browser signed in through members.aspx as a new active member or dealer (of the
    /// plan given), and its user name.</summary>
    static (Browser, string) SignedIn(string type, int plan = -1)
    {
        // -1 means no plan was given: dealers default to 1 and every other type to 0.
        if (plan < 0) plan = type == "dealer" ? 1 : 0;
        string user = Unique("u");
        // The password is hashed by the database's own PasswordHash function, so the login form
        // below checks it the same way a real account would.
        SiteFixture.Exec("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, cUserType, intPlanType, intStatus, intCountry) " +
            "values (@u, PasswordHash('t', 'pw12345'), 'Pat', @u, @e, @t, @p, 2, 233)", ("@u", user), ("@e", user + "@example.com"), ("@t", type), ("@p", plan));
        var b = new Browser();
        // Logging in through the form, not by setting cookies, gives the browser the session the
        // site itself creates.
        b.Post(b.Get("members.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "pw12345"));
        // The cUserType cookie proves the login succeeded and as which type.
        Assert.Equal(type, b.Cookie("cUserType"));
        return (b, user);
    }

    /// <summary>clsGeneral.Encrypt(text, true) with the site's SecurityKey.</summary>
    static string Encrypt(string text)
    {
        // Mirrors the site's encryption so the test can build a refid the referral page can read:
        // TripleDES in ECB mode with PKCS7 padding, then Base64; "42" pads to one 8-byte block and
        // so gives 12 Base64 characters.
        using var tdes = TripleDES.Create();
        // The 16-byte MD5 digest is a valid TripleDES key length.
        tdes.Key = MD5.HashData(Encoding.UTF8.GetBytes("classic-site-key"));
        tdes.Mode = CipherMode.ECB;
        tdes.Padding = PaddingMode.PKCS7;
        var data = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(tdes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
    }

    /// <summary>
    /// Uses a plain HttpClient with no cookies; GetByteArrayAsync throws on a non-success status,
    /// so an empty array means a 200 reply with no body.
    /// </summary>
    static byte[] Bytes(string url) =>
        new HttpClient { BaseAddress = new Uri(SiteFixture.Root) }.GetByteArrayAsync(url).Result;

    /// <summary>A 24-bit BMP of the given size.</summary>
    static byte[] Bmp(int w, int h)
    {
        // Each row is padded up to a multiple of 4 bytes: width 30 needs 90 bytes, rounded to 92,
        // so a 30x40 file is 54 + 92*40 = 3734 bytes.
        int row = (w * 3 + 3) & ~3, size = 54 + row * h;
        var d = new byte[size];
        d[0] = (byte)'B'; d[1] = (byte)'M';
        // The 54-byte header is a 14-byte file header and a 40-byte info header; the fields
        // written are total size, pixel offset, info header size, width, height, one plane and 24
        // bits per pixel, and compression stays zero.
        BitConverter.GetBytes(size).CopyTo(d, 2);
        BitConverter.GetBytes(54).CopyTo(d, 10);
        BitConverter.GetBytes(40).CopyTo(d, 14);
        BitConverter.GetBytes(w).CopyTo(d, 18);
        BitConverter.GetBytes(h).CopyTo(d, 22);
        BitConverter.GetBytes((short)1).CopyTo(d, 26);
        BitConverter.GetBytes((short)24).CopyTo(d, 28);
        // Fills pixels and row padding with mid grey, which is enough for the site to decode and
        // resize.
        for (int i = 54; i < size; i++) d[i] = 0x80;
        return d;
    }

    /// <summary>Width and height from a JPEG's start-of-frame marker.</summary>
    static (int, int) JpegSize(byte[] j)
    {
        // Every JPEG starts with the FF D8 start-of-image marker.
        Assert.True(j.Length > 4 && j[0] == 0xFF && j[1] == 0xD8, "not a JPEG");
        // Starts at the first segment marker after the two-byte start-of-image marker.
        int i = 2;
        // Keeps bytes up to i+8 in range, which holds the frame's height and width.
        while (i + 9 < j.Length)
        {
            // Each segment is FF, a marker byte, then a big-endian length that counts itself but
            // not the marker, so the next segment starts at i + 2 + len.
            int marker = j[i + 1], len = (j[i + 2] << 8) | j[i + 3];
            // Start-of-frame markers run C0 to CF except C4, C8 and CC; after the length comes one
            // precision byte, then height and width, returned as (width, height).
            if (marker is >= 0xC0 and <= 0xCF and not 0xC4 and not 0xC8 and not 0xCC)
                return ((j[i + 7] << 8) | j[i + 8], (j[i + 5] << 8) | j[i + 6]);
            i += 2 + len;
        }
        // Reached only when the data ends before any frame marker.
        throw new Exception("no frame marker");
    }
}
