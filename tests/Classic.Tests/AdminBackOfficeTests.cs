/*
 * Drives the admin back office end to end through a simulated browser. Each test signs in through
 * the login form, walks the list, add, edit and delete pages by posting their forms, and then
 * checks both the page text and the database rows through SiteFixture queries. Names come from
 * Uniq so that reruns and other tests in the shared site collection do not collide. Rows a test
 * needs beforehand are inserted with SQL, and NewId returns their generated ids. Row, In, Control
 * and Link find a grid row and the posted names of its buttons and links, so a test can click a
 * row's edit or delete without knowing the grid's generated control prefix.
 */
using AngleSharp.Dom;
using Xunit;

namespace Classic.Tests;

/// <summary>The admin back office (admins, makes, models, categories, business categories,
/// plan prices, coupons, the member and dealer grids, password recovery, the login report).</summary>
[Collection("site")]
public class AdminBackOfficeTests
{
    // A 1x1 PNG, for the photo inputs.
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==");
    // An empty file input, as a browser sends it (a part with filename="").
    static readonly (string, byte[]) NoFile = ("", Array.Empty<byte>());

    /// <summary>
    /// Returns a new browser after posting the login form, using the default admin credentials
    /// unless others are given. It does not check that the login worked, so callers that need proof
    /// read the .CLASSICAUTH cookie, as the admin tests do after adding or editing an account.
    /// </summary>
    static Browser SignedInAdmin(string user = "admin", string password = "admin123")
    {
        var b = new Browser();
        // The login page is fetched first because Post submits the form of a page it is given.
        var page = b.Get("login.aspx");
        b.Post(page, "ibtnLogin", ("txtUserName", user), ("txtPassword", password));
        return b;
    }

    /// <summary>
    /// Appends the first eight hex digits of a new GUID; the "N" format has no dashes. For example,
    /// "ad" becomes a ten-character name: ad followed by eight hex digits.
    /// </summary>
    static string Uniq(string prefix) => prefix + Guid.NewGuid().ToString("N")[..8];

    static object Scalar(string sql, params (string, object)[] args) => SiteFixture.Scalar(sql, args);

    /// <summary>The innermost table row whose text holds the given text.</summary>
    static IElement Row(Page p, string text) =>
        p.Doc.QuerySelectorAll("tr").LastOrDefault(r => r.TextContent.Contains(text));

    /// <summary>The posted name of the control in the row with the given id (Mono names it grid$ctlNN$id).</summary>
    static string In(IElement row, string id) => Control(row, id).GetAttribute("name");

    /// <summary>
    /// Matches a name attribute that ends in '$' plus the id, so the grid's per-row prefix is
    /// ignored. The '!' only silences the compiler: if no control matches, the caller gets a null
    /// reference.
    /// </summary>
    static IElement Control(IElement row, string id) => row.QuerySelector($"[name$='${id}']")!;

    /// <summary>
    /// Prefixes the row's relative href with valbeVo/ so it can be fetched from the site root. The
    /// href match is a case-sensitive substring test, which is why callers pass names such as
    /// edit_Make with the page's own casing.
    /// </summary>
    static string Link(IElement row, string page) =>
        "valbeVo/" + row.QuerySelector($"a[href*='{page}']")!.GetAttribute("href");

    /// <summary>
    /// Reads the option that carries the selected attribute in the served HTML, or null if none
    /// does. This reflects what the server rendered, not a browser's fallback to the first option.
    /// </summary>
    static string Selected(Page p, string id) =>
        p.ById(id).QuerySelector("option[selected]")?.GetAttribute("value");

    /// <summary>
    /// Finds an option by its trimmed visible text and returns its value, so a test can pick a
    /// state or make by name without knowing its id. First throws if no option matches.
    /// </summary>
    static string OptionValue(Page p, string id, string text) =>
        p.ById(id).QuerySelectorAll("option").First(o => o.TextContent.Trim() == text).GetAttribute("value");

    /// <summary>
    /// Runs the insert and last_insert_id() as one command, so the id comes from the same session.
    /// The result is converted to long whatever integer type the driver returns.
    /// </summary>
    static long NewId(string sql, params (string, object)[] args) =>
        Convert.ToInt64(Scalar(sql + "; select last_insert_id()", args));

