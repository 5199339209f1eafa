/*
 * Drives the forum pages end to end through a Browser that fetches pages and posts their ASP.NET
 * forms. Categories, forums, topics, replies and members are seeded straight into the database
 * through SiteFixture, and each test then checks both the rendered HTML and the rows the pages
 * leave behind. Names are made unique with Uniq, so a test can look up its own rows by text
 * without colliding with rows other tests seed in the shared database. The helpers build fixtures
 * from the bottom up: Forum makes a category with one forum, Topic hangs a topic and its first
 * reply on a forum, Member adds an account, and Admin returns a signed-in administrator. The page
 * helpers find links, grid-row controls and __doPostBack targets, so a test can click through the
 * pages as a user would.
 */
using System.Text.RegularExpressions;
using AngleSharp.Dom;
using Xunit;

namespace Classic.Tests;

/// <summary>The forum: reading, searching, posting, forum accounts and the admin's moderation.</summary>
[Collection("site")]
public class ForumTests
{
    /// <summary>
    /// Appends the first ten hex digits of a new GUID to the prefix. Format "N" has no dashes, so
    /// "Cat " becomes "Cat " followed by ten hex characters.
    /// </summary>
    static string Uniq(string prefix) => prefix + Guid.NewGuid().ToString("N")[..10];

    /// <summary>
    /// Runs a query and returns its single value, with named parameters given as (name, value)
    /// pairs.
    /// </summary>
    static object Scalar(string sql, params (string, object)[] args) => SiteFixture.Scalar(sql, args);

    /// <summary>
    /// Appends last_insert_id() to the same SQL batch, so the id is read by the same command that
    /// did the insert. The value is converted to long so every caller gets one type.
    /// </summary>
    static long Insert(string sql, params (string, object)[] args)
        => Convert.ToInt64(SiteFixture.Scalar(sql + "; select last_insert_id()", args));

    /// <summary>A category with one forum in it; returns (category id, forum id).</summary>
    static (long cat, long forum) Forum(string cat, string forum)
    {
        // The category is inserted first because the forum row needs its id in intCatId.
        long c = Insert("insert into tblForumCategory (vcCatName) values (@n)", ("@n", cat));
        // Forums are rows of tblForumPost, linked to their category through intCatId.
        long f = Insert("insert into tblForumPost (intCatId, vcPostTitle, vcPostDesc) values (@c, @t, 'About it')", ("@c", c), ("@t", forum));
        return (c, f);
    }

    /// <summary>A topic with its message (the first reply), posted at the given time.</summary>
    static long Topic(long forum, string by, string topic, string body, DateTime? at = null)
    {
        // A null time means now. The archive test passes an earlier date to place a topic in a
        // past month.
        var d = at ?? DateTime.Now;
        // dtDate and dtLastDate get the same time, as for a topic that nobody has answered yet.
        long t = Insert("insert into tblForumTopic (intForumPostId, vcName, vcTopic, dtDate, dtLastDate) values (@f, @n, @t, @d, @d)",
            ("@f", forum), ("@n", by), ("@t", topic), ("@d", d));
        // The topic's body is stored as its first reply row, with the same author and time. The
        // topic page shows the body from that row, and the reply test reads it back as
        // lblTopicBody.
        Insert("insert into tblForumReply (intForumTopicId, vcName, vcReply, dtDate) values (@t, @n, @b, @d)",
            ("@t", t), ("@n", by), ("@b", body), ("@d", d));
        return t;
    }

    /// <summary>An active member (tblMember status 2) with password "secret1".</summary>
    static string Member()
    {
        // Prefix "f" plus ten hex digits gives an eleven-character user name.
        string user = Uniq("f");
        // The password is stored through the database's PasswordHash function, so signing in with
        // "secret1" has to match that stored form. cUserType 'member', plan 0 and status 2 make an
        // ordinary active member, and the email is built from the user name.
        Insert("insert into tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, cUserType, intPlanType, intStatus) " +
               "values (@u, PasswordHash('t', 'secret1'), 'First', 'Last', concat(@u, '@example.test'), 'member', 0, 2)", ("@u", user));
        return user;
    }

