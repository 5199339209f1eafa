/*
 * Exercises the members' part of the site through the same Browser and SiteFixture: sign-up,
 * sign-in and password recovery, the console, profiles with photo uploads, my ads, garage,
 * friends, messages, saved searches, community search and referrals. Most tests start from
 * NewMember, which signs a fresh account up in a throwaway browser, signs the given browser in,
 * and returns the mid cookie as the member id. Data the pages only list is seeded directly; for
 * example, NewAd builds its own make, category and live ad. Grid actions read __doPostBack targets
 * and control names from the rendered page (Target, Click, InRow, Check) and then post the form
 * the way the page's script would.
 */
using System.Net.Http.Headers;
using AngleSharp.Html.Parser;
using Xunit;

namespace Classic.Tests;

/// <summary>Members' sign-up, sign-in and member pages, driven as a new member would.</summary>
[Collection("site")]
public class MembersTests
{
    /// <summary>A small valid PNG (8x6) for the photo uploads.</summary>
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAIAAABxZ0isAAAAEklEQVR4nGP4z8CAFWEXpZMEADMoL9HswQX5AAAAAElFTkSuQmCC");

    /// <summary>A unique user name (at most 20 characters) for one test.</summary>
    static string NewName() => "m" + Guid.NewGuid().ToString("N")[..12];

    /// <summary>
    /// Address fields every sign-up form needs. The tests find ddlState "1" stored as Alabama.
    /// </summary>
    static readonly (string, string)[] Address =
        { ("txtSAddress1", "1 Main St"), ("txtCity", "Springfield"), ("ddlState", "1"), ("txtZip", "12345") };

    /// <summary>Signs a new member up through members_registration.aspx (USA, Alabama).</summary>
    static Page SignUp(Browser b, string user, string email = null, string page = "members_registration.aspx")
    {
        var p = b.Get(page);
        // Address plus the account fields. The first name is "First" plus the user name, and the
        // email defaults to the user name at example.test, so later checks can find the member's
        // mail and name.
        return b.Post(p, "ibtnSubmit", Address.Concat(new[] {
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"),
            ("txtFName", "First" + user), ("txtLName", "Last"), ("txtEmail", email ?? user + "@example.test") }).ToArray());
    }

    /// <summary>Signs in through members.aspx (or the given login URL) and returns the page it lands on.</summary>
    static Page SignIn(Browser b, string user, string password = "secret1", string url = "members.aspx")
        => b.Post(b.Get(url), "ibtnSubmit", ("txtUsername", user), ("txtPassword", password));

    /// <summary>A browser signed in as a new member; returns the member id.</summary>
    static int NewMember(Browser b, out string user)
    {
        user = NewName();
        // Sign-up runs in a separate browser, so b's cookies come only from the sign-in that
        // follows.
        SignUp(new Browser(), user);
        SignIn(b, user);
        // Sign-in sets the member id in the mid cookie. int.Parse throws when sign-in failed and
        // no cookie exists.
        return int.Parse(b.Cookie("mid"));
    }

    /// <summary>
    /// Numeric scalars are converted to long, so counts and ids compare with 1L-style literals.
    /// </summary>
    static long Count(string sql, params (string, object)[] args) => Convert.ToInt64(SiteFixture.Scalar(sql, args));

    /// <summary>Runs an insert and returns the new row's id.</summary>
    static int Insert(string sql, params (string, object)[] args)
        => Convert.ToInt32(SiteFixture.Scalar(sql + "; select last_insert_id()", args));

    /// <summary>An ad of the member (a vehicle for sale, listed make, typed model: intModel NULL).</summary>
    static int NewAd(int mid, string title)
    {
        // Each ad gets its own make and category named after the title, so nothing is shared with
        // other tests. The ad has plan 2, ad type 1, status 2 and an expiry 30 days out. The
        // console test later reads plan and adType cookies of "2" and "1" from these values.
        int make = Insert("insert into tblMake (vcMake) values (@m)", ("@m", "Mk" + title));
        int cat = Insert("insert into tblCategory (vcCategory, intType) values (@c, 1)", ("@c", "Cat" + title));
        return Insert(
            "insert into tblAdTitle (intMemberId, vcTitle, mPrice, vcYear, intMake, vcModel, intCategoryID, intAdType, intAdPlan," +
            " intStatus, exDate, vcCity, vcState, vcDescription, vcPhone) values (@m, @t, 5000, '1965', @mk, 'Typed', @c, 1, 2, 2," +
            " now() + interval 30 day, 'Mobile', 'Alabama', 'Nice car', '555')",
            ("@m", mid), ("@t", title), ("@mk", make), ("@c", cat));
    }

