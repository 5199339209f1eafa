/*
 * Drives the car club and event pages end to end through a Browser, seeding rows with
 * SiteFixture.Scalar and Exec and then checking the returned HTML, the database and the image
 * files under the src folder. Static helpers build clubs, sign members and the admin in, and
 * replay WebForms postbacks: AutoPostBack list changes and LinkButton clicks are posted with an
 * __EVENTTARGET field. Most tests run in the same order: seed rows, load a page, post list changes
 * that refill the lists that depend on them, submit, and then assert the redirect URL, the labels
 * and the stored columns. Names carry random or time-based keys, so assertions match only the
 * current test's rows.
 */
using Xunit;

namespace Classic.Tests;

/// <summary>Car clubs (find, contact, submit, clubs admin) and events, driven through the pages.</summary>
[Collection("site")]
public class ClubsEventsTests
{
    /// <summary>A small valid PNG (8x6) for the picture uploads.</summary>
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAGCAIAAABxZ0isAAAAEklEQVR4nGP4z8CAFWEXpZMEADMoL9HswQX5AAAAAElFTkSuQmCC");

    /// <summary>
    /// The repository's src folder, where the site writes uploads to ClubImages and EventImages. It
    /// assumes the usual bin/config/framework output layout, where five levels up from the output
    /// folder is the repository root.
    /// </summary>
    static readonly string Src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));

    /// <summary>
    /// The "N" format gives 32 hex digits and this keeps the first 10, so Uniq("Kw") is "Kw"
    /// followed by 10 hex digits, 12 characters in all.
    /// </summary>
    static string Uniq(string prefix) => prefix + Guid.NewGuid().ToString("N")[..10];

    /// <summary>
    /// count(*) comes back as a boxed number, so it is converted to long for Assert.Equal against
    /// numeric literals.
    /// </summary>
    static long Count(string sql, params (string, object)[] args) => Convert.ToInt64(SiteFixture.Scalar(sql, args));

    /// <summary>
    /// last_insert_id() is MySQL's id from the latest insert on the connection. Appending it to the
    /// same command reads the id this insert generated. It relies on Scalar running both statements
    /// together.
    /// </summary>
    static int Insert(string sql, params (string, object)[] args)
        => Convert.ToInt32(SiteFixture.Scalar(sql + "; select last_insert_id()", args));

    /// <summary>
    /// The column name is pasted into the SQL, so only the tests' own constant names go here. Only
    /// the club id is a parameter. Convert.ToString turns both null and DBNull into "", which the
    /// image check after editing relies on.
    /// </summary>
    static string Col(string column, int club) => Convert.ToString(SiteFixture.Scalar($"select {column} from tblClub where intClub = @c", ("@c", club)));

    /// <summary>A club row: national (bType 1) or local, affiliated to a national club when given.</summary>
    static int NewClub(string name, bool national = false, int? affiliate = null, string email = null, bool featured = false)
        => Insert("insert into tblClub (vcClub, bType, intClubAffliateId, vcAffliation, vcEmail, vcCity, vcState, intCountry, dtFDate, dtTDate," +
                  " intNewsLetter, vcDues, vcAbout, vcImage, bFeatured, vcReferralCode) values (@n, @t, @a," +
                  " (select x.vcClub from tblClub x where x.intClub = @a), @e, 'Mobile', 'Alabama', 233, '1950', '1970', 2, '25', 'About us', '', @f, @r)",
            ("@n", name), ("@t", national), ("@a", (object)affiliate ?? DBNull.Value), ("@e", email ?? name + "@club.test"),
            ("@f", featured), ("@r", Uniq("R")));

    /// <summary>A new active member; signs the browser in (members.aspx, or the login page it is on) and returns the id.</summary>
    static int SignUp(out string user)
    {
        // "c" plus 12 hex digits gives a 13-character user name that is unique for each call.
        user = "c" + Guid.NewGuid().ToString("N")[..12];
        var b = new Browser();
        // This browser is thrown away after the registration post. A caller that needs a session
        // signs in again with the same password, as the contact test does on members.aspx.
        b.Post(b.Get("members_registration.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"),
            ("txtRPassword", "secret1"), ("txtFName", "Fn" + user), ("txtLName", "Ln"), ("txtEmail", user + "@example.test"),
            ("txtSAddress1", "1 Main St"), ("txtCity", "Springfield"), ("ddlState", "1"), ("txtZip", "12345"));
        // The id is read back from tblMember by user name instead of being parsed from the
        // registration response.
        return Convert.ToInt32(SiteFixture.Scalar("select intMemberId from tblMember where vcUsername = @u", ("@u", user)));
    }

    /// <summary>
    /// The returned Browser is the one that posted the login form, so callers make their valbeVo
    /// admin page requests with it.
    /// </summary>
    static Browser Admin()
    {
        var b = new Browser();
        b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        return b;
    }

    /// <summary>An AutoPostBack list's change, as its onchange does.</summary>
    static Page Change(Browser b, Page p, string id, string value) => b.Post(p, null, ("__EVENTTARGET", id), (id, value));

    /// <summary>The __doPostBack target of the first link whose name ends with the id (a LinkButton).</summary>
    static Page Click(Browser b, Page p, string id)
    {
        // An href such as javascript:__doPostBack('dgX$ctl01$lbtnTitle','') splits on single
        // quotes into the target at index 1. A target matches when it equals the id or ends with
        // "$" or ":" and the id. First throws when no link matches, and a page with several
        // matches uses the first.
        string target = p.Doc.QuerySelectorAll("a[href^='javascript:__doPostBack']").Select(a => a.GetAttribute("href")!.Split('\'')[1])
            .First(t => t == id || t.EndsWith("$" + id) || t.EndsWith(":" + id));
        // No button is named, so the server sees only the event target and raises the LinkButton's
        // click.
        return b.Post(p, null, ("__EVENTTARGET", target));
    }

    /// <summary>
    /// Looks up an option's value by its trimmed visible text. First throws when the text is
    /// missing, so each call also checks that the option is listed.
    /// </summary>
    static string Option(Page p, string select, string text) =>
        p.ById(select).QuerySelectorAll("option").First(o => o.TextContent.Trim() == text).GetAttribute("value");

    /// <summary>The fields every club form (submit_car_club, add_club, edit_club) requires.</summary>
    static (string, string)[] ClubFields(string name) => new[] {
        ("txtClubName", name), ("drpFound", "1961"), ("txtNoMembers", "40"), ("txtRestrictions", "None"), ("drpNewsLetter", "3"),
        ("txtDues", "30"), ("txtAbout", "We drive old cars"), ("txtCFirstName", "Ann"), ("txtCLastName", "Lee"),
        ("txtCEmail", name + "@club.test"), ("txtAddress1", "2 Oak St"), ("txtCity", "Mobile"), ("drpState", "1"),
        ("txtZipCode", "36601"), ("txtPhone", "555-0100"), ("txtWebsite", "http://club.test") };

    /// <summary>
    /// max(intClub) picks the newest row when several clubs share a name.
    /// </summary>
    static int ClubId(string name) => Convert.ToInt32(SiteFixture.Scalar("select max(intClub) from tblClub where vcClub = @n", ("@n", name)));

    // ------------------------------------------------------------------ find a club

    [Fact]
    public void A_visitor_finds_a_club_by_its_national_club_affiliate_and_keyword_and_opens_its_page()
    {
        // The key goes into the club, make and keyword search, so the search finds only this
        // test's club.
        string key = Uniq("Kw");
        int national = NewClub("Nat" + key, national: true);
        // featured: true is what puts the club on featured_clubs.aspx further down.
        int local = NewClub("Local " + key, affiliate: national, featured: true);
        int make = Insert("insert into tblMake (vcMake, intStatus) values (@m, 1)", ("@m", "Mk" + key));
        SiteFixture.Exec("insert into tblClubMake (intClub, intMake) values (@c, @m)", ("@c", local), ("@m", make));
        int member = SignUp(out string user);
        // A tblCommunity row with bProfile 1 ties the member to the club. That makes the member's
        // user name a link on the club page.
        SiteFixture.Exec("insert into tblCommunity (intMemberId, bProfile, intClub) values (@m, 1, @c)", ("@m", member), ("@c", local));

        var b = new Browser();
        var p = b.Get("car_clubs.aspx");
        // Choosing the national club posts back and refills drpAffiliates with its local clubs.
        // The local club appears there because NewClub stored the national id as its affiliate.
        p = Change(b, p, "drpClubs", national.ToString());
        Assert.Equal(local.ToString(), Option(p, "drpAffiliates", "Local " + key));
        // The search posts both the affiliate and the keyword, and lands on the results page with
        // type=inte.
        p = b.Post(p, "ibtnSearch", ("drpAffiliates", local.ToString()), ("txtKeySearch", key));
        Assert.EndsWith("clubs_search_result.aspx?type=inte", p.Url.PathAndQuery);
        // Single also checks that the club is listed exactly once.
        var link = p.Doc.QuerySelectorAll("a").Single(a => a.TextContent == "Local " + key);
        Assert.Contains("Mk" + key, p.Text);

        p = b.Get(link.GetAttribute("href"));
        Assert.Equal("Local " + key, p.ById("lblClubName").TextContent);
        Assert.Equal("Nat" + key, p.ById("hlnkAffiliate").TextContent);
        Assert.Equal("Mk" + key, p.ById("lblMake").TextContent);
        // The club has a make row but no tblClubModel rows, so the page shows "All Models".
        Assert.Equal("All Models", p.ById("lblModel").TextContent);
        // NewClub stores intNewsLetter 2, which the page shows as "Yes - Monthly". The founding
        // years 1950 and 1970 are joined into "1950 - 1970".
        Assert.Equal("Yes - Monthly", p.ById("lblNewsletter").TextContent);
        Assert.Equal("1950 - 1970", p.ById("lblYear").TextContent);
        Assert.Contains(p.Doc.QuerySelectorAll("a"), a => a.TextContent == user);

        p = b.Get("featured_clubs.aspx");
        Assert.Contains(p.Doc.QuerySelectorAll("a"), a => a.TextContent == "Local " + key);
        Assert.Contains("Car clubs", b.Get("1CAR_Clubs.aspx").Text);
    }

    [Fact]
    public void The_club_search_narrows_by_make_and_state_and_says_when_nothing_matches()
    {
        string key = Uniq("Kw");
        int club = NewClub("Club " + key);
        int make = Insert("insert into tblMake (vcMake, intStatus) values (@m, 1)", ("@m", "Mk" + key));
        int model = Insert("insert into tblModel (intMake, vcModel, intStatus) values (@m, @n, 1)", ("@m", make), ("@n", "Md" + key));
        SiteFixture.Exec("insert into tblClubMake (intClub, intMake) values (@c, @m)", ("@c", club), ("@m", make));

        var b = new Browser();
        var p = b.Get("car_clubs.aspx");
        // Before a country is chosen, the state list holds only its placeholder.
        Assert.Equal(new[] { "Select State" }, p.ById("drpState").QuerySelectorAll("option").Select(o => o.TextContent));
        // The make change posts back and fills drpModel with that make's active models.
        p = Change(b, p, "drpMake", make.ToString());
        Assert.Equal(model.ToString(), Option(p, "drpModel", "Md" + key));
        // The country change fills the state list. The state values are then read from the page
        // instead of being hard-coded.
        p = Change(b, p, "drpCountry", "233");
        string alabama = Option(p, "drpState", "Alabama");
        // The club was created in Alabama with the seeded make, so this search finds it.
        var found = b.Post(p, "ibtnSearch", ("drpMake", make.ToString()), ("drpState", alabama), ("txtKeySearch", key));
        Assert.Contains(found.Doc.QuerySelectorAll("a"), a => a.TextContent == "Club " + key);

        // The second search is posted from the same page p, with only the state changed to one
        // where no club exists.
        string alaska = Option(p, "drpState", "Alaska");
        var none = b.Post(p, "ibtnSearch", ("drpMake", make.ToString()), ("drpState", alaska), ("txtKeySearch", key));
        Assert.Equal("There are no matching results", none.ById("lblMsg").TextContent);
    }

    [Fact]
    public void The_club_page_sorts_its_members_by_user_name_both_ways()
    {
        int club = NewClub(Uniq("Sort"));
        int m1 = SignUp(out string u1), m2 = SignUp(out string u2);
        // The "a" and "b" prefixes fix the expected order whatever random hex each user name
        // holds.
        foreach (var (m, name) in new[] { (m1, "a" + u1), (m2, "b" + u2) })
        {
            SiteFixture.Exec("update tblMember set vcUsername = @n where intMemberId = @m", ("@n", name), ("@m", m));
            SiteFixture.Exec("insert into tblCommunity (intMemberId, bProfile, intClub) values (@m, 1, @c)", ("@m", m), ("@c", club));
        }
        var b = new Browser();
        var p = b.Get("view_car_club.aspx?clid=" + club);
        // Collects the member profile links in the members grid in their shown order.
        List<string> Names(Page q) => q.ById("dgFriends").QuerySelectorAll("a[href^='members_profile']").Select(a => a.TextContent).ToList();
        // The first click on the user name header sorts ascending.
        p = Click(b, p, "lbtnUserName");
        Assert.Equal(new[] { "a" + u1, "b" + u2 }, Names(p));
        // A second click on the same header reverses the order, so the page keeps the sort
        // direction between postbacks.
        p = Click(b, p, "lbtnUserName");
        Assert.Equal(new[] { "b" + u2, "a" + u1 }, Names(p));
    }

    // ------------------------------------------------------------------ contact a club

    [Fact]
    public void A_visitor_signs_in_from_the_club_page_and_mails_the_club()
    {
        string club = Uniq("Mail");
        // The club address is lower-cased here and in the mail check, so both use the same text.
        int id = NewClub(club, email: club.ToLower() + "@club.test");
        SignUp(out string user);

        var b = new Browser();
        // Pressing contact while signed out lands on the members.aspx login.
        var p = b.Post(b.Get("view_car_club.aspx?clid=" + id), "hlnkContactUs");
        Assert.Equal("/members.aspx", p.Url.AbsolutePath);
        // Signing in there carries on to contact_club.aspx for the same club, which shows the
        // club's name.
        p = b.Post(p, "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"));
        Assert.Equal("/contact_club.aspx", p.Url.AbsolutePath);
        Assert.Equal(club, p.ById("lblName").TextContent);

        string text = Uniq("Hello club ");
        p = b.Post(p, "ibtnSubmit", ("txtFName", "Fred"), ("txtSubject", "Joining " + club), ("txtMessage", text));
        // The thank-you page's type=ccl selects the club contact message.
        Assert.EndsWith("thankyou.aspx?type=ccl", p.Url.PathAndQuery);
        Assert.Contains("Your message has been sent to this Car Club successfully", p.Text);
        // Exactly one mail must match the club address, the member's address and this run's unique
        // message text.
        Assert.Single(SiteFixture.Mails(club.ToLower() + "@club.test", user + "@example.test", text));
    }

    // ------------------------------------------------------------------ submit a club

    [Fact]
    public void A_visitor_submits_a_club_with_a_listed_make_models_and_a_photo()
    {
        string key = Uniq("Sub");
        int make = Insert("insert into tblMake (vcMake, intStatus) values (@m, 1)", ("@m", "Mk" + key));
        int model = Insert("insert into tblModel (intMake, vcModel, intStatus) values (@m, @n, 1)", ("@m", make), ("@n", "Md" + key));
        string photo = key + ".png";

        var b = new Browser();
        var p = b.Get("submit_car_club.aspx");
        // The make change fills the lsbModels list box with the new model.
        p = Change(b, p, "drpMake", make.ToString());
        Assert.Equal(model.ToString(), Option(p, "lsbModels", "Md" + key));
        // PostFiles sends a multipart form with the PNG in fileUpload, next to the common club
        // fields, the make and the model.
        p = b.PostFiles(p, "ibtnSubmit", new() { ["fileUpload"] = (photo, Png) },
            ClubFields("Club " + key).Concat(new[] { ("drpMake", make.ToString()), ("lsbModels", model.ToString()) }).ToArray());
        Assert.EndsWith("thankyou.aspx?type=submitclub", p.Url.PathAndQuery);

        int club = ClubId("Club " + key);
        // The stored name is the upload's base name with _imgcrop before the extension, so
        // "SubXXXX.png" becomes "SubXXXX_imgcrop.png". The file is written to src/ClubImages.
        Assert.Equal(key + "_imgcrop.png", Col("vcImage", club));
        Assert.True(File.Exists(Path.Combine(Src, "ClubImages", key + "_imgcrop.png")));
        // The generated referral code is three capital letters followed by four digits.
        Assert.Matches("^[A-Z]{3}[0-9]{4}$", Col("vcReferralCode", club));
        // A listed make and model are saved as one tblClubMake row and one tblClubModel row.
        Assert.Equal(1, Count("select count(*) from tblClubMake where intClub = @c and intMake = @m", ("@c", club), ("@m", make)));
        Assert.Equal(1, Count("select count(*) from tblClubModel where intClub = @c and intModel = @m", ("@c", club), ("@m", model)));

        // the club page shows the photo (a thumbnail of the ClubPath picture)
        string thumb = b.Get("view_car_club.aspx?clid=" + club).ById("imgAbout").GetAttribute("src");
        // The thumbnail URL passes the club image path in its prof parameter.
        Assert.Contains("prof=ClubImages/" + key + "_imgcrop.png", thumb);
        // Fetching the thumbnail must return a body that is not empty.
        Assert.NotEmpty(b.Get(thumb).Html);
    }

    [Fact]
    public void A_club_with_a_make_not_listed_and_a_photo_is_saved()
    {
        string key = Uniq("Unl");
        var b = new Browser();
        // txtMake and txtModel take the place of the make list when the make is not listed.
        var p = b.PostFiles(b.Get("submit_car_club.aspx"), "ibtnSubmit", new() { ["fileUpload"] = (key + ".png", Png) },
            ClubFields("Club " + key).Concat(new[] { ("txtMake", "Tm" + key), ("txtModel", "Tmd" + key) }).ToArray());
        Assert.EndsWith("thankyou.aspx?type=submitclub", p.Url.PathAndQuery);
        int club = ClubId("Club " + key);
        Assert.Equal(key + "_imgcrop.png", Col("vcImage", club));
        // The typed make and model go to tblClubMakeModelNotListed under the new club, not to
        // tblClubMake.
        Assert.Equal("Tmd" + key, SiteFixture.Scalar("select vcModel from tblClubMakeModelNotListed where intClub = @c and vcMake = @m",
            ("@c", club), ("@m", "Tm" + key)));
    }

    [Fact]
    public void A_photo_uploaded_before_the_form_is_complete_is_shown_by_its_link_and_kept()
    {
        string key = Uniq("Pic");
        var b = new Browser();
        // No make is given, so the form is refused, but the uploaded photo is already stored.
        var p = b.PostFiles(b.Get("submit_car_club.aspx"), "ibtnSubmit", new() { ["fileUpload"] = (key + ".png", Png) }, ClubFields("Club " + key));
        Assert.Equal("Please select or enter Make", p.ById("lblMsg").TextContent);
        // The photo label holds a link whose onclick opens the viewer. Its first single-quoted
        // string is the viewer URL.
        string onclick = p.ById("lblcommPhoto").QuerySelector("a")!.GetAttribute("onclick");
        string url = onclick.Split('\'')[1];
        Assert.StartsWith("adminviewimage.aspx?imagecl=", url);
        var view = b.Get(url);
        string src = view.ById("imgView").GetAttribute("src");
        // The viewer shows the file under its upload name, without _imgcrop, and the file exists
        // on disk.
        Assert.StartsWith("ClubImages/", src);
        Assert.EndsWith("/" + key + ".png", src);
        Assert.True(File.Exists(Path.Combine(Src, "ClubImages", key + ".png")));

        // The resubmit sends no file. The photo kept from the first post is still saved for the
        // club, under its _imgcrop name.
        p = b.Post(p, "ibtnSubmit", ClubFields("Club " + key).Concat(new[] { ("txtMake", "Tm" + key), ("txtModel", "Tmd" + key) }).ToArray());
        Assert.EndsWith("thankyou.aspx?type=submitclub", p.Url.PathAndQuery);
        Assert.Equal(key + "_imgcrop.png", Col("vcImage", ClubId("Club " + key)));
    }

    // ------------------------------------------------------------------ clubs admin

    [Fact]
    public void The_admin_adds_a_club_and_finds_it_in_the_club_list()
    {
        string key = Uniq("Adm");
        int make = Insert("insert into tblMake (vcMake, intStatus) values (@m, 1)", ("@m", "Mk" + key));
        var b = Admin();
        var p = b.Get("valbeVo/add_club.aspx");
        // The make change is posted first, as in the site, before the add form is submitted.
        p = Change(b, p, "drpMake", make.ToString());
        p = b.PostFiles(p, "ibtnSubmit", new() { ["fileUpload"] = (key + ".png", Png) },
            ClubFields("Club " + key).Concat(new[] { ("drpMake", make.ToString()) }).ToArray());
        // A successful add redirects to the admin clubs list, which shows the success message and
        // the new club.
        Assert.EndsWith("valbeVo/clubs_list.aspx?type=submitclub", p.Url.PathAndQuery);
        Assert.Equal("Club Added Successfully", p.ById("lblMessage").TextContent);
        Assert.Contains(p.Doc.QuerySelectorAll("a"), a => a.TextContent == "Club " + key);
        int club = ClubId("Club " + key);
        Assert.Equal(key + "_imgcrop.png", Col("vcImage", club));
        Assert.True(File.Exists(Path.Combine(Src, "ClubImages", key + "_imgcrop.png")));
        Assert.Equal(1, Count("select count(*) from tblClubMake where intClub = @c and intMake = @m", ("@c", club), ("@m", make)));

        p = b.Get("valbeVo/view_club.aspx?clid=" + club);
        Assert.Equal("Club " + key, p.ById("lblClubName").TextContent);
        // The admin view is one folder down, so it points at the image with ../.
        Assert.Equal("../ClubImages/" + key + "_imgcrop.png", p.ById("imgAbout").GetAttribute("src"));
        // The cropped image is served by the site itself, not only present on disk.
        Assert.Equal(System.Net.HttpStatusCode.OK, b.Get("ClubImages/" + key + "_imgcrop.png").Status);

        // another club's photo of the same file name is saved beside the first, not over it
        p = Change(b, b.Get("valbeVo/add_club.aspx"), "drpMake", make.ToString());
        // This upload has the same file name as the first one, so a second file would collide with
        // it.
        b.PostFiles(p, "ibtnSubmit", new() { ["fileUpload"] = (key + ".png", Png) },
            ClubFields("Second " + key).Concat(new[] { ("drpMake", make.ToString()) }).ToArray());
        // The clash is solved with a "1_" prefix: "AdmXXXX.png" is stored as
        // "1_AdmXXXX_imgcrop.png", and the first club's file is kept.
        Assert.Equal("1_" + key + "_imgcrop.png", Col("vcImage", ClubId("Second " + key)));
        Assert.True(File.Exists(Path.Combine(Src, "ClubImages", "1_" + key + "_imgcrop.png")));
    }

    [Fact]
    public void The_admin_features_edits_views_and_deletes_a_club()
    {
        string key = Uniq("Ed");
        int old = Insert("insert into tblMake (vcMake, intStatus) values (@m, 1)", ("@m", "Old" + key));
        int make = Insert("insert into tblMake (vcMake, intStatus) values (@m, 1)", ("@m", "Mk" + key));
        int other = NewClub("Other " + key);
        int club = NewClub("Club " + key);
        // MySQL's if() gives the other club an image of 'other.png' and leaves this club's image
        // null.
        SiteFixture.Exec("update tblClub set vcImage = if(intClub = @o, 'other.png', null) where intClub in (@o, @c)", ("@o", other), ("@c", club));
        SiteFixture.Exec("insert into tblClubMake (intClub, intMake) values (@c, @m)", ("@c", club), ("@m", old));
        var b = Admin();

        var p = b.Get("valbeVo/clubs_list.aspx");
        // Row 2 is the first data row after the grid header. Its first cell is this club's id,
        // since it was inserted last.
        Assert.Equal(club.ToString(), p.ById("dgClubs").QuerySelector("tr:nth-child(2) td")!.TextContent);
        // Featuring from the list sets bFeatured, which reads back as "True" through
        // Convert.ToString.
        p = b.Post(p, "ibtnFeatured");
        Assert.Equal("Club Updated Successfully", p.ById("lblMessage").TextContent);
        Assert.Equal("True", Col("bFeatured", club));

        // Opening the other club's edit page first lets the later image check show that its
        // 'other.png' is not carried over to this club.
        b.Get("valbeVo/edit_club.aspx?clid=" + other);
        p = b.Get("valbeVo/edit_club.aspx?clid=" + club);
        Assert.Equal("Club " + key, p.ById("txtClubName").GetAttribute("value"));
        // The edit page preselects the club's current make.
        Assert.Equal(old.ToString(), p.ById("drpMake").QuerySelector("option[selected]")!.GetAttribute("value"));
        p = Change(b, p, "drpMake", make.ToString());
        // The submit renames the club and switches the make, and then redirects to the list with
        // type=updateClub and nav=CLM.
        p = b.Post(p, "ibtnSubmit", ClubFields("Renamed " + key).Concat(new[] { ("drpMake", make.ToString()) }).ToArray());
        Assert.EndsWith("valbeVo/clubs_list.aspx?type=updateClub&nav=CLM", p.Url.PathAndQuery);
        Assert.Equal("Club Profile Updated Successfully", p.ById("lblMessage").TextContent);
        Assert.Equal("Renamed " + key, Col("vcClub", club));
        Assert.Equal("", Col("vcImage", club));   // not the club opened before
        // group_concat returns just the new make id, so the old tblClubMake row was replaced and
        // not kept beside it.
        Assert.Equal(make.ToString(), Convert.ToString(SiteFixture.Scalar("select group_concat(intMake) from tblClubMake where intClub = @c", ("@c", club))));

        p = b.Get("valbeVo/view_club.aspx?clid=" + club);
        Assert.Equal("Renamed " + key, p.ById("lblClubName").TextContent);
        Assert.Equal("Mk" + key, p.ById("lblMake").TextContent);

        // Deleting from the list keeps the row and sets its intStatus to 3.
        p = b.Post(b.Get("valbeVo/clubs_list.aspx"), "ibtnDelete");
        Assert.Equal("Club Deleted Successfully", p.ById("lblMessage").TextContent);
        Assert.Equal("3", Col("intStatus", club));
    }

    // ------------------------------------------------------------------ events

    [Fact]
    public void A_visitor_submits_an_event_and_finds_it_in_the_calendar_by_year_month_and_state()
    {
        string title = Uniq("Show");
        // Next year's dates put the event in the future. The calendar search below uses that year
        // and June.
        int year = DateTime.Now.Year + 1;
        var b = new Browser();
        var p = b.Get("events_calendar.aspx?type=1");
        // The year list includes the current year.
        Assert.Contains(DateTime.Now.Year.ToString(), p.ById("ddlYear").QuerySelectorAll("option").Select(o => o.TextContent));
        // The calendar's submit button leads to submit_event.aspx.
        p = b.Post(p, "ibtnSubmit");
        Assert.Equal("/submit_event.aspx", p.Url.AbsolutePath);
        // The event picture goes in the "file" field.
        p = b.PostFiles(p, "ibtnSubmit", new() { ["file"] = (title + ".png", Png) },
            ("txtTitle", title), ("drpType", "1"), ("txtSDate", $"{year}-06-01"), ("txtEdate", $"{year}-06-02"), ("txtVaddress", "1 Fair Rd"),
            ("txtVCity", "Mobile"), ("ddlState", "1"), ("txtZipCode", "36601"), ("txtDescription", "Old cars"), ("txtCPerson", "Bo"),
            ("txtEmail", "bo@event.test"), ("txtPhone", "555-0100"));
        Assert.EndsWith("thankyou.aspx?type=addEvent", p.Url.PathAndQuery);
        string image = Convert.ToString(SiteFixture.Scalar("select vcVenueImage from tblEvents where vcTitle = @t", ("@t", title)));
        // The event image is renamed with _imgcrop like club photos, and the file is in
        // src/EventImages.
        Assert.EndsWith("_imgcrop.png", image);
        Assert.True(File.Exists(Path.Combine(Src, "EventImages", image)));

        p = b.Get("events_calendar.aspx?type=1");
        // Filtering by the event's year, June and state 1 must list the event exactly once.
        p = b.Post(p, "ibtnGo", ("ddlYear", year.ToString()), ("ddlMonth", "6"), ("ddlState", "1"));
        var link = p.ById("dgEvents").QuerySelectorAll("a").Single(a => a.TextContent == title);
        p = b.Get(link.GetAttribute("href"));
        Assert.Equal(title, p.ById("lblEventName").TextContent);
        // Event type 1, as submitted, is shown as "Cruise In".
        Assert.Equal("Cruise In", p.ById("lblEventType").TextContent);
        Assert.Equal("Alabama", p.ById("lblState").TextContent);
        // The details page points its picture at the stored image name.
        Assert.EndsWith(image, p.ById("imgEvent").GetAttribute("src"));
    }

    [Fact]
    public void The_calendar_sorts_by_title_and_an_event_without_a_picture_is_refused_with_a_message()
    {
        // newer runs sort first, so this run's two events head the first page
        string t = "0" + (long.MaxValue - DateTime.UtcNow.Ticks).ToString("D19");
        // "b" is inserted before "a", so the expected order comes from sorting by title, not from
        // insert order. A later run has more ticks and so a smaller zero-padded number in its
        // titles.
        foreach (var name in new[] { t + "b", t + "a" })
            SiteFixture.Exec("insert into tblEvents (vcTitle, intType, dtStartDate, dtEndDate, vcVenueCity, intStateID, intStatus) values" +
                             " (@t, 3, now(), now() + interval 30 day, 'Mobile', 1, 1)", ("@t", name));
        var b = new Browser();
        // The search uses type 3 and the current year, which match the two seeded events.
        var p = b.Post(b.Get("events_calendar.aspx?type=3"), "ibtnGo", ("drpType", "3"), ("ddlYear", DateTime.Now.Year.ToString()));
        // Clicking the title header sorts by title ascending, and the first two titles are this
        // run's.
        p = Click(b, p, "lbtnTitle");
        var titles = p.ById("dgEvents").QuerySelectorAll("a[href^='event_details']").Select(a => a.TextContent).Take(2).ToList();
        Assert.Equal(new[] { t + "a", t + "b" }, titles);

        string title = Uniq("NoPic");
        // An otherwise complete form without a file is refused with a message, and no tblEvents
        // row is written.
        p = b.Post(b.Get("submit_event.aspx"), "ibtnSubmit",
            ("txtTitle", title), ("drpType", "1"), ("txtSDate", "2030-01-01"), ("txtEdate", "2030-01-02"), ("txtVaddress", "1 Fair Rd"),
            ("txtVCity", "Mobile"), ("ddlState", "1"), ("txtZipCode", "36601"), ("txtDescription", "Old cars"), ("txtCPerson", "Bo"),
            ("txtEmail", "bo@event.test"), ("txtPhone", "555-0100"));
        Assert.Contains("Please select a picture of the event", p.Text);
        Assert.Equal(0, Count("select count(*) from tblEvents where vcTitle = @t", ("@t", title)));
        // no state picked and a date that is not one: the validators refuse them
        p = b.PostFiles(b.Get("submit_event.aspx"), "ibtnSubmit", new() { ["file"] = (title + ".png", Png) },
            ("txtTitle", title), ("drpType", "1"), ("txtSDate", "someday"), ("txtEdate", "2030-01-02"), ("txtVaddress", "1 Fair Rd"),
            ("txtVCity", "Mobile"), ("ddlState", "Select..."), ("txtZipCode", "36601"), ("txtDescription", "Old cars"), ("txtCPerson", "Bo"),
            ("txtEmail", "bo@event.test"), ("txtPhone", "555-0100"));
        // The two validator messages come back together from a single post.
        Assert.Contains("Please select the state", p.Text);
        Assert.Contains("Please enter a valid start date", p.Text);
        // No row is written, even though a picture was sent this time.
        Assert.Equal(0, Count("select count(*) from tblEvents where vcTitle = @t", ("@t", title)));

        // Submitting edit_event.aspx with no fields filled leads to its confirmation page.
        p = b.Post(b.Get("edit_event.aspx"), "ibtnSubmit");
        Assert.Equal("/edit_event_confirmation.aspx", p.Url.AbsolutePath);
    }
}