    // ------------------------------------------------------------------ admins
    [Fact]
    public void An_admin_adds_edits_and_deletes_an_admin()
    {
        var b = SignedInAdmin();
        string name = Uniq("ad"), mail = name + "@a.test";
        var page = b.Get("valbeVo/admin_list.aspx");
        // Follows the add link that the list page offers rather than a fixed URL, so the list's
        // link is tested as well.
        page = b.Get("valbeVo/" + page.Doc.QuerySelector("a[href*='add_admin']")!.GetAttribute("href"));
        page = b.Post(page, "ibtnSubmit", ("txtUserName", name), ("txtPassword", "secret1"),
            ("txtConfirmPassword", "secret1"), ("txtEmail", mail));
        Assert.EndsWith("/valbeVo/admin_list.aspx", page.Url.AbsolutePath);
        Assert.Contains("Admin User Added Successfully", page.Text);
        // The stored password must not contain the plain text. Signing in afresh with the plain
        // password then proves that the stored form still verifies.
        Assert.DoesNotContain("secret1", (string)Scalar("select vcPassword from tblAdmin where vcUsername=@u", ("@u", name)));
        Assert.NotNull(SignedInAdmin(name, "secret1").Cookie(".CLASSICAUTH"));

        page = b.Get(Link(Row(page, name), "edit_admin"));
        Assert.Equal(mail, page.ById("txtEmail").GetAttribute("value"));
        string mail2 = name + "@b.test";
        page = b.Post(page, "ibtnSubmit", ("txtEmail", mail2));   // no new password: the old one stays
        Assert.Contains("Admin User Updated Successfully", page.Text);
        Assert.Equal(mail2, Scalar("select vcEmail from tblAdmin where vcUsername=@u", ("@u", name)));
        // Signing in with the original password again shows that the email-only edit left the
        // password untouched.
        Assert.NotNull(SignedInAdmin(name, "secret1").Cookie(".CLASSICAUTH"));

        var row = Row(page, name);
        // The delete button's onclick holds a confirm() prompt. The post below names the button
        // directly, so the prompt is checked only as markup.
        Assert.Contains("confirm(", Control(row, "ibtnDelete").GetAttribute("onclick"));
        page = b.Post(page, In(row, "ibtnDelete"));
        Assert.Contains("Admin User Deleted Successfully", page.Text);
        // Admins are removed outright, so both the grid row and the table row are gone. Makes and
        // models below are only marked with status 0.
        Assert.Null(Row(page, name));
        Assert.Equal(0L, Scalar("select count(*) from tblAdmin where vcUsername=@u", ("@u", name)));
    }

    [Fact]
    public void A_taken_user_name_or_e_mail_or_a_short_password_is_refused_with_the_page_message()
    {
        var b = SignedInAdmin();
        // Two admins are seeded: one whose name and e-mail the add form must refuse, and one whose
        // edit form then tries to take the first admin's name.
        string taken = Uniq("ad"), other = Uniq("ad");
        SiteFixture.Exec("insert into tblAdmin (vcUsername, vcPassword, vcEmail) values (@u, 'secret1', @e)",
            ("@u", taken), ("@e", taken + "@a.test"));
        long otherId = NewId("insert into tblAdmin (vcUsername, vcPassword, vcEmail) values (@u, 'secret1', @e)",
            ("@u", other), ("@e", other + "@a.test"));

        // The three refused posts below all start from this same page object, so no refused post
        // carries its state into the next.
        var page = b.Get("valbeVo/add_admin.aspx");
        var sent = b.Post(page, "ibtnSubmit", ("txtUserName", taken), ("txtPassword", "secret1"),
            ("txtConfirmPassword", "secret1"), ("txtEmail", Uniq("x") + "@a.test"));
        Assert.Contains("User Name already exist.", sent.Text);
        string fresh = Uniq("ad");
        // A fresh name combined with the taken e-mail tests the e-mail check on its own, apart
        // from the name check.
        sent = b.Post(page, "ibtnSubmit", ("txtUserName", fresh), ("txtPassword", "secret1"),
            ("txtConfirmPassword", "secret1"), ("txtEmail", taken + "@a.test"));
        Assert.Contains("E-mail already exist.", sent.Text);
        // Five characters is below the lower bound of six that the page's message states.
        sent = b.Post(page, "ibtnSubmit", ("txtUserName", fresh), ("txtPassword", "short"),
            ("txtConfirmPassword", "short"), ("txtEmail", fresh + "@a.test"));
        Assert.Contains("Password Between 6 to 12 charecters.", sent.Text);
        // None of the three refused posts may have created the fresh user.
        Assert.Equal(0L, Scalar("select count(*) from tblAdmin where vcUsername=@u", ("@u", fresh)));

        page = b.Get("valbeVo/edit_admin.aspx?id=" + otherId);
        // Only the user name is overridden; the rest of the edit form goes as the page rendered
        // it.
        sent = b.Post(page, "ibtnSubmit", ("txtUserName", taken));
        Assert.Contains("Username already exist.", sent.Text);
        // The row keeps its old name, so the refusal came before any update.
        Assert.Equal(other, Scalar("select vcUsername from tblAdmin where intAdmin=@i", ("@i", otherId)));
    }