    /// <summary>The __doPostBack target of the first control whose name ends with the id (a grid's LinkButton).</summary>
    static string Target(Page p, string id) =>
        p.Doc.QuerySelectorAll("a[href^='javascript:__doPostBack']").Select(a => a.GetAttribute("href")!.Split('\'')[1])
            .First(t => t.EndsWith("$" + id));

    /// <summary>
    /// Posts with only an event target and no button, which is how a LinkButton click posts. First
    /// throws if the page has no such link.
    /// </summary>
    static Page Click(Browser b, Page p, string id) => b.Post(p, null, ("__EVENTTARGET", Target(p, id)));

    /// <summary>The first control in a grid row with the id (Mono renders it as grid_ctl02_id_0).</summary>
    static AngleSharp.Dom.IElement InRow(Page p, string id) =>
        p.Doc.QuerySelectorAll("[id]").First(e => e.Id!.EndsWith("_" + id) || e.Id.Contains("_" + id + "_"));

    /// <summary>Checks a grid row's AutoPostBack check box, as its click does.</summary>
    static Page Check(Browser b, Page p, string id)
    {
        // Matches the name by the suffix after "$", so the first grid row's box is found whatever
        // its container prefix.
        string name = p.Doc.QuerySelectorAll("input[type=checkbox]").First(e => e.GetAttribute("name")!.EndsWith("$" + id)).GetAttribute("name")!;
        // An AutoPostBack check box posts itself as the event target with value "on", as a browser
        // submits a ticked box.
        return b.Post(p, null, ("__EVENTTARGET", name), (name, "on"));
    }

    // ------------------------------------------------------------------ sign-up

    [Fact]
    public void Sign_up_stores_an_active_member_and_mails_the_member_the_password()
    {
        string user = NewName();
        var p = SignUp(new Browser(), user);
        Assert.Contains("thankyou.aspx?type=MR", p.Url.ToString());
        // The query selects intStatus itself, so 2L is the stored status rather than a count. The
        // row must also have type 'member', state Alabama and country code 233.
        Assert.Equal(2L, Count("select intStatus from tblMember where vcUsername=@u and cUserType='member' and vcState='Alabama'" +
            " and intCountry=233", ("@u", user)));
        // The welcome mail to the member contains the password in plain text and is sent from the
        // welcome address.
        var mail = Assert.Single(SiteFixture.Mails("To: <" + user + "@example.test>", "secret1"));
        Assert.Contains("From: <welcome@classic.test>", mail);
    }

    [Fact]
    public void Sign_up_refuses_a_taken_user_name_an_empty_field_and_mismatched_passwords()
    {
        string user = NewName(), other = NewName();
        SignUp(new Browser(), user);
        // The same user name with another email isolates the name check.
        var taken = SignUp(new Browser(), user, email: other + "@example.test");
        Assert.Equal("User Name already exists", taken.ById("lblMessage").TextContent);
        Assert.Equal(1L, Count("select count(*) from tblMember where vcUsername=@u", ("@u", user)));

        // Builds the whole form with a chosen first name and retyped password, so each post breaks
        // one rule at a time.
        var b = new Browser();
        (string, string)[] form(string first, string retype) => Address.Concat(new[] { ("txtUsername", other),
            ("txtPassword", "secret1"), ("txtRPassword", retype), ("txtFName", first), ("txtLName", "Last"),
            ("txtEmail", other + "@example.test") }).ToArray();
        var empty = b.Post(b.Get("members_registration.aspx"), "ibtnSubmit", form("", "secret1"));
        Assert.Contains("Please enter the first name", empty.ById("ValidationSummary").TextContent);
        var mismatch = b.Post(b.Get("members_registration.aspx"), "ibtnSubmit", form("F", "secret2"));
        Assert.Contains("The passwords do not match", mismatch.ById("ValidationSummary").TextContent);
        // Neither refused form stored a row for other.
        Assert.Equal(0L, Count("select count(*) from tblMember where vcUsername=@u", ("@u", other)));
    }