    static Browser Admin()
    {
        var b = new Browser();
        // Signs in through login.aspx with the admin account. The assertion stops the test at once
        // if no .CLASSICAUTH cookie came back, instead of letting it fail later on a moderation
        // page.
        b.Post(b.Get("login.aspx"), "ibtnLogin", ("txtUserName", "admin"), ("txtPassword", "admin123"));
        Assert.NotNull(b.Cookie(".CLASSICAUTH"));
        return b;
    }

    /// <summary>
    /// Returns an empty string when the page has no element with that id, so an assertion on a
    /// missing label fails as a text mismatch rather than a null reference.
    /// </summary>
    static string Msg(Page p, string id) => p.ById(id)?.TextContent ?? "";

    /// <summary>The link whose text is the given text.</summary>
    static string Link(Page p, string text) =>
        p.Doc.QuerySelectorAll("a").First(a => a.TextContent.Trim() == text).GetAttribute("href");

    /// <summary>The posted name of the control (by id suffix) in the innermost table row that holds the text.</summary>
    static string InRow(Page p, string rowText, string id)
    {
        // Last rather than First, because outer layout rows also contain the text. In document
        // order the innermost matching row comes after all of its ancestors.
        var row = p.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(rowText));
        // Grid control names carry their naming-container prefixes, so the match is on the end of
        // the name. The full posted name is what Post needs as the clicked button.
        return row.QuerySelectorAll("input").First(e => (e.GetAttribute("name") ?? "").EndsWith(id)).GetAttribute("name");
    }

    /// <summary>Follows a __doPostBack link (a grid's pager) whose text is the given text.</summary>
    static Page PostBackLink(Browser b, Page p, string text)
    {
        // Only links whose href is a __doPostBack call are taken, so a plain link with the same
        // text is skipped.
        string href = p.Doc.QuerySelectorAll("a").First(a => a.TextContent.Trim() == text && (a.GetAttribute("href") ?? "").Contains("__doPostBack")).GetAttribute("href");
        // For an href of javascript:__doPostBack('grid$ctl01$ctl01','') the group captures
        // grid$ctl01$ctl01, which is the first quoted argument.
        string target = Regex.Match(href, @"__doPostBack\('([^']*)'").Groups[1].Value;
        // Posts the form with that event target and an empty argument, as the page's script would.
        // No button is named, so only the event target drives the postback.
        return b.Post(p, null, ("__EVENTTARGET", target), ("__EVENTARGUMENT", ""));
    }

    // ---------------------------------------------------------------- reading

    [Fact]
    public void A_visitor_reads_the_forum_from_its_categories_to_a_topic_and_the_view_is_counted()
    {
        string cat = Uniq("Cat "), forum = Uniq("Forum "), topic = Uniq("Topic ");
        var (_, f) = Forum(cat, forum);
        // Topic adds the first message. The insert below gives the topic a second reply with no
        // date.
        long t = Topic(f, "alice", topic, "The first message");
        Insert("insert into tblForumReply (intForumTopicId, vcName, vcReply) values (@t, 'bob', 'A second message')", ("@t", t));
        var b = new Browser();

        // The forum index lists each category and links each forum by its id.
        var p = b.Get("car_forum.aspx");
        Assert.Contains(cat, p.Text);
        Assert.Equal("car_viewforum.aspx?forumid=" + f, Link(p, forum));

        p = b.Get(Link(p, forum));
        Assert.Contains("alice", p.Text);
        Assert.Equal($"car_viewtopic.aspx?forumid={f}&topicid={t}", Link(p, topic));

        p = b.Get(Link(p, topic));
        Assert.Contains("The first message", p.Text);
        Assert.Contains("A second message", p.Text);
        // One visit to the topic page leaves intViews at 1 for a topic that was seeded without a
        // view count.
        Assert.Equal(1, Convert.ToInt32(Scalar("select intViews from tblForumTopic where intForumTopicId=@t", ("@t", t))));
    }

    [Fact]
    public void The_archive_lists_a_months_forums_and_shows_only_that_months_topics()
    {
        // Using last year means the old topic's month can never be the current month. Otherwise
        // both topics could fall into the same archive month.
        int year = DateTime.Now.Year - 1;
        string cat = Uniq("Cat "), forum = Uniq("Forum "), old = Uniq("Old "), current = Uniq("Now ");
        var (_, f) = Forum(cat, forum);
        // The old topic is dated 15 March of that year at noon, and the other topic is dated now.
        Topic(f, "alice", old, "Then", new DateTime(year, 3, 15, 12, 0, 0));
        Topic(f, "alice", current, "Now");
        var b = new Browser();

        var p = b.Get("car_forum.aspx");
        p = b.Get(p.Doc.QuerySelector("#hlinkArchives").GetAttribute("href"));
        // February of that year holds no topic of this forum, so its category must not be listed.
        var none = b.Post(p, "ibtnGo", ("ddlYear", year.ToString()), ("ddlMonth", "2"));
        Assert.DoesNotContain(cat, none.Text);
        // Posts again from p, the archive page before the February search, so the March search
        // starts from the archive form's own state.
        p = b.Post(p, "ibtnGo", ("ddlYear", year.ToString()), ("ddlMonth", "3"));
        Assert.Contains(cat, p.Text);
        string link = Link(p, forum);
        // The archive link carries arch=1 along with the year and month. The next request shows
        // that the forum page filters its topics to that month.
        Assert.Equal($"car_viewforum.aspx?forumid={f}&arch=1&intYear={year}&intMonth=3", link);

        p = b.Get(link);
        Assert.Contains(old, p.Text);
        Assert.DoesNotContain(current, p.Text);
        // the current forum shows this year's topic only
        p = b.Get("car_viewforum.aspx?forumid=" + f);
        // Without the arch parameters, the forum page leaves out the March topic from last year.
        Assert.Contains(current, p.Text);
        Assert.DoesNotContain(old, p.Text);
    }

    // ---------------------------------------------------------------- search

    [Fact]
    public void Search_finds_topics_by_keyword_member_category_and_forum()
    {
        // The unique word and the unique member name ensure each search can hit only this test's
        // topic.
        string cat = Uniq("Cat "), forum = Uniq("Forum "), topic = Uniq("Topic "), word = Uniq("w"), by = Uniq("m");
        var (c, f) = Forum(cat, forum);
        long t = Topic(f, by, topic, "Body with " + word);
        // A second topic in the same forum without the word, so the keyword search has a topic to
        // leave out.
        Topic(f, "someone", Uniq("Other "), "Nothing here");
        var b = new Browser();

        var p = b.Get("forumsearch.aspx");
        // Changing the category triggers an AutoPostBack. The form is posted with ddlCategory as
        // the event target, and the page refills the forum list for that category.
        p = b.Post(p, null, ("ddlCategory", c.ToString()), ("__EVENTTARGET", "ddlCategory"), ("__EVENTARGUMENT", ""));
        // The select is matched by the end of its name, because its posted name carries a
        // container prefix.
        Assert.Contains(p.Doc.QuerySelectorAll("select[name$='ddlForum'] option"), o => o.GetAttribute("value") == f.ToString());

        var r = b.Post(p, "ibtnSearch", ("ddlForum", f.ToString()), ("txtKeyword", word));
        // Exactly one topic link is expected, because only this topic's body contains the keyword.
        var row = Assert.Single(r.Doc.QuerySelectorAll("a"), a => (a.GetAttribute("href") ?? "").StartsWith("car_viewtopic.aspx"));
        Assert.Equal($"car_viewtopic.aspx?forumid={f}&topicid={t}", row.GetAttribute("href"));
        Assert.Equal(topic, row.TextContent);

        // A fresh search form, searching by member name alone with no category or forum.
        r = b.Post(b.Get("forumsearch.aspx"), "ibtnSearch", ("txtMember", by));
        Assert.Contains(topic, r.Text);
        Assert.Equal(1, r.Doc.QuerySelectorAll("a").Count(a => (a.GetAttribute("href") ?? "").StartsWith("car_viewtopic.aspx")));

        // A keyword that matches nothing produces the status message and no result grid at all.
        r = b.Post(b.Get("forumsearch.aspx"), "ibtnSearch", ("txtKeyword", Uniq("nothing")));
        Assert.Equal("No topics found", Msg(r, "lblStatusMessage"));
        Assert.Null(r.ById("dgSearchResults"));
    }

    // ---------------------------------------------------------------- posting

    [Fact]
    public void A_new_topic_sends_a_visitor_to_sign_in_and_then_posts_the_topic()
    {
        string forum = Uniq("Forum "), topic = Uniq("Topic ");
        var (_, f) = Forum(Uniq("Cat "), forum);
        string user = Member();
        var b = new Browser();
        // Without a sign-in, the new-topic page redirects to members.aspx with itself, including
        // its forumid, as returnUrl. The leading slash is trimmed from the path before comparing.
        Assert.Equal($"members.aspx?returnUrl=car_newtopic.aspx?forumid={f}",
            b.Get("car_newtopic.aspx?forumid=" + f).Url.PathAndQuery.TrimStart('/'));

        var p = b.Get("car_viewforum.aspx?forumid=" + f);
        // The forum page's new-topic button leads to the same sign-in redirect.
        p = b.Post(p, "ibtnNewTopic");
        Assert.Equal($"members.aspx?returnUrl=car_newtopic.aspx?forumid={f}", p.Url.PathAndQuery.TrimStart('/'));
        // Signing in on that page returns to the returnUrl, which is the new-topic form for this
        // forum.
        p = b.Post(p, "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"));
        Assert.EndsWith("car_newtopic.aspx?forumid=" + f, p.Url.ToString());

        p = b.Post(p, "ibtnSubmit", ("txtTopic", topic), ("txtMessage", "What oil for a 1957 Bel Air?"));
        Assert.EndsWith($"forumthankyou.aspx?type=addforumtopic&forumid={f}", p.Url.ToString());
        Assert.Contains("You have successfully posted your topic.", p.Text);
        // The topic is found by forum, title and the member's user name, so the poster is stored
        // in vcName.
        long t = Convert.ToInt64(Scalar("select intForumTopicId from tblForumTopic where intForumPostId=@f and vcTopic=@t and vcName=@u",
            ("@f", f), ("@t", topic), ("@u", user)));
        // The message is stored as the topic's reply row, the same layout that Topic seeds.
        Assert.Equal("What oil for a 1957 Bel Air?", Scalar("select vcReply from tblForumReply where intForumTopicId=@t", ("@t", t)));

        // The thank-you page's "Click here" link leads to a page that lists the new topic.
        p = b.Get(Link(p, "Click here"));
        Assert.Contains(topic, p.Text);
    }

    [Fact]
    public void A_signed_in_member_replies_to_a_topic_and_the_reply_is_counted()
    {
        string topic = Uniq("Topic ");
        var (_, f) = Forum(Uniq("Cat "), Uniq("Forum "));
        long t = Topic(f, "alice", topic, "Which carburettor?");
        string user = Member();
        var b = new Browser();
        // Signs in directly on members.aspx first, so the reply button goes straight to the reply
        // form.
        b.Post(b.Get("members.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"));

        var p = b.Get($"car_viewtopic.aspx?forumid={f}&topicid={t}");
        p = b.Post(p, "ibtnPostReply");
        Assert.EndsWith($"car_postreply.aspx?forumid={f}&topicid={t}", p.Url.ToString());
        // lblTopic shows the title, and lblTopicBody shows the first message, which is the reply
        // row seeded by Topic.
        Assert.Equal(topic, Msg(p, "lblTopic"));
        Assert.Equal("Which carburettor?", Msg(p, "lblTopicBody"));

        // An empty reply is refused by validation. The earlier page p is reused for the real
        // reply.
        var empty = b.Post(p, "ibtnSubmit", ("txtReply", ""));
        Assert.Contains("Please enter the reply", Msg(empty, "ValidationSummary"));

        p = b.Post(p, "ibtnSubmit", ("txtReply", "A Holley four-barrel."));
        Assert.EndsWith($"forumthankyou.aspx?type=postforumreply&forumid={f}&topicid={t}", p.Url.ToString());
        // count(*) comes back as a long, hence the 1L.
        Assert.Equal(1L, Scalar("select count(*) from tblForumReply where intForumTopicId=@t and vcName=@u and vcReply='A Holley four-barrel.'",
            ("@t", t), ("@u", user)));
        // intReplies is 1 after the one posted reply. Topic's seeded first message never touches
        // this counter, so it is not counted.
        Assert.Equal(1, Convert.ToInt32(Scalar("select intReplies from tblForumTopic where intForumTopicId=@t", ("@t", t))));

        p = b.Get(Link(p, "Click here"));
        Assert.Contains("A Holley four-barrel.", p.Text);
    }

    [Fact]
    public void A_reply_lands_on_the_topic_it_was_written_to_after_an_earlier_sign_in_detour()
    {
        var (_, f) = Forum(Uniq("Cat "), Uniq("Forum "));
        string first = Uniq("First "), second = Uniq("Second ");
        long a = Topic(f, "alice", first, "One");
        long t = Topic(f, "alice", second, "Two");
        string user = Member();
        var b = new Browser();

        // a visitor asks to reply to the first topic and is sent to sign in
        var p = b.Post(b.Get($"car_viewtopic.aspx?forumid={f}&topicid={a}"), "ibtnPostReply");
        // The sign-in redirect's returnUrl carries only the forumid and drops the topic id.
        Assert.Equal($"members.aspx?returnUrl=car_postreply.aspx?forumid={f}", p.Url.PathAndQuery.TrimStart('/'));
        // signs in elsewhere, then replies to the second topic
        b.Post(b.Get("members.aspx"), "ibtnSubmit", ("txtUsername", user), ("txtPassword", "secret1"));
        // After signing in elsewhere, the reply button on the second topic must open the form for
        // that topic, not the first topic the visitor asked about.
        p = b.Post(b.Get($"car_viewtopic.aspx?forumid={f}&topicid={t}"), "ibtnPostReply");
        Assert.Equal(second, Msg(p, "lblTopic"));
        p = b.Post(p, "ibtnSubmit", ("txtReply", "For the second"));
        // The reply is counted under the second topic and is absent from the first.
        Assert.EndsWith("&topicid=" + t, p.Url.ToString());
        Assert.Equal(1L, Scalar("select count(*) from tblForumReply where intForumTopicId=@t and vcReply='For the second'", ("@t", t)));
        Assert.Equal(0L, Scalar("select count(*) from tblForumReply where intForumTopicId=@t and vcReply='For the second'", ("@t", a)));
    }

    // ---------------------------------------------------------------- forum accounts

    static Page Register(Browser b, string user, string email)
    {
        // Fills every field the registration form needs with fixed values. State value "1" is
        // stored as Alabama, as the sign-in test checks.
        var p = b.Get("forum_registration.aspx");
        return b.Post(p, "ibtnSubmit",
            ("txtUsername", user), ("txtPassword", "secret1"), ("txtRPassword", "secret1"),
            ("txtFName", "Fo"), ("txtLName", "Rum"), ("txtEmail", email),
            ("txtSAddress1", "1 Main St"), ("txtCity", "Springfield"), ("ddlState", "1"), ("txtZip", "12345"));
    }

    [Fact]
    public void A_forum_user_registers_signs_in_and_out()
    {
        string user = Uniq("u");
        var b = new Browser();
        var p = Register(b, user, user + "@example.test");
        Assert.EndsWith("forum_registration_confirmation.aspx", p.Url.ToString());
        // The account is stored with cUserType "forumuser", not "member", together with the state
        // and country code the form's choices produce.
        Assert.Equal("forumuser", Scalar("select cUserType from tblMember where vcUsername=@u and vcState='Alabama' and intCountry=233", ("@u", user)));

        p = b.Get(Link(p, "Sign in"));
        // Forum sign-in lands on the forum index and sets cookies for the user type, name, member
        // id and the auth ticket.
        p = b.Post(p, "ibtnLogin", ("txtUserName", user), ("txtPassword", "secret1"));
        Assert.EndsWith("car_forum.aspx", p.Url.ToString());
        Assert.Equal("forumuser", b.Cookie("cUserType"));
        Assert.Equal(user, b.Cookie("Username"));
        // Scalar returns an object, so the member id is compared to the cookie as text.
        Assert.Equal(Scalar("select intMemberId from tblMember where vcUsername=@u", ("@u", user)).ToString(), b.Cookie("mid"));
        Assert.NotNull(b.Cookie(".CLASSICAUTH"));

        // Signing out a forum user returns to forum_login.aspx with a message.
        p = b.Get("logout.aspx");
        Assert.EndsWith("forum_login.aspx", p.Url.ToString());
        Assert.Equal("You have successfully Signed Out.", Msg(p, "lblMessage"));
    }

    [Fact]
    public void Forum_registration_and_sign_in_refuse_a_taken_name_a_bad_form_and_a_wrong_password()
    {
        string user = Uniq("u");
        Register(new Browser(), user, user + "@example.test");

        // The same user name with a different email isolates the name check.
        var taken = Register(new Browser(), user, Uniq("e") + "@example.test");
        Assert.Equal("User Name already exists", Msg(taken, "lblMessage"));
        // A new name with the first account's email isolates the email check.
        var email = Register(new Browser(), Uniq("u"), user + "@example.test");
        Assert.Equal("Email already exists", Msg(email, "lblMessage"));
        var bad = Register(new Browser(), Uniq("u"), "not-an-email");
        Assert.Contains("Please enter a valid email address", Msg(bad, "ValidationSummary"));
        // Only the first registration stored a row for the name.
        Assert.Equal(1L, Scalar("select count(*) from tblMember where vcUsername=@u", ("@u", user)));

        var b = new Browser();
        var p = b.Post(b.Get("forum_login.aspx"), "ibtnLogin", ("txtUserName", user), ("txtPassword", "wrong12"));
        Assert.Equal("Invalid Username and Password", Msg(p, "lblMessage"));
        // A failed sign-in sets no mid cookie.
        Assert.Null(b.Cookie("mid"));
    }

    [Fact]
    public void Forgot_password_mails_the_password_to_the_forum_user()
    {
        string user = Uniq("u"), email = user + "@example.test";
        Register(new Browser(), user, email);
        var b = new Browser();

        var p = b.Post(b.Get("forum_forgot_password.aspx"), "ibtnSubmit", ("txtEmail", email));
        Assert.EndsWith("forumthankyou.aspx?type=fp", p.Url.ToString());
        Assert.Contains("You will receive an email with your login information shortly.", p.Text);
        // Mails is given two substrings to match, and exactly one sent mail must match both: the
        // recipient line and the user name line.
        var mail = Assert.Single(SiteFixture.Mails("To: " + email, "Your Username:" + user));
        Assert.DoesNotContain("Your Password:secret1", mail);
        // The mail carries a newly issued password of ten lowercase hex characters followed by a
        // comma, not the registered one.
        Assert.Matches("Your Password:[0-9a-f]{10},", mail);

        // An email that matches no account gets the verify message instead.
        p = b.Post(b.Get("forum_forgot_password.aspx"), "ibtnSubmit", ("txtEmail", Uniq("x") + "@example.test"));
        Assert.Equal("Verify your Email address", Msg(p, "lblMessage"));
    }

    // ---------------------------------------------------------------- moderation

    [Fact]
    public void The_admin_adds_renames_and_deletes_a_forum_category()
    {
        string name = Uniq("Cat "), renamed = Uniq("Renamed ");
        var b = Admin();

        var p = b.Get("valbeVo/forum_category.aspx");
        // Admin links are relative to the valbeVo folder, so the folder is prefixed before
        // following them.
        p = b.Get("valbeVo/" + Link(p, "Add category"));
        p = b.Post(p, "ibtnAddNew", ("txtCategoryName", name));
        Assert.EndsWith("forum_category.aspx", p.Url.ToString());
        Assert.Equal("Category Added Succesfully.", Msg(p, "lblMessage"));
        long c = Convert.ToInt64(Scalar("select intCatId from tblForumCategory where vcCatName=@n", ("@n", name)));

        // The innermost row that holds the category name supplies its own Edit link.
        var row = p.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(name));
        p = b.Get("valbeVo/" + row.QuerySelectorAll("a").First(a => a.TextContent == "Edit").GetAttribute("href"));
        Assert.EndsWith("edit_forum_category.aspx?intCatId=" + c, p.Url.ToString());
        Assert.Equal(name, p.ById("txtCategoryName").GetAttribute("value"));
        p = b.Post(p, "ibtnEdit", ("txtCategoryName", renamed));
        Assert.Equal("Category Updated Succesfully.", Msg(p, "lblMessage"));
        Assert.Equal(renamed, Scalar("select vcCatName from tblForumCategory where intCatId=@c", ("@c", c)));

        // A forum is added under the category just before deleting it, to show that deleting a
        // category also removes its forums.
        long f = Insert("insert into tblForumPost (intCatId, vcPostTitle) values (@c, 'Goes too')", ("@c", c));
        p = b.Post(p, InRow(p, renamed, "ibtnDelete"));
        Assert.Equal("Category deleted Successfully.", Msg(p, "lblMessage"));
        Assert.Equal(0L, Scalar("select count(*) from tblForumCategory where intCatId=@c", ("@c", c)));
        Assert.Equal(0L, Scalar("select count(*) from tblForumPost where intForumPostId=@f", ("@f", f)));
    }

    [Fact]
    public void The_admin_adds_edits_pages_and_deletes_forums()
    {
        string cat = Uniq("Cat "), title = Uniq("F "), renamed = Uniq("G ");
        long c = Insert("insert into tblForumCategory (vcCatName) values (@n)", ("@n", cat));
        var b = Admin();

        // The moderation page is opened with nav=FMS, the same URL the add form later returns to.
        var p = b.Get("valbeVo/forum_moderation.aspx?nav=FMS");
        p = b.Get("valbeVo/" + Link(p, "Add forum"));
        // Without ddlCategory the category is left unselected, and validation refuses the form. p,
        // the empty form, is reused for the valid post.
        var missing = b.Post(p, "ibtnAddNew", ("txtForumTitle", title), ("txtDescription", "About engines"));
        Assert.Contains("Please select the category", Msg(missing, "ValidationSummary"));
        p = b.Post(p, "ibtnAddNew", ("ddlCategory", c.ToString()), ("txtForumTitle", title), ("txtDescription", "About engines"));
        Assert.EndsWith("forum_moderation.aspx?nav=FMS", p.Url.ToString());
        Assert.Equal("Forum Added Succesfully.", Msg(p, "lblMessage"));
        long f = Convert.ToInt64(Scalar("select intForumPostId from tblForumPost where intCatId=@c and vcPostTitle=@t and vcPostDesc='About engines'",
            ("@c", c), ("@t", title)));

        // The innermost row that holds the new title supplies the forum's Edit link.
        var row = p.Doc.QuerySelectorAll("tr").Last(r => r.TextContent.Contains(title));
        p = b.Get("valbeVo/" + row.QuerySelectorAll("a").First(a => a.TextContent == "Edit").GetAttribute("href"));
        Assert.EndsWith("edit_forum.aspx?intforumid=" + f, p.Url.ToString());
        Assert.Equal(title, p.ById("txtForumTitle").GetAttribute("value"));
        p = b.Post(p, "ibtnEdit", ("txtForumTitle", renamed));
        Assert.Equal("Forum Updated Succesfully.", Msg(p, "lblMessage"));
        Assert.Equal(renamed, Scalar("select vcPostTitle from tblForumPost where intForumPostId=@f", ("@f", f)));

        // eleven more forums in the category: the grid pages, and deletes from its second page
        for (int i = 0; i < 11; i++)
            Insert("insert into tblForumPost (intCatId, vcPostTitle, vcPostDesc) values (@c, @t, 'x')", ("@c", c), ("@t", "Extra " + i));
        // Re-selecting the category by AutoPostBack lists all twelve of its forums. The renamed
        // forum is not on the first page, so the grid shows fewer than twelve rows per page.
        p = b.Post(p, null, ("ddlCategory", c.ToString()), ("__EVENTTARGET", "ddlCategory"), ("__EVENTARGUMENT", ""));
        Assert.DoesNotContain(renamed, p.Text);
        p = PostBackLink(b, p, ">");
        Assert.Contains(renamed, p.Text);
        // The delete button carries a confirm prompt in its onclick.
        var delete = p.Doc.QuerySelector($"input[name='{InRow(p, renamed, "ibtnDelete")}']");
        Assert.Contains("delete this Forum?", delete.GetAttribute("onclick"));
        p = b.Post(p, InRow(p, renamed, "ibtnDelete"));
        Assert.Equal("Forum Deleted Successfully.", Msg(p, "lblMessage"));
        Assert.Equal(0L, Scalar("select count(*) from tblForumPost where intForumPostId=@f", ("@f", f)));
        // Eleven of the twelve forums remain, because only the renamed forum was deleted from the
        // second page.
        Assert.Equal(11L, Scalar("select count(*) from tblForumPost where intCatId=@c", ("@c", c)));
    }

    [Fact]
    public void The_admin_edits_and_deletes_topics_and_replies()
    {
        string forum = Uniq("Forum "), keep = Uniq("Keep "), drop = Uniq("Drop "), edited = Uniq("Edited ");
        var (_, f) = Forum(Uniq("Cat "), forum);
        long t = Topic(f, "alice", keep, "Body one");
        // The id of this second reply is kept for the delete check further down.
        long r2 = Insert("insert into tblForumReply (intForumTopicId, vcName, vcReply) values (@t, 'bob', 'Rude words')", ("@t", t));
        long d = Topic(f, "alice", drop, "Body two");
        var b = Admin();

        var p = b.Get("valbeVo/forum_moderation.aspx?nav=FMS");
        // On the moderation page, a forum's title links to the admin's viewforum.aspx for that
        // forum.
        p = b.Get("valbeVo/" + Link(p, forum));
        Assert.EndsWith("viewforum.aspx?forumid=" + f, p.Url.ToString());
        // Edit puts the row into edit mode. Update then posts the new title from txtTopic.
        p = b.Post(p, InRow(p, keep, "btnEdit"));
        p = b.Post(p, "btnUpdate", ("txtTopic", edited));
        Assert.Equal("Topic updated succesfully.", Msg(p, "lblMessage"));
        Assert.Equal(edited, Scalar("select vcTopic from tblForumTopic where intForumTopicId=@t", ("@t", t)));

        // Deleting a topic also removes its replies, checked by counting rows for d in both
        // tables.
        p = b.Post(p, InRow(p, drop, "ibtnDelete"));
        Assert.Equal("Topic deleted succesfully.", Msg(p, "lblMessage"));
        Assert.Equal(0L, Scalar("select count(*) from tblForumTopic where intForumTopicId=@t", ("@t", d)));
        Assert.Equal(0L, Scalar("select count(*) from tblForumReply where intForumTopicId=@t", ("@t", d)));

        p = b.Get("valbeVo/" + Link(p, edited));
        Assert.EndsWith("viewtopic.aspx?topicid=" + t, p.Url.ToString());
        // The first message's row is found by its body text.
        p = b.Post(p, InRow(p, "Body one", "btnEdit"));
        p = b.Post(p, "btnUpdate", ("txtReply", "Body one, corrected"));
        Assert.Equal("Message updated succesfully.", Msg(p, "lblMessage"));
        Assert.Equal(1L, Scalar("select count(*) from tblForumReply where intForumTopicId=@t and vcReply='Body one, corrected'", ("@t", t)));

        p = b.Post(p, InRow(p, "Rude words", "ibtnDelete"));
        Assert.Equal("Message deleted succesfully.", Msg(p, "lblMessage"));
        Assert.Equal(0L, Scalar("select count(*) from tblForumReply where intForumReplyId=@r", ("@r", r2)));

        // the only message on the last page: the grid goes back a page
        for (int i = 1; i <= 10; i++)
            Insert("insert into tblForumReply (intForumTopicId, vcName, vcReply) values (@t, 'bob', @r)", ("@t", t), ("@r", "Reply " + i));
        // With Body one plus Reply 1 to Reply 10 the topic holds eleven messages, so ">" reaches a
        // page that holds Reply 10 alone. After that reply is deleted, the grid has to fall back a
        // page, which is why Reply 9 shows.
        p = PostBackLink(b, b.Get("valbeVo/viewtopic.aspx?topicid=" + t), ">");
        p = b.Post(p, InRow(p, "Reply 10", "ibtnDelete"));
        Assert.Equal("Message deleted succesfully.", Msg(p, "lblMessage"));
        Assert.Contains("Reply 9", p.Text);
    }
}