    // ------------------------------------------------------------------ makes
    [Fact]
    public void An_admin_adds_renames_and_deletes_a_make_and_a_taken_name_is_refused()
    {
        var b = SignedInAdmin();
        string make = Uniq("Mk");
        var page = b.Get("valbeVo/add_make.aspx");
        // A successful add redirects to makes_list.aspx, which shows the message and the new row
        // together.
        page = b.Post(page, "ibtnSubmit", ("txtMake", make));
        Assert.EndsWith("/valbeVo/makes_list.aspx", page.Url.AbsolutePath);
        Assert.Contains("Make Added Successfully", page.Text);
        Assert.NotNull(Row(page, make));

        // A second add with the same name is refused and the count stays at one, so the duplicate
        // check runs before the insert.
        var again = b.Post(b.Get("valbeVo/add_make.aspx"), "ibtnSubmit", ("txtMake", make));
        Assert.Contains("Make Already Exists", again.Text);
        Assert.Equal(1L, Scalar("select count(*) from tblMake where vcMake=@m", ("@m", make)));

        page = b.Get(Link(Row(page, make), "edit_Make"));
        Assert.Equal(make, page.ById("txtMake").GetAttribute("value"));
        string renamed = make + "R";
        page = b.Post(page, "ibtnSubmit", ("txtMake", renamed));
        Assert.Contains("Make Updated Successfully", page.Text);
        var row = Row(page, renamed);
        // The first cell of the grid row holds the make's id, which the database checks below use.
        string id = row.Children[0].TextContent.Trim();
        Assert.Equal(renamed, Scalar("select vcMake from tblMake where intMake=@i", ("@i", id)));

        page = b.Post(page, In(row, "ibtnDelete"));
        Assert.Contains("Make Deleted Successfully", page.Text);
        Assert.Null(Row(page, renamed));
        // Delete only sets intStatus to 0, so the id still finds the row here even though the grid
        // no longer shows it.
        Assert.Equal(0, Convert.ToInt32(Scalar("select intStatus from tblMake where intMake=@i", ("@i", id))));
    }

    // ------------------------------------------------------------------ models
    [Fact]
    public void An_admin_adds_moves_and_deletes_a_model_and_a_taken_name_is_refused()
    {
        var b = SignedInAdmin();
        string make1 = Uniq("Mk"), make2 = Uniq("Mk"), model = Uniq("Md");
        // Two makes are seeded so that the edit can move the model from the first to the second.
        long m1 = NewId("insert into tblMake (vcMake) values (@m)", ("@m", make1));
        long m2 = NewId("insert into tblMake (vcMake) values (@m)", ("@m", make2));

        var page = b.Get("valbeVo/add_model.aspx");
        // The add form's make drop-down lists the new make under its database id.
        Assert.Equal(m1.ToString(), OptionValue(page, "drpMake", make1));
        page = b.Post(page, "ibtnSubmit", ("drpMake", m1.ToString()), ("txtModel", model));
        Assert.EndsWith("/valbeVo/models_list.aspx", page.Url.AbsolutePath);
        Assert.Contains("Model Added Successfully", page.Text);
        Assert.Contains(make1, Row(page, model).TextContent);

        // The same model name under the other make is still refused, so model names must be unique
        // across all makes, not per make.
        var again = b.Post(b.Get("valbeVo/add_model.aspx"), "ibtnSubmit", ("drpMake", m2.ToString()), ("txtModel", model));
        Assert.Contains("Model Alredady Exists", again.Text);

        page = b.Get(Link(Row(page, model), "edit_model"));
        // The edit form preselects the model's current make.
        Assert.Equal(m1.ToString(), Selected(page, "drpMake"));
        Assert.Equal(model, page.ById("txtModel").GetAttribute("value"));
        page = b.Post(page, "ibtnSubmit", ("drpMake", m2.ToString()), ("txtModel", model + "R"));
        Assert.Contains("Model Updated Successfully", page.Text);
        var row = Row(page, model + "R");
        Assert.Contains(make2, row.TextContent);
        string id = row.Children[0].TextContent.Trim();
        // Reading intMake confirms the move in the table itself, not only in the grid text.
        Assert.Equal(m2, Convert.ToInt64(Scalar("select intMake from tblModel where intModel=@i", ("@i", id))));

        page = b.Post(page, In(row, "ibtnDelete"));
        Assert.Contains("Model Deleted Successfully", page.Text);
        // Like makes, a deleted model stays in the table with intStatus 0.
        Assert.Equal(0, Convert.ToInt32(Scalar("select intStatus from tblModel where intModel=@i", ("@i", id))));
    }