    [Fact]
    public void Sign_up_sent_by_the_login_signs_the_member_in_and_returns_to_that_page()
    {
        var b = new Browser();
        // Visiting the login page with a returnurl, then signing up in the same browser, must end
        // on that page with the new member signed in.
        b.Get("members.aspx?returnurl=send_message.aspx?toid=1");
        string user = NewName();
        var p = SignUp(b, user);
        Assert.EndsWith("send_message.aspx?toid=1", p.Url.ToString());
        Assert.Equal(Count("select intMemberId from tblMember where vcUsername=@u", ("@u", user)).ToString(), b.Cookie("mid"));
    }

    [Fact]
    public void The_new_sign_up_page_also_mails_the_welcome_to_the_member()
    {
        string user = NewName();
        var p = SignUp(new Browser(), user, page: "members_registration_new.aspx");
        Assert.Contains("thankyou.aspx?type=MR", p.Url.ToString());
        Assert.Single(SiteFixture.Mails("From: <welcome@classic.test>", "To: <" + user + "@example.test>"));
    }

    [Fact]
    public void Sign_up_with_a_community_and_business_profile_stores_both_with_their_photos()
    {
        string user = NewName();
        int make = Insert("insert into tblMake (vcMake) values (@m)", ("@m", "Mk" + user));
        int model = Insert("insert into tblModel (intMake, vcModel) values (@m, @n)", ("@m", make), ("@n", "Md" + user));
        int cat = Insert("insert into tblCategory (vcCategory, intType) values (@c, 1)", ("@c", "Cat" + user));
        int biz = Insert("insert into tblBusinessCategory (vcName) values (@n)", ("@n", "Biz" + user));
        var b = new Browser();
        // The older registration form's continue button leads to a second page for the community
        // and business profiles.
        var p = b.Post(b.Get("members_registration_old.aspx"), "ibtnYesContinue", Address.Concat(new[] {
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"), ("txtFName", "F"),
            ("txtLName", "L"), ("txtEmail", user + "@example.test") }).ToArray());
        Assert.EndsWith("members_registration_page2.aspx", p.Url.ToString());
        // Posting with ddlMake as the event target, rather than a button, reloads page 2 with the
        // make chosen, and sends the community photo along with it.
        p = b.PostFiles(p, "ibtnSubmit", new() { ["commPhoto"] = ("car.png", Png) }, ("__EVENTTARGET", "ddlMake"),
            ("ddlMake", make.ToString()), ("rblDProfile", "1"));                     // the make's models are listed
        // The second post chooses the model, the interests and the full business profile, with the
        // shop photo.
        p = b.PostFiles(p, "ibtnSubmit", new() { ["busiPhoto"] = ("shop.png", Png) },
            ("rblDProfile", "1"), ("ddlCategory", cat.ToString()), ("lstModel", model.ToString()), ("txtIandE", "Fins"),
            ("rblBusiness", "1"), ("txtBCompany", "Acme"), ("ddlBCategory", biz.ToString()), ("txtBPhone", "555"),
            ("txtBStreet1", "2 Main"), ("txtBCity", "Mobile"), ("ddlBState", "1"), ("txtBZip", "12345"), ("txtBAboutus", "We restore"));
        Assert.Contains("thankyou.aspx?type=MR", p.Url.ToString());
        int mid = (int)Count("select intMemberId from tblMember where vcUsername=@u", ("@u", user));
        // The community row joins its make and model rows on intCommunity. The stored image name
        // ends in the upload's base name plus _imgcrop, so car.png is stored as a name ending in
        // car_imgcrop.png.
        Assert.Equal(1L, Count("select count(*) from tblCommunity c join tblCommunityMake x using (intCommunity)" +
            " join tblCommunityModel y using (intCommunity) where c.intMemberId=@m and c.bProfile=1 and c.intCategoryID=@c" +
            " and x.intMake=@mk and y.intModel=@md and c.vcImage like '%car_imgcrop.png'",
            ("@m", mid), ("@c", cat), ("@mk", make), ("@md", model)));
        // The business profile stores shop.png the same way, as a name ending in shop_imgcrop.png.
        Assert.Equal(1L, Count("select count(*) from tblMemberBusiness where intMemberId=@m and vcCompanyName='Acme'" +
            " and intBusinessId=@b and vcImage like '%shop_imgcrop.png'", ("@m", mid), ("@b", biz)));
    }

