/*
 * Shows one member's public profile, chosen by the prfid query-string value, with their details,
 * their garage listings and, on request, their friends list. On the first request Page_Load fills
 * the detail labels through GetDetails and binds the garage grid through GetGarageDetails. The
 * image buttons show or hide the friends panel and rebind the matching grid, and the paging and
 * sort handlers rebind with a new page index or sort column. Each bind creates its own clsMember,
 * loads data, binds a DataView and closes the connection. Adding a friend runs at once when a mid
 * cookie exists; otherwise session values and a login redirect carry it over to Page_Load.
 */
namespace Classic
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class members_profile : Page
    {
        protected DataGrid dgFriends;
        protected DataGrid dgGarage;
        /// <summary>
        /// Static, so these two values are shared by every request in the application rather than
        /// held per page instance; GetDetails writes Email and the contact handler writes Name.
        /// </summary>
        private static string Email = "";
        private static string Name = "";
        /// <summary>
        /// DataView bound to the garage grid; its Sort is set from the expression passed to
        /// GetGarageDetails.
        /// </summary>
        private DataView dv;
        /// <summary>
        /// DataView bound to the friends grid, sorted the same way by GetFriendsList.
        /// </summary>
        private DataView dview;
        protected ImageButton ibtnATFL;
        protected ImageButton ibtnContactme;
        protected ImageButton ibtnSMF;
        protected ImageButton ibtnSMG;
        protected System.Web.UI.WebControls.Image imgPhoto;
        protected Label lblCategory;
        protected Label lblClubName;
        protected Label lblCountry;
        protected Label lblIntrests;
        protected Label lblLocation;
        protected Label lblMakes;
        protected Label lblMemberSince;
        protected Label lblModels;
        protected Label lblMsg;
        protected Label lblName;
        protected Label lblYears;
        protected LinkButton lbtnDateListed;
        protected LinkButton lbtnLocation;
        protected LinkButton lbtnMake;
        protected LinkButton lbtnmodel;
        protected LinkButton lbtnPrice;
        protected LinkButton lbtnYear;
        protected Panel pnlFriends;

        /// <summary>
        /// Rebinds with an empty sort expression, so a sort chosen earlier is not kept when the
        /// user moves to another page.
        /// </summary>
        private void dgFriends_PageChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgFriends.CurrentPageIndex = e.NewPageIndex;
            this.GetFriendsList("");
        }

        /// <summary>
        /// Runs only for data rows; header, footer and pager rows return at once. Both checks below
        /// overwrite the lblPrice text, and they run in order, so a row with "3" or "4" in the
        /// first cell and "-1.00" in the second ends up showing CALL.
        /// </summary>
        private void dgGarage_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType != ListItemType.AlternatingItem) && (e.Item.ItemType != ListItemType.Item))
            {
                return;
            }
            // Reads the rendered text of the first two cells, so the grid's first two columns must
            // be bound columns carrying these values.
            switch (((TableRow) e.Item).Cells[0].Text.Trim())
            {
                case "3":
                case "4":
                {
                    Label label = new Label();
                    label = (Label) e.Item.FindControl("lblPrice");
                    label.Text = "<b>Wanted!</b>";
                    break;
                }
            }
            if (((TableRow) e.Item).Cells[1].Text.Trim() == "-1.00")
            {
                Label label2 = new Label();
                label2 = (Label) e.Item.FindControl("lblPrice");
                label2.Text = "<b>CALL</b>";
            }
        }

        private void dgGarage_PageChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.dgGarage.CurrentPageIndex = e.NewPageIndex;
            this.GetGarageDetails("");
        }

        /// <summary>
        /// Loads the profile row for prfid through GetMemberDetails and copies each non-null column
        /// into its label. City and state are joined with a space, for example "Austin" and "TX"
        /// give "Austin TX". When the reader has no rows, the member object's error text is shown
        /// instead.
        /// </summary>
        public void GetDetails()
        {
            string str = "";
            this.lblMsg.Text = "";
            clsMember member = new clsMember();
            // Throws when prfid is missing (ToString on null) or is not a number.
            member.IntMemberId = Convert.ToInt32(base.Request.QueryString["prfid"].ToString());
            SqlDataReader reader = member.GetMemberDetails();
            if (reader.HasRows)
            {
                while (reader.Read())
                {
                    if (reader["vcUserName"] != DBNull.Value)
                    {
                        this.lblName.Text = HttpUtility.HtmlEncode(reader["vcUserName"].ToString());
                    }
                    if (reader["dtMDate"] != DBNull.Value)
                    {
                        this.lblMemberSince.Text = reader["dtMDate"].ToString();
                    }
                    if (reader["vcCity"] != DBNull.Value)
                    {
                        this.lblLocation.Text = reader["vcCity"].ToString();
                    }
                    if (reader["vcState"] != DBNull.Value)
                    {
                        this.lblLocation.Text = this.lblLocation.Text + " " + reader["vcState"].ToString();
                    }
                    if (reader["Cname"] != DBNull.Value)
                    {
                        this.lblCountry.Text = reader["Cname"].ToString();
                    }
                    if (reader["vcClubName"] != DBNull.Value)
                    {
                        // The club id is URL-encoded and the club name HTML-encoded before both go
                        // into the link markup the label renders.
                        this.lblClubName.Text = "<a href='view_car_club.aspx?clid=" + HttpUtility.UrlEncode(reader["intClub"].ToString()) + "'>" + HttpUtility.HtmlEncode(reader["vcClubName"].ToString()) + "</a>";
                    }
                    if (reader["vcCategories"] != DBNull.Value)
                    {
                        // Trim removes only leading and trailing commas, for example
                        // ",Ford,Dodge," becomes "Ford,Dodge".
                        this.lblCategory.Text = reader["vcCategories"].ToString().Trim(new char[] { ',' });
                    }
                    if (reader["vcFdate"] != DBNull.Value)
                    {
                        this.lblYears.Text = reader["vcFdate"].ToString();
                    }
                    if (reader["vcTdate"] != DBNull.Value)
                    {
                        Label label = this.lblYears;
                        // Builds a range such as "1965 - 1970" when both year columns are present.
                        label.Text = label.Text + " - " + reader["vcTdate"].ToString();
                    }
                    if (reader["vcMakes"] != DBNull.Value)
                    {
                        this.lblMakes.Text = reader["vcMakes"].ToString().Trim(new char[] { ',' });
                    }
                    if (reader["vcModels"] != DBNull.Value)
                    {
                        this.lblModels.Text = reader["vcModels"].ToString().Trim(new char[] { ',' });
                        // A models value made only of commas is empty after trimming and is shown
                        // as "All Models".
                        if (this.lblModels.Text.Trim() == "")
                        {
                            this.lblModels.Text = "All Models";
                        }
                    }
                    if (reader["vcInterest"] != DBNull.Value)
                    {
                        this.lblIntrests.Text = reader["vcInterest"].ToString();
                    }
                    if (reader["vcImage"] != DBNull.Value)
                    {
                        str = reader["vcImage"].ToString();
                    }
                    if (reader["vcMEmail"] != DBNull.Value)
                    {
                        Email = reader["vcMEmail"].ToString();
                    }
                    // Runs for every row; when vcImage is null, str keeps its earlier value,
                    // starting from the empty string. The path combines the CommunityPath app
                    // setting with the image name.
                    this.imgPhoto.ImageUrl = "MakeThumbNail.aspx?h=366&w=275&prof=" + ConfigurationSettings.AppSettings["CommunityPath"] + "/" + str.ToString().Trim() + "&img=" + str.ToString().Trim();
                }
                reader.Close();
            }
            else
            {
                this.lblMsg.Text = member.VcErrorMsg;
            }
            member.dbclose();
            member = null;
        }

        /// <summary>
        /// Binds the member's friends from GetMembersFriendsList and applies SortExpression to the
        /// view; an empty string keeps the table's own order. Unlike GetGarageDetails, it does not
        /// clear lblMsg first, so the sort handlers clear it themselves.
        /// </summary>
        public void GetFriendsList(string SortExpression)
        {
            this.dgFriends.Visible = true;
            clsMember member = new clsMember();
            // No ToString here: a missing prfid passes null, which Convert.ToInt32 turns into 0
            // instead of throwing.
            member.IntMemberId = Convert.ToInt32(base.Request.QueryString["prfid"]);
            DataSet dataSet = new DataSet();
            dataSet = member.GetMembersFriendsList();
            this.dview = dataSet.Tables[0].DefaultView;
            this.dview.Sort = SortExpression;
            this.dgFriends.DataSource = this.dview;
            this.dgFriends.DataBind();
            // Items counts only the rows on the current page; an empty list hides the grid and
            // shows the invitation text.
            if (this.dgFriends.Items.Count == 0)
            {
                this.lblMsg.Text = "There are currently no Members associated. Feel free to introduce yourself!";
                this.dgFriends.Visible = false;
            }
            dataSet.Dispose();
            dataSet = null;
            member.dbclose();
            member = null;
        }

        /// <summary>
        /// Same pattern as GetFriendsList for the garage listings, except that it clears lblMsg and
        /// hides an empty grid without any message.
        /// </summary>
        public void GetGarageDetails(string SortExpression)
        {
            this.lblMsg.Text = "";
            this.dgGarage.Visible = true;
            clsMember member = new clsMember();
            member.IntMemberId = Convert.ToInt32(base.Request.QueryString["prfid"].ToString());
            DataSet dataSet = new DataSet();
            dataSet = member.GetMemberGarageDetails();
            this.dv = dataSet.Tables[0].DefaultView;
            this.dv.Sort = SortExpression;
            this.dgGarage.DataSource = this.dv;
            this.dgGarage.DataBind();
            if (this.dgGarage.Items.Count == 0)
            {
                this.dgGarage.Visible = false;
            }
            dataSet.Dispose();
            dataSet = null;
            member.dbclose();
            member = null;
        }

        /// <summary>
        /// A user who is not signed in gets the mycomm flag and a login redirect that returns to
        /// this profile. Response.Redirect ends the request, so nothing below runs. Without a mid
        /// cookie, the friend id is kept in session for members.aspx. Otherwise FriendsInsert runs:
        /// 0 with IntSuccess 1 goes to the thank-you page, 0 with any other IntSuccess means the
        /// friend was already added, and a nonzero result shows the error text.
        /// </summary>
        private void ibtnATFL_Click(object sender, ImageClickEventArgs e)
        {
            if (!this.User.Identity.IsAuthenticated)
            {
                this.Session["mycomm"] = "yes";
                this.Response.Redirect("members.aspx?returnurl=members_profile.aspx?prfid=" + this.Request.QueryString["prfid"]);
            }
            if (this.Request.Cookies["mid"] == null)
            {
                this.Session["Type"] = "ATFL";
                string str = this.Request.QueryString["prfid"];
                this.Session["FriendID"] = this.Request.QueryString["prfid"];
                this.Response.Redirect("members.aspx?type=ATFL&toid=" + str);
            }
            else
            {
                clsClubCategory category = new clsClubCategory();
                category.IntMyid = Convert.ToInt32(this.Request.Cookies["mid"].Value);
                category.IntFriendid = Convert.ToInt32(this.Request.QueryString["prfid"]);
                if (category.FriendsInsert() == 0)
                {
                    if (category.IntSuccess == 1)
                    {
                        // The connection is closed before the redirect because the redirect ends
                        // the request and the later dbclose would never run.
                        category.dbclose();
                        category = null;
                        this.Response.Redirect("thankyou.aspx?type=addFriend");
                    }
                    else
                    {
                        this.lblMsg.Text = "This Profile is Already been Added To Your Friends List";
                    }
                }
                else
                {
                    this.lblMsg.Text = category.VcErrorMsg;
                }
                category.dbclose();
                category = null;
            }
        }

        /// <summary>
        /// A signed-in user goes straight to send_message.aspx with the displayed name and prfid.
        /// Anyone else has the name stored in session and is sent to log in, with send_message as
        /// the return page.
        /// </summary>
        private void ibtnContactme_Click(object sender, ImageClickEventArgs e)
        {
            string str = this.Request.QueryString["prfid"];
            if (!this.User.Identity.IsAuthenticated)
            {
                this.Session["Type"] = "CM";
                this.Session["ContactName"] = this.lblName.Text;
                this.Response.Redirect("members.aspx?returnurl=send_message.aspx?toid=" + str);
            }
            else
            {
                Name = this.lblName.Text.ToString();
                this.Response.Redirect("send_message.aspx?nme=" + this.lblName.Text + "&toid=" + str);
            }
        }

        /// <summary>
        /// Shows the friends panel and binds the list; the garage handler below hides the panel and
        /// rebinds the garage instead.
        /// </summary>
        private void ibtnSMF_Click(object sender, ImageClickEventArgs e)
        {
            this.pnlFriends.Visible = true;
            this.GetFriendsList("");
        }

        private void ibtnSMG_Click(object sender, ImageClickEventArgs e)
        {
            this.pnlFriends.Visible = false;
            this.GetGarageDetails("");
        }

        /// <summary>
        /// Called from OnInit before base.OnInit, so every handler is attached before the Load
        /// event fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.ibtnATFL.Click += new ImageClickEventHandler(this.ibtnATFL_Click);
            this.ibtnSMF.Click += new ImageClickEventHandler(this.ibtnSMF_Click);
            this.ibtnSMG.Click += new ImageClickEventHandler(this.ibtnSMG_Click);
            this.ibtnContactme.Click += new ImageClickEventHandler(this.ibtnContactme_Click);
            this.dgGarage.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgGarage_PageChanged);
            this.dgFriends.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgFriends_PageChanged);
            this.dgGarage.ItemDataBound += new DataGridItemEventHandler(this.dgGarage_ItemDataBound);
            base.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Does its work on the first request only. The mycomm flag set by the add-friend handler
        /// before the login redirect triggers the pending friend insert here. The flag is cleared
        /// first so that reloading the page does not repeat the insert.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.pnlFriends.Visible = false;
                if ((this.Session["mycomm"] != null) && (this.Session["mycomm"].ToString() == "yes"))
                {
                    this.lblMsg.Visible = true;
                    this.Session["mycomm"] = "";
                    clsClubCategory category = new clsClubCategory();
                    // Requires the mid cookie, which the login step is expected to set.
                    category.IntMyid = Convert.ToInt32(this.Request.Cookies["mid"].Value);
                    category.IntFriendid = Convert.ToInt32(this.Request.QueryString["prfid"]);
                    if (category.FriendsInsert() == 0)
                    {
                        if (category.IntSuccess == 1)
                        {
                            category.dbclose();
                            category = null;
                            this.Response.Redirect("thankyou.aspx?type=addFriend");
                        }
                        else
                        {
                            this.lblMsg.Text = "This Profile is Already been Added To Your Friends List";
                        }
                    }
                    else
                    {
                        this.lblMsg.Text = category.VcErrorMsg;
                    }
                    category.dbclose();
                    category = null;
                }
                // Reached only when no successful add redirected away above.
                this.GetDetails();
                this.GetGarageDetails("");
            }
        }

        /// <summary>
        /// Each garage sort handler clears the message and rebinds by one column in the DataView's
        /// default ascending order. The name must match a column of the garage table.
        /// </summary>
        public void SortDateListed(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetGarageDetails("dtDate");
        }

        public void SortLocation(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetGarageDetails("vcState");
        }

        /// <summary>
        /// The handlers with a _Click suffix sort the friends list in the same way.
        /// </summary>
        public void SortLocation_Click(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetFriendsList("vcState");
        }

        public void SortMake(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetGarageDetails("vcMake2");
        }

        public void SortMembers_Click(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetFriendsList("cUserType");
        }

        public void SortModel(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetGarageDetails("vcModel2");
        }

        public void SortPrice(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetGarageDetails("mPrice");
        }

        public void SortUser_Click(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetFriendsList("vcUsername");
        }

        public void SortYear(object sender, EventArgs e)
        {
            this.lblMsg.Text = "";
            this.GetGarageDetails("vcYear");
        }
    }
}