    // ------------------------------------------------------------------ categories
    [Fact]
    public void An_admin_adds_a_category_with_its_image_finds_edits_and_deletes_it()
    {
        var b = SignedInAdmin();
        string cat = Uniq("Ct");
        var page = b.Get("valbeVo/add_category.aspx");
        // PostFiles sends a multipart form. The dictionary maps each file input's name to a (file
        // name, bytes) pair, and the tuples after it are plain fields.
        page = b.PostFiles(page, "ibtnAdd", new() { ["imgPhoto"] = ("car.png", Png) },
            ("ddlType", "2"), ("txtCategoryName", cat));
        Assert.EndsWith("/valbeVo/categories_list.aspx", page.Url.AbsolutePath);
        Assert.Contains("Category added Successfully", page.Text);
        string image = (string)Scalar("select vcImage from tblCategory where vcCategory=@c", ("@c", cat));
        // The stored name ends with the upload's stem plus _imgcrop and the extension. For
        // example, car.png is stored under a name ending in car_imgcrop.png.
        Assert.EndsWith("car_imgcrop.png", image);
        // Climbs five folders from the test binaries to the repository root, where the saved image
        // is looked for under src/CategoryImages.
        var repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        Assert.True(File.Exists(Path.Combine(repo, "src/CategoryImages", image)));
        // another category's car.png in the same minute gets a file of its own
        string cat2 = Uniq("Ct");
        b.PostFiles(b.Get("valbeVo/add_category.aspx"), "ibtnAdd", new() { ["imgPhoto"] = ("car.png", Png) },
            ("ddlType", "2"), ("txtCategoryName", cat2));
        // A second upload of car.png must get a different stored name, so that uploads sharing a
        // file name cannot overwrite each other.
        Assert.NotEqual(image, Scalar("select vcImage from tblCategory where vcCategory=@c", ("@c", cat2)));

        // Drops the two-letter prefix and searches by the eight hex digits alone, so the search
        // must match on a substring. The unique digits make exactly one row match.
        page = b.Post(page, "ibtnSearch", ("txtSearch", cat[2..]));
        // Counting delete buttons counts data rows, because header and pager rows have none.
        Assert.Single(page.ById("dgCategories").QuerySelectorAll("[name$=ibtnDelete]"));
        var row = Row(page, cat);
        Assert.Contains("confirm(", Control(row, "ibtnDelete").GetAttribute("onclick"));

        page = b.Get(Link(row, "edit_category"));
        Assert.Equal("2", Selected(page, "ddlType"));
        // The edit page shows the current image's file name in a label.
        Assert.Equal(image, page.ById("lblImage").TextContent);
        // NoFile sends an empty file part, as a browser does with nothing chosen. The checks below
        // confirm that only the type and name change and the old image name stays.
        page = b.PostFiles(page, "ibtnEdit", new() { ["imgPhoto"] = NoFile }, ("ddlType", "1"), ("txtCategoryName", cat + "R"));
        Assert.Contains("Category updated Successfully", page.Text);
        Assert.Equal(1, Convert.ToInt32(Scalar("select intType from tblCategory where vcCategory=@c", ("@c", cat + "R"))));
        Assert.Equal(image, Scalar("select vcImage from tblCategory where vcCategory=@c", ("@c", cat + "R")));

        page = b.Post(page, In(Row(page, cat + "R"), "ibtnDelete"));
        Assert.Contains("Category deleted successfully", page.Text);
        // A deleted category keeps its row, now with intStatus 0.
        Assert.Equal(0, Convert.ToInt32(Scalar("select intStatus from tblCategory where vcCategory=@c", ("@c", cat + "R"))));
    }

    // ------------------------------------------------------------------ business categories
    [Fact]
    public void An_admin_adds_renames_and_deletes_a_business_category()
    {
        var b = SignedInAdmin();
        string cat = Uniq("Bc");
        var page = b.Get("valbeVo/add_business_category.aspx");
        // Business categories are added without an image, so a plain Post is enough.
        page = b.Post(page, "ibtnAdd", ("txtCategoryName", cat));
        Assert.EndsWith("/valbeVo/businesscategories_list.aspx", page.Url.AbsolutePath);
        Assert.Contains("Business Category added Successfully", page.Text);

        // The edit link is matched with its exact casing, edit_Business_category.
        page = b.Get(Link(Row(page, cat), "edit_Business_category"));
        Assert.Equal(cat, page.ById("txtCategoryName").GetAttribute("value"));
        page = b.Post(page, "ibtnEdit", ("txtCategoryName", cat + "R"));
        Assert.Contains("Business Category updated Successfully", page.Text);
        var row = Row(page, cat + "R");
        // The first cell holds the business category's id, which is used for the status check
        // after deletion.
        string id = row.Children[0].TextContent.Trim();

        page = b.Post(page, In(row, "ibtnDelete"));
        Assert.Contains("Business Category deleted successfully", page.Text);
        // Like makes, a deleted business category stays in the table with intStatus 0.
        Assert.Equal(0, Convert.ToInt32(Scalar("select intStatus from tblBusinessCategory where intBusinessId=@i", ("@i", id))));
    }

    // ------------------------------------------------------------------ plan prices
    [Fact]
    public void An_admin_changes_a_plan_price_and_a_price_that_is_no_number_is_refused()
    {
        var b = SignedInAdmin();
        // Plan 3's price is saved here and written back in finally, so the shared plan table is
        // restored even if an assertion fails. The checks below show that plan 3 is the row listed
        // as Basic Listing.
        object old = Scalar("select mPrice from tblAdPlan where intAdPlan=3");
        try
        {
            var page = b.Get("valbeVo/plans_list.aspx");
            page = b.Get(Link(Row(page, "Basic Listing"), "edit_plan"));
            Assert.Equal("Basic Listing (1 photo)", page.ById("lblName").TextContent);
            // A non-numeric price is refused with the page's message. The next post starts again
            // from the unchanged edit page.
            var bad = b.Post(page, "ibtnEdit", ("txtPrice", "abc"));
            Assert.Contains("Please enter a valid price", bad.Text);
            page = b.Post(page, "ibtnEdit", ("txtPrice", "21.50"));
            Assert.EndsWith("/valbeVo/plans_list.aspx", page.Url.AbsolutePath);
            Assert.Contains("Price updated Successfully", page.Text);
            // 21.50 is read back as a decimal, and the list shows it with two decimals.
            Assert.Equal(21.50m, Convert.ToDecimal(Scalar("select mPrice from tblAdPlan where intAdPlan=3")));
            Assert.Contains("21.50", Row(page, "Basic Listing").TextContent);
        }
        finally { SiteFixture.Exec("update tblAdPlan set mPrice=@p where intAdPlan=3", ("@p", old)); }
    }