    // ------------------------------------------------------------------ sign-in

    [Fact]
    public void Sign_in_sets_the_member_cookies_and_logs_the_login()
    {
        string user = NewName();
        SignUp(new Browser(), user);
        var b = new Browser();
        SignIn(b, user);
        long mid = Count("select intMemberId from tblMember where vcUsername=@u", ("@u", user));
        Assert.Equal(mid.ToString(), b.Cookie("mid"));
        Assert.Equal("member", b.Cookie("cUserType"));
        Assert.Equal(user, b.Cookie("Username"));
        // A member made by plain sign-up has plan type 0 in the cookie.
        Assert.Equal("0", b.Cookie("intPlanType"));
        Assert.False(string.IsNullOrEmpty(b.Cookie(".CLASSICAUTH")));
        // Exactly one tblMemberLog row with flag 'A' is written for this member's sign-in.
        Assert.Equal(1L, Count("select count(*) from tblMemberLog where MemberID=@m and flag='A'", ("@m", mid)));
    }

    [Fact]
    public void Sign_in_from_a_page_returns_there_and_a_wrong_password_shows_its_message()
    {
        string user = NewName();
        SignUp(new Browser(), user);
        var b = new Browser();
        var wrong = SignIn(b, user, "wrong12");
        Assert.Equal("Invalid Username and Password", wrong.ById("lblMessage").TextContent);
        // A failed sign-in sets no mid cookie.
        Assert.Null(b.Cookie("mid"));
        // After the failed attempt, the same browser signs in through a returnurl and lands on
        // that page.
        var p = SignIn(b, user, url: "members.aspx?returnurl=members_my_saved_searches.aspx");
        Assert.EndsWith("members_my_saved_searches.aspx", p.Url.ToString());
    }

    [Fact]
    public void Forgot_password_mails_the_member_a_new_password()
    {
        string user = NewName();
        SignUp(new Browser(), user);
        // The stored password is not the plain text, so recovery has to issue a new password
        // rather than send the old one.
        Assert.DoesNotContain("secret1", (string)SiteFixture.Scalar("select vcPassword from tblMember where vcUsername=@u", ("@u", user)));
        var b = new Browser();
        var p = b.Post(b.Get("forgot_password.aspx"), "ibtnSubmit", ("txtName", user));
        Assert.Contains("thankyou.aspx?type=fp", p.Url.ToString());
        string sent = Assert.Single(SiteFixture.Mails("To: <" + user + "@example.test>", "Password Recoverd"));
        // The new password is read from the mail as ten lowercase hex digits ending at "<".
        // Signing in with it in a fresh browser shows it has replaced the old one.
        string password = System.Text.RegularExpressions.Regex.Match(sent, "Your Password: ([0-9a-f]{10})<").Groups[1].Value;
        var again = new Browser();
        SignIn(again, user, password);
        Assert.NotNull(again.Cookie("mid"));
        // A user name that matches no account gets the verify message.
        var unknown = b.Post(b.Get("forgot_password.aspx"), "ibtnSubmit", ("txtName", NewName()));
        Assert.Equal("Verify your registered username", unknown.ById("lblMessage").TextContent);
    }

    // ------------------------------------------------------------------ console