    // ------------------------------------------------------------------ coupons
    [Fact]
    public void The_coupon_list_answers_where_the_upload_points_and_deletes_a_coupon()
    {
        var b = SignedInAdmin();
        string code = Uniq("CP");
        // The coupon is seeded with value 15 and an expiry 30 days ahead of the database clock.
        SiteFixture.Exec("insert into tblCouponCode (vcCouponCode, smValue, dtExpDate) values (@c, 15, now() + interval 30 day)",
            ("@c", code));
        // The list reads the status query value: status=some gets the unwanted-data message, while
        // status=all shows the upload-success message.
        Assert.Contains("except unwanted data", b.Get("valbeVo/CouponCodes_list.aspx?status=some&nav=CCM").Text);
        var page = b.Get("valbeVo/CouponCodes_list.aspx?status=all&nav=CCM");
        Assert.Contains("Coupons uploaded Successfully", page.Text);
        var row = Row(page, code);
        // The value 15 is shown with two decimals.
        Assert.Contains("15.00", row.TextContent);

        page = b.Post(page, In(row, "ibtnDelete"));
        Assert.Contains("Coupon deleted successfully", page.Text);
        Assert.Null(Row(page, code));
        // A deleted coupon leaves the grid but keeps its row, with intStatus 0.
        Assert.Equal(0, Convert.ToInt32(Scalar("select intStatus from tblCouponCode where vcCouponCode=@c", ("@c", code))));
    }

    // ------------------------------------------------------------------ members and dealers
    static Page FillAccount(Browser b, Page page, string click, string user, params (string, string)[] more)
    {
        // Fills every field the account form requires with fixed values and an e-mail built from
        // the user name, so the e-mail is as unique as the name. The state value is looked up by
        // its text on the given page. Pairs passed in more are appended after these defaults; the
        // dealer test uses this to add a plan.
        var values = new List<(string, string)>
        {
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"), ("txtFName", "Ann"),
            ("txtLName", "Lee"), ("txtEmail", user + "@m.test"), ("txtSAddress1", "1 Main St"), ("txtCity", "Nashville"),
            ("ddlState", OptionValue(page, "ddlState", "Tennessee")), ("txtZip", "37201")
        };
        values.AddRange(more);
        // click names the submitting button, which decides whether the page continues to a profile
        // step or finishes.
        return b.Post(page, click, values.ToArray());
    }

    [Fact]
    public void An_admin_adds_a_member_with_a_community_profile_then_edits_activates_and_deletes_it()
    {
        var b = SignedInAdmin();
        // A category, a make with one model and a business category are seeded so the community
        // and business steps have options to choose.
        string user = Uniq("mb"), cat = Uniq("Ct"), make = Uniq("Mk"), model = Uniq("Md"), biz = Uniq("Bc");
        long catId = NewId("insert into tblCategory (vcCategory, intType) values (@c, 1)", ("@c", cat));
        long makeId = NewId("insert into tblMake (vcMake) values (@m)", ("@m", make));
        long modelId = NewId("insert into tblModel (intMake, vcModel) values (@k, @m)", ("@k", makeId), ("@m", model));
        long bizId = NewId("insert into tblBusinessCategory (vcName) values (@n)", ("@n", biz));

        var page = b.Get("valbeVo/members.aspx");
        page = b.Get("valbeVo/" + page.Doc.QuerySelector("a[href*='add_member']")!.GetAttribute("href"));
        // ibtnYesContinue creates the account and moves on to the second page, with type=member in
        // the query, where the community profile is entered.
        page = FillAccount(b, page, "ibtnYesContinue", user);
        Assert.EndsWith("/valbeVo/add_member_page2.aspx", page.Url.AbsolutePath);
        Assert.Equal("?nav=UML&type=member", page.Url.Query);
        // The member row already exists after the first page, so its id is read before the profile
        // is posted.
        long id = Convert.ToInt64(Scalar("select intMemberId from tblMember where vcUsername=@u", ("@u", user)));

        // Both file inputs go with every post; busiPhoto is sent empty.
        var photos = new Dictionary<string, (string, byte[])> { ["commPhoto"] = ("me.png", Png), ["busiPhoto"] = NoFile };
        // A null button with __EVENTTARGET set to ddlMake imitates the drop-down's auto postback,
        // which fills lstModel with the make's models. The community photo goes along with this
        // postback.
        page = b.PostFiles(page, null, photos, ("ddlMake", makeId.ToString()), ("__EVENTTARGET", "ddlMake"));
        Assert.Equal(modelId.ToString(), OptionValue(page, "lstModel", model));
        photos["commPhoto"] = NoFile;   // the photo sent with the make is kept
        page = b.PostFiles(page, "ibtnSubmit", photos, ("ddlCategory", catId.ToString()), ("lstModel", modelId.ToString()),
            ("txtIandE", "Drives  on Sundays"));
        Assert.EndsWith("/valbeVo/members.aspx", page.Url.AbsolutePath);
        Assert.Contains("Member added Successfully", page.Text);
        // The profile is stored in tblCommunity. Its make and model are kept in link tables keyed
        // by intCommunity, hence the joins.
        string image = (string)Scalar("select vcImage from tblCommunity where intMemberId=@i", ("@i", id));
        Assert.EndsWith("me_imgcrop.png", image);
        Assert.Equal(catId, Convert.ToInt64(Scalar("select intCategoryID from tblCommunity where intMemberId=@i", ("@i", id))));
        Assert.Equal(makeId, Convert.ToInt64(Scalar("select m.intMake from tblCommunityMake m join tblCommunity c on c.intCommunity=m.intCommunity where c.intMemberId=@i", ("@i", id))));
        Assert.Equal(modelId, Convert.ToInt64(Scalar("select m.intModel from tblCommunityModel m join tblCommunity c on c.intCommunity=m.intCommunity where c.intMemberId=@i", ("@i", id))));

        // the grid finds the new (not yet active) member, and its status button switches it on and off
        page = b.Post(page, "ibtnGo", ("txtKeyWord", user));
        // sorting keeps the search's one member
        string sort = page.ById("dgMembers").QuerySelector("a[href^='javascript:__doPostBack']")!.GetAttribute("href")!.Split('\'')[1];
        // The sort link's href is a __doPostBack call. Splitting it on single quotes takes the
        // first argument: for an href of the form __doPostBack('X','') the target is X. Posting
        // that target re-sorts the grid, which must still hold only the searched member.
        Assert.Single(b.Post(page, null, ("__EVENTTARGET", sort)).ById("dgMembers").QuerySelectorAll("[name$=ibtnActive]"));
        var row = Row(page, user);
        // The second cell reads 1 before the toggle. After it, the stored intStatus is 2 and the
        // button's title flips from Inactive to Active.
        Assert.Equal("1", row.Children[1].TextContent.Trim());
        Assert.Equal("Inactive", Control(row, "ibtnActive").GetAttribute("title"));
        page = b.Post(page, In(row, "ibtnActive"));
        Assert.Contains("Member status has been changed successfully", page.Text);
        Assert.Equal(2, Convert.ToInt32(Scalar("select intStatus from tblMember where intMemberId=@i", ("@i", id))));
        Assert.Equal("Active", Control(Row(page, user), "ibtnActive").GetAttribute("title"));

        // edit: account -> community (the photo stays when none is sent) -> business -> back to the grid
        page = b.Get(Link(Row(page, user), "edit_member"));
        Assert.Equal("Ann", page.ById("txtFName").GetAttribute("value"));
        // The edit page renders the password boxes empty (the dealer test checks this), so the
        // test fills both boxes on this step.
        page = b.Post(page, "ibtnYesContinue", ("txtCity", "Memphis"), ("txtPassword", "secret1"), ("txtRPassword", "secret1"));
        Assert.EndsWith("/valbeVo/edit_member_community.aspx", page.Url.AbsolutePath);
        Assert.Equal("Memphis", Scalar("select vcCity from tblMember where intMemberId=@i", ("@i", id)));
        // The community step preselects the category, make and model saved when the member was
        // added.
        Assert.Equal(catId.ToString(), Selected(page, "ddlCategory"));
        Assert.Equal(makeId.ToString(), Selected(page, "ddlMake"));
        Assert.Equal(modelId.ToString(), Selected(page, "lstModel"));
        page = b.PostFiles(page, "ibtnYesContinue", new() { ["commPhoto"] = NoFile }, ("txtClub", "Vintage club"));
        Assert.EndsWith("/valbeVo/edit_member_business.aspx", page.Url.AbsolutePath);
        // An empty photo part leaves the stored image name unchanged, while the club text is
        // updated.
        Assert.Equal(image, Scalar("select vcImage from tblCommunity where intMemberId=@i", ("@i", id)));
        Assert.Equal("Vintage club", Scalar("select vcClub from tblCommunity where intMemberId=@i", ("@i", id)));

        // chkFeatured is posted as on and is read back below as bFeatured 1. The business state is
        // chosen from this page's own ddlBState list.
        page = b.PostFiles(page, "ibtnUpdate", new() { ["busiPhoto"] = NoFile }, ("rblBusiness", "1"), ("chkFeatured", "on"),
            ("txtBCompany", "Lee Motors"), ("ddlBCategory", bizId.ToString()), ("txtBPhone", "555-0100"),
            ("txtBStreet1", "2 Main St"), ("txtBCity", "Memphis"), ("ddlBState", OptionValue(page, "ddlBState", "Tennessee")),
            ("txtBZip", "38103"), ("txtBAboutus", "Restorations"));
        Assert.EndsWith("/valbeVo/members.aspx", page.Url.AbsolutePath);
        Assert.Contains("Member Profile updated Successfully", page.Text);
        Assert.Equal("Lee Motors", Scalar("select vcCompanyName from tblMemberBusiness where intMemberId=@i", ("@i", id)));
        Assert.Equal(1, Convert.ToInt32(Scalar("select bFeatured from tblMemberBusiness where intMemberId=@i", ("@i", id))));

        // The search is repeated so that the delete runs from a grid holding only this member,
        // which makes the empty-grid message below certain.
        page = b.Post(page, "ibtnGo", ("txtKeyWord", user));
        page = b.Post(page, In(Row(page, user), "ibtnDelete"));
        Assert.Contains("There are no Members", page.Text);   // the search rebinds, and held only this member
        Assert.Null(Row(page, user));
        // Deleting a member marks the row with intStatus 3 instead of removing it.
        Assert.Equal(3, Convert.ToInt32(Scalar("select intStatus from tblMember where intMemberId=@i", ("@i", id))));
    }