    [Fact]
    public void Console_shows_the_member_and_renews_and_removes_ads()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        int ad = NewAd(mid, "Ad" + user);
        var p = b.Get("members_home.aspx");
        // lblUsername shows the first and last name, and SignUp set the first name to "First" plus
        // the user name.
        Assert.Equal("First" + user + " Last", p.ById("lblUsername").TextContent);
        Assert.Contains("Ad" + user, p.Text);
        // The ad's renew link leads to the payment page and sets plan and adType cookies from the
        // ad: plan 2 and ad type 1, as seeded by NewAd.
        var renew = Click(b, p, "lbnRenew");
        Assert.EndsWith("post_ad_payment.aspx?type=renew", renew.Url.ToString());
        Assert.Equal("2", b.Cookie("plan"));
        Assert.Equal("1", b.Cookie("adType"));
        // Ticking chkDelete and posting ibtnRemove sets the ad's status to 3.
        p = b.Post(b.Get("members_home.aspx"), "ibtnRemove", ("chkDelete", "on"));
        Assert.Equal("Selected Ads are removed from the list", p.ById("lblMessage").TextContent);
        Assert.Equal(3L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));
        // a member id that the site did not sign in opens no console
        int other = NewMember(new Browser(), out string otherUser);
        // The mid cookie is overwritten on the site root, so the next request sends the other
        // member's id together with this browser's own auth cookie.
        b.Cookies.Add(new Uri(SiteFixture.Root), new System.Net.Cookie("mid", other.ToString()));
        Assert.DoesNotContain("First" + otherUser, b.Get("members_home.aspx").Html);
    }

    // ------------------------------------------------------------------ profile

    [Fact]
    public void Profile_update_goes_through_the_community_and_business_profiles_with_a_photo_each()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        int cat = Insert("insert into tblCategory (vcCategory, intType) values (@c, 1)", ("@c", "Cat" + user));
        int biz = Insert("insert into tblBusinessCategory (vcName) values (@n)", ("@n", "Biz" + user));
        // Only the city is changed. Saving it moves on to the community profile page.
        var p = b.Post(b.Get("members_update_profile.aspx"), "ibtnUpdate", ("txtCity", "Mobile"));
        Assert.EndsWith("members_update_community_profile.aspx?type=nav", p.Url.ToString());
        Assert.Equal("Mobile", SiteFixture.Scalar("select vcCity from tblMember where intMemberId=@m", ("@m", mid)));
        // The community profile takes a typed make and a photo. Saving it moves on to the business
        // profile.
        p = b.PostFiles(p, "ibtnSubmit", new() { ["commPhoto"] = ("car.png", Png) },
            ("rblDProfile", "1"), ("ddlCategory", cat.ToString()), ("txtMake", "Packard"), ("txtIandE", "Tailfins"));
        Assert.EndsWith("members_update_business_profile.aspx?type=nav", p.Url.ToString());
        // Both profile pages are open at once; each is saved with no new photo and keeps its own.
        var community = b.Get("members_update_community_profile.aspx?type=nav");
        var business = b.Get("members_update_business_profile.aspx?type=nav");
        // Saving the community page with no photo must keep car_imgcrop.png, even though the
        // business page was loaded after it.
        b.Post(community, "ibtnSubmit");
        // An empty file map posts the business form with no photo, so its vcImage stays empty.
        p = b.PostFiles(business, "ibtnUpdate", new(),
            ("rblBusiness", "1"), ("txtBCompany", "Acme"), ("ddlBCategory", biz.ToString()), ("txtBPhone", "555"),
            ("txtBStreet1", "2 Main"), ("txtBCity", "Mobile"), ("ddlBState", "1"), ("txtBZip", "12345"), ("txtBAboutus", "We fix"));
        Assert.Contains("thankyou.aspx?type=MUR", p.Url.ToString());
        Assert.Equal("Packard", SiteFixture.Scalar("select vcMake from tblCommunity where intMemberId=@m and bProfile=1", ("@m", mid)));
        Assert.EndsWith("car_imgcrop.png", (string)SiteFixture.Scalar("select vcImage from tblCommunity where intMemberId=@m", ("@m", mid)));
        Assert.Equal("", SiteFixture.Scalar("select vcImage from tblMemberBusiness where intMemberId=@m and vcCompanyName='Acme'", ("@m", mid)));
        // the profile page and the community's photo strip show the photo
        var photo = new Browser().Get(b.Get("members_profile.aspx?prfid=" + mid).ById("imgPhoto").GetAttribute("src"));
        Assert.NotEmpty(photo.Html);
        string image = (string)SiteFixture.Scalar("select vcImage from tblCommunity where intMemberId=@m", ("@m", mid));
        // The community page builds photo URLs from prof=CommunityImages/ plus the stored image
        // name.
        Assert.Contains("prof=CommunityImages/" + image, b.Get("community.aspx").Html);
    }

    // ------------------------------------------------------------------ my ads

    [Fact]
    public void My_ads_edit_saves_the_ad_and_its_photo()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        int ad = NewAd(mid, "Ad" + user);
        // The first row's Edit link opens the edit page for that ad.
        var p = Click(b, b.Get("members_my_ads.aspx"), "lbnEdit");
        Assert.EndsWith("members_edit_ads.aspx?aid=" + ad, p.Url.ToString());
        // A second ad whose expiry is 60 days out lets the check below tell the two apart. The
        // first ad was seeded 30 days out, so an expiry under 40 days means it kept its own.
        int second = NewAd(mid, "Second" + user);
        SiteFixture.Exec("update tblAdTitle set exDate = now() + interval 60 day where intAdTitle=@a", ("@a", second));
        b.Get("members_edit_ads.aspx?aid=" + second);   // opened in another tab: the first ad keeps its own expiry
        p = b.Post(p, "ibtnSubmit", ("txtAdtitle", "Edited" + user), ("txtPrice", "6000"), ("txtModel", "Typed"));
        Assert.EndsWith("members_edit_ads_photos.aspx?adid=" + ad, p.Url.ToString());
        Assert.Equal(1L, Count("select count(*) from tblAdTitle where intAdTitle=@a and vcTitle=@t and mPrice=6000 and exDate < now() + interval 40 day",
            ("@a", ad), ("@t", "Edited" + user)));
        // Takes the photo page's first file input. Its caption box has the same name with "upload"
        // replaced by "txtCaption".
        string first = p.Doc.QuerySelectorAll("input[type=file]").First().GetAttribute("name")!;
        p = b.PostFiles(p, "ibtnSubmit", new() { [first] = ("front.png", Png) }, (first.Replace("upload", "txtCaption"), "Front"));
        Assert.Contains("thankyou.aspx?type=editphotos", p.Url.ToString());
        string img = (string)SiteFixture.Scalar("select vcImageName from tblAdPhoto where intAdTitle=@a and vcCaption='Front'", ("@a", ad));
        // The upload is written under src/AdImages/<member id>/ with the name stored in
        // tblAdPhoto. That folder is reached five levels up from the test output directory.
        Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "../../../../../src/AdImages", mid.ToString(), img)));
    }

    [Fact]
    public void My_ads_mark_sold_and_delete_and_another_members_ad_is_refused()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        int ad = NewAd(mid, "Ad" + user);
        var p = b.Get("members_my_ads.aspx");
        // Ticking chkSold sets status 4. Delete then sets status 3.
        p = Check(b, p, "chkSold");
        Assert.Equal("Select Ad is Marked as Sold", p.ById("lblMessage").TextContent);
        Assert.Equal(4L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));
        p = Click(b, p, "lbnDelete");
        Assert.Equal("Selected Ad is removed from the list", p.ById("lblMessage").TextContent);
        Assert.Equal(3L, Count("select intStatus from tblAdTitle where intAdTitle=@a", ("@a", ad)));

        var other = new Browser();
        NewMember(other, out _);
        // Another signed-in member is sent to thankyou.aspx?type=ua from both of this ad's edit
        // pages.
        Assert.Contains("thankyou.aspx?type=ua", other.Get("members_edit_ads.aspx?aid=" + ad).Url.ToString());
        Assert.Contains("thankyou.aspx?type=ua", other.Get("members_edit_ads_photos.aspx?adid=" + ad).Url.ToString());
        // A browser with no sign-in is sent to the login page with the edit page as returnurl.
        Assert.EndsWith("/members.aspx?returnurl=members_edit_ads.aspx?aid=" + ad, new Browser().Get("members_edit_ads.aspx?aid=" + ad).Url.PathAndQuery);
    }

    // ------------------------------------------------------------------ garage

    [Fact]
    public void Garage_shows_a_vehicle_in_the_community_and_removes_it()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        int ad = NewAd(mid, "Ad" + user);
        // The garage row is seeded directly, linking the member to the ad.
        SiteFixture.Exec("insert into tblGarage (intMemberId, intAdTitle) values (@m, @a)", ("@m", mid), ("@a", ad));
        var p = b.Get("members_my_garage.aspx");
        // Ticking chkCommunity makes the vehicle show on the member's public profile, as seen by a
        // browser without cookies.
        p = Check(b, p, "chkCommunity");
        Assert.Equal("Selected Vehicle will display in community", p.ById("lblMessage").TextContent);
        Assert.Contains("Ad" + user, new Browser().Get("members_profile.aspx?prfid=" + mid).Text);
        p = Click(b, p, "lbnDelete");
        // Delete removes the garage row itself.
        Assert.Equal(0L, Count("select count(*) from tblGarage where intMemberId=@m", ("@m", mid)));
    }

    // ------------------------------------------------------------------ friends

    [Fact]
    public void A_member_adds_a_friend_from_the_profile_and_deletes_it()
    {
        var friend = new Browser();
        int fid = NewMember(friend, out string fname);
        var b = new Browser();
        int mid = NewMember(b, out _);
        var p = b.Post(b.Get("members_profile.aspx?prfid=" + fid), "ibtnATFL");
        Assert.Contains("thankyou.aspx?type=addFriend", p.Url.ToString());
        // Adding the same profile a second time is refused with a message.
        p = b.Post(b.Get("members_profile.aspx?prfid=" + fid), "ibtnATFL");
        Assert.Equal("This Profile is Already been Added To Your Friends List", p.ById("lblMsg").TextContent);
        p = b.Get("members_my_friends.aspx");
        Assert.Contains(fname, p.Text);
        // The friend's delete control is found among the __doPostBack links, so Click posts it.
        p = Click(b, p, "chkDelFrd");
        Assert.Equal("Selected friends are removed", p.ById("lblMessage").TextContent.Trim());
        Assert.Equal(0L, Count("select count(*) from tblFriends where intMyid=@m", ("@m", mid)));
    }

    // ------------------------------------------------------------------ messages

    [Fact]
    public void Messages_are_sent_read_replied_to_and_deleted()
    {
        var to = new Browser();
        int toId = NewMember(to, out string toName);
        var b = new Browser();
        int mid = NewMember(b, out string name);
        // Contact me leads to send_message with the recipient's user name and id.
        var p = b.Post(b.Get("members_profile.aspx?prfid=" + toId), "ibtnContactme");
        Assert.Contains("send_message.aspx?nme=" + toName + "&toid=" + toId, p.Url.ToString());
        string subject = "Hello " + name;
        p = b.Post(p, "ibtnSubmit", ("txtYourName", "Bee"), ("txtSubject", subject), ("txtMessage", "Is it for sale?"));
        Assert.Contains("thankyou.aspx?type=memailsent", p.Url.ToString());
        // The recipient gets one notification mail.
        Assert.Single(SiteFixture.Mails("To: <" + toName + "@example.test>", "New message in your message center"));

        p = to.Get("members_my_messagecenter.aspx");
        Assert.Contains(subject, p.Text);
        // The message is found as the one sent to the recipient with no ad, since it was sent from
        // a profile.
        long msg = Count("select intMessageId from tblMembersMessages where intToId=@t and intAdTitle is null", ("@t", toId));
        // The sender, opening the reply page for a message addressed to someone else, is sent to
        // type=ua.
        Assert.Equal("/thankyou.aspx?type=ua", b.Get("reply_message.aspx?msgid=" + msg).Url.PathAndQuery);  // the sender's own message
        p = to.Get("reply_message.aspx?msgid=" + msg);                 // a message about no ad
        // The reply goes back to the sender, keeping the original subject.
        p = to.Post(p, "ibtnSubmit", ("txtYourName", "Ay"), ("txtMessage", "Yes it is"));
        Assert.Contains("thankyou.aspx?type=mmsgr", p.Url.ToString());
        Assert.Equal(1L, Count("select count(*) from tblMembersMessages where intFromId=@f and intToId=@t and vcSubject=@s",
            ("@f", toId), ("@t", mid), ("@s", subject)));
        Assert.Single(SiteFixture.Mails("To: <" + name + "@example.test>", "New message in your message center"));

        // Deleting from the message center sets status 3 on the message instead of removing its
        // row.
        p = Click(to, to.Get("members_my_messagecenter.aspx"), "lbnDelete");
        Assert.Equal(3L, Count("select intStatus from tblMembersMessages where intMessageId=@m", ("@m", msg)));
    }

    // ------------------------------------------------------------------ saved searches

    [Fact]
    public void Saved_searches_are_listed_alerted_opened_and_deleted()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        // vcSearch packs the criteria as colon-separated fields. The year range 1960,1970 and the
        // price range 1000,5000 appear in the grid as "1960 - 1970" and "$ 1000 - $ 5000".
        int sid = Insert("insert into tblSavedSearch (intMemberId, vcName, vcSearch, vcCriteria, intType) values (@m, @n," +
            " ':1960,1970:Ford:Mustang:1000,5000:::a.mPrice', ' and e.intType=1', 1)", ("@m", mid), ("@n", "S" + user));
        var p = b.Get("members_my_saved_searches.aspx");
        Assert.Equal("1960 - 1970", InRow(p, "lblYear").TextContent);
        Assert.Equal("$ 1000 - $ 5000", InRow(p, "lblPrice").TextContent);
        // Ticking chkAlert stores bAlert as 1.
        p = Check(b, p, "chkAlert");
        Assert.Equal(1L, Count("select bAlert from tblSavedSearch where intSavedSearch=@s", ("@s", sid)));
        // Each action is clicked from a fresh list page, because the previous click navigated
        // away.
        Assert.EndsWith("search_results.aspx?sid=" + sid, Click(b, b.Get("members_my_saved_searches.aspx"), "lbnDetails").Url.ToString());
        Assert.EndsWith("advanced_search.aspx?sid=" + sid, Click(b, b.Get("members_my_saved_searches.aspx"), "lbnEdit").Url.ToString());
        Click(b, b.Get("members_my_saved_searches.aspx"), "lbnDelete");
        // Delete sets the saved search's status to 3.
        Assert.Equal(3L, Count("select intStatus from tblSavedSearch where intSavedSearch=@s", ("@s", sid)));
        // A browser with no sign-in is sent to the login page with the saved-searches page as
        // returnurl.
        Assert.EndsWith("members.aspx?returnurl=members_my_saved_searches.aspx",
            new Browser().Get("members_my_saved_searches.aspx").Url.ToString());
    }

    // ------------------------------------------------------------------ community

    [Fact]
    public void Community_search_finds_a_member_by_interest_and_links_the_profile()
    {
        var b = new Browser();
        int mid = NewMember(b, out string user);
        int cat = Insert("insert into tblCategory (vcCategory, intType) values (@c, 1)", ("@c", "Cat" + user));
        // Saves a community profile with no photo and an interest text that only this user has.
        b.PostFiles(b.Get("members_update_community_profile.aspx?type=nav"), "ibtnSubmit", new(),
            ("rblDProfile", "1"), ("ddlCategory", cat.ToString()), ("txtMake", "Packard"), ("txtIandE", "tailfins " + user));
        var v = new Browser();
        // A browser with no sign-in searches by that text and lands on results of type inte.
        var p = v.Post(v.Get("community.aspx"), "ibtnSubmit", ("txtKeySearch", "tailfins " + user));
        Assert.Contains("members_search_result.aspx?type=inte", p.Url.ToString());
        // Exactly one result link has the user name as its text.
        var link = Assert.Single(p.Doc.QuerySelectorAll("a"), a => a.TextContent == user);
        Assert.Equal("members_profile.aspx?prfid=" + mid, link.GetAttribute("href"));
        Assert.Contains("tailfins " + user, v.Get(link.GetAttribute("href")!).ById("lblIntrests").TextContent);
    }

    // ------------------------------------------------------------------ referral

    [Fact]
    public void Referral_pages_show_the_amount_and_the_members_and_a_trial_is_sent_away()
    {
        var b = new Browser();
        int mid = NewMember(b, out _);
        string used = NewName();
        SignUp(new Browser(), used);
        // One referral row for a member who signed up, with intSignUp set to 1.
        SiteFixture.Exec("insert into tblRefferal (intMemberId, intRefUsedMemberId, intSignUp) select @m, intMemberId, 1" +
            " from tblMember where vcUsername=@u", ("@m", mid), ("@u", used));
        // With that one sign-up, the referral page shows 125 as the amount.
        Assert.Equal("125", b.Get("members_referral_layout.aspx").ById("lblRefAmt").TextContent);
        var p = b.Get("members_referral_memberlist.aspx");
        Assert.Contains("First" + used, p.Text);
        Assert.Contains("Sign Up", p.Text);

        var t = new Browser();
        int tid = NewMember(t, out string trial);
        // Plan type 5 is set in the database, and the member signs in again after the update. The
        // referral page then sends them to thankyou.aspx?type=trial.
        SiteFixture.Exec("update tblMember set intPlanType=5 where intMemberId=@m", ("@m", tid));
        SignIn(t, trial);
        Assert.Contains("thankyou.aspx?type=trial", t.Get("members_referral_layout.aspx").Url.ToString());
    }
}