    [Fact]
    public void An_admin_adds_a_trial_dealer_finds_it_and_moves_it_to_Canada_keeping_the_trial_plan()
    {
        var b = SignedInAdmin();
        string user = Uniq("dl");
        var page = b.Get("valbeVo/dealers.aspx");
        page = b.Get("valbeVo/" + page.Doc.QuerySelector("a[href*='add_member']")!.GetAttribute("href"));
        // The dealer add page offers plan radio buttons, including rblPlan5, which is picked
        // below.
        Assert.NotNull(page.ById("rblPlan5"));
        // The radio group is posted under the name plan, with the button's id as its value.
        // ibtnNoContinue finishes on the dealer list instead of going to a profile page.
        page = FillAccount(b, page, "ibtnNoContinue", user, ("plan", "rblPlan5"));
        Assert.EndsWith("/valbeVo/dealers.aspx", page.Url.AbsolutePath);
        Assert.Contains("Dealer added Successfully", page.Text);
        long id = Convert.ToInt64(Scalar("select intMemberId from tblMember where vcUsername=@u", ("@u", user)));
        // The new account is stored as a dealer on plan 5 with intStatus 2.
        Assert.Equal("dealer", Scalar("select cUserType from tblMember where intMemberId=@i", ("@i", id)));
        Assert.Equal(5, Convert.ToInt32(Scalar("select intPlanType from tblMember where intMemberId=@i", ("@i", id))));
        Assert.Equal(2, Convert.ToInt32(Scalar("select intStatus from tblMember where intMemberId=@i", ("@i", id))));

        // Posting the same user name again from add_member.aspx?type=d is refused, even with a
        // different plan.
        var again = FillAccount(b, b.Get("valbeVo/add_member.aspx?type=d"), "ibtnNoContinue", user, ("plan", "rblPlan1"));
        Assert.Contains("User Name already exists", again.Text);

        // the search button finds the dealer; a trial dealer gets the upgrade link
        page = b.Post(page, "ibtnGo", ("txtKeyWord", user));
        // One delete button means one data row: the search matched only this dealer.
        Assert.Single(page.ById("dgMembers").QuerySelectorAll("[name$=ibtnDelete]"));
        var row = Row(page, user);
        // The upgrade link carries the dealer's member id in its mid query value.
        Assert.Contains("upgrade_dealer_payment.aspx?mid=" + id, row.QuerySelector("a[id*=lnkUpgrade]")!.GetAttribute("href"));

        page = b.Get(Link(row, "edit_member"));
        Assert.True(page.ById("rblPlan5").HasAttribute("checked"));
        // The edit page does not echo the password back into its box.
        Assert.Equal("", page.ById("txtPassword").GetAttribute("value"));
        // Choosing country 43 through an auto postback reloads ddlState, after which Alberta can
        // be found by its text.
        page = b.Post(page, null, ("ddlCountry", "43"), ("__EVENTTARGET", "ddlCountry"));
        // Only the state is posted. The empty password box does not clear the password, as the
        // dealer's sign-in below proves.
        page = b.Post(page, "ibtnNoContinue", ("ddlState", OptionValue(page, "ddlState", "Alberta")));
        Assert.EndsWith("/valbeVo/dealers.aspx", page.Url.AbsolutePath);
        Assert.Contains("Dealer Profile updated Successfully", page.Text);
        Assert.Equal(5, Convert.ToInt32(Scalar("select intPlanType from tblMember where intMemberId=@i", ("@i", id))));
        Assert.Equal("Alberta", Scalar("select vcState from tblMember where intMemberId=@i", ("@i", id)));
        // A separate browser signs in through the public dealer login. The mid cookie holding the
        // id shows the password survived the edit.
        var dealer = new Browser();
        dealer.Post(dealer.Get("dealers.aspx"), "ibtnLogin", ("txtUsername", user), ("txtPassword", "secret1"));
        Assert.Equal(id.ToString(), dealer.Cookie("mid"));

        // Reloading the edit page checks that the country and state were stored, not just shown.
        page = b.Get("valbeVo/edit_member.aspx?nav=UDL&mid=" + id);
        Assert.Equal("43", Selected(page, "ddlCountry"));
        Assert.Equal(OptionValue(page, "ddlState", "Alberta"), Selected(page, "ddlState"));
    }

    // ------------------------------------------------------------------ password recovery
    [Fact]
    public void An_admin_gets_a_new_password_mailed_and_lands_on_the_login_page()
    {
        string name = Uniq("ad"), mail = name + "@a.test";
        // The admin is seeded with 'pw4mail' as its stored vcPassword. The mail must not reveal
        // this value.
        SiteFixture.Exec("insert into tblAdmin (vcUsername, vcPassword, vcEmail) values (@u, 'pw4mail', @e)", ("@u", name), ("@e", mail));
        var b = new Browser();
        // Recovery needs no sign-in, so a fresh browser is used.
        var page = b.Get("Admin/forgot_password.aspx");
        // A matching user name paired with a different e-mail is refused.
        var wrong = b.Post(page, "ibtnSend", ("txtUserName", name), ("txtEmail", "other@a.test"));
        Assert.Contains("Invalid UserName/Email", wrong.Text);
        page = b.Post(page, "ibtnSend", ("txtUserName", name), ("txtEmail", mail));
        // Success redirects to the login page, recognised by its password box.
        Assert.Equal("/login.aspx", page.Url.AbsolutePath);
        Assert.NotNull(page.ById("txtPassword"));
        // SiteFixture.Mails is given the recipient, subject and a body fragment. Assert.Single
        // requires exactly one captured mail to match.
        string sent = Assert.Single(SiteFixture.Mails(mail, "Password Retrieved", "Username:" + name));
        // The new password is read as the twelve lowercase hex digits between Password: and the
        // next tag, and is then used to sign in.
        string password = System.Text.RegularExpressions.Regex.Match(sent, "Password:([0-9a-f]{12})<").Groups[1].Value;
        Assert.NotNull(SignedInAdmin(name, password).Cookie(".CLASSICAUTH"));
        Assert.DoesNotContain("pw4mail", sent);
    }

    [Fact]
    public void The_admin_mails_a_member_a_new_password_and_a_wrong_user_name_gets_its_message()
    {
        string user = Uniq("mb"), mail = user + "@m.test";
        // The member's password is stored through the database's PasswordHash function, so the old
        // value cannot appear in plain form in the mail.
        SiteFixture.Exec("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcEmail, cUserType, intStatus) values (@u, PasswordHash('t', 'pw4mem'), 'Bea', @e, 'member', 2)",
            ("@u", user), ("@e", mail));
        var b = SignedInAdmin();
        var page = b.Get("valbeVo/forgot_password.aspx");
        // A made-up user name gets the verify-your-username message.
        var wrong = b.Post(page, "ibtnSubmit", ("txtName", Uniq("no")));
        Assert.Contains("Verify your registered username", wrong.Text);
        page = b.Post(page, "ibtnSubmit", ("txtName", user));
        // Success goes to thankyou.aspx?type=fp.
        Assert.Equal("/thankyou.aspx", page.Url.AbsolutePath);
        Assert.Equal("?type=fp", page.Url.Query);
        string sent = Assert.Single(SiteFixture.Mails(mail, "Password Recoverd", "Dear Bea"));
        Assert.DoesNotContain("pw4mem", sent);
        // The member's new password is ten lowercase hex digits, while the admin recovery above
        // sends twelve.
        Assert.Matches("Your Password: [0-9a-f]{10}<", sent);
    }

    // ------------------------------------------------------------------ login report
    [Fact]
    public void The_login_report_lists_a_members_logins_and_exports_them()
    {
        string user = Uniq("mb");
        long id = NewId("insert into tblMember (vcUsername, vcPassword, vcEmail, cUserType, intStatus) values (@u, PasswordHash('t', 'pw'), @e, 'member', 2)",
            ("@u", user), ("@e", user + "@m.test"));
        // Two logins an hour ahead of the database clock, each with its own IP, so the report
        // counts 2 and the details show both addresses.
        foreach (var ip in new[] { "10.5.0.1", "10.5.0.2" })
            SiteFixture.Exec("insert into tblMemberLog (MemberID, LoginTime, LoginIP, sessionID, flag) values (@i, now() + interval 1 hour, @ip, 's', 'A')",
                ("@i", id), ("@ip", ip));
        var b = SignedInAdmin();
        var page = b.Get("valbeVo/memberReport.aspx");
        var row = Row(page, user);
        // The first cell is the member's id and the third is the login count, 2 for the two rows
        // inserted above.
        Assert.Equal(id.ToString(), row.Children[0].TextContent.Trim());
        Assert.Equal("2", row.Children[2].TextContent.Trim());
        Assert.Null(page.ById("dgMyAds"));   // no member picked yet

        // The row's submit button selects the member and brings up the dgMyAds details grid.
        page = b.Post(page, row.QuerySelector("input[type=submit]")!.GetAttribute("name"));
        var details = page.ById("dgMyAds");
        Assert.Contains("10.5.0.1", details.TextContent);
        Assert.Contains("10.5.0.2", details.TextContent);

        // Export answers with a sheet that has no form. It is posted from the details page so that
        // the details are what gets exported.
        var sheet = b.Post(page, "Export");
        Assert.Null(sheet.Doc.QuerySelector("form"));
        Assert.Contains("10.5.0.2", sheet.Text);
        // btnExportMember exports the member list instead, so the sheet holds the user name rather
        // than the IPs.
        sheet = b.Post(page, "btnExportMember");
        Assert.Null(sheet.Doc.QuerySelector("form"));
        Assert.Contains(user, sheet.Text);
    }
}
