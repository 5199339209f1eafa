/*
 * Lets a signed-in user post a reply to a forum topic whose id comes from the topicid query
 * string. A topic id held in session is first moved into the query string by a redirect. On first
 * load the page shows the topic's title and body, HTML-encoded. On submit it inserts the reply
 * through clsForum and then increments the topic's reply count. It redirects to a thank-you page
 * when the insert returns 0, and otherwise shows the error text.
 */
using System;
using System.Data.SqlClient;
using HandleUrl;

namespace Classic {
	public class car_postreply : System.Web.UI.Page {
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblTopic;
		protected System.Web.UI.WebControls.Label lblTopicBody;
		protected System.Web.UI.WebControls.TextBox txtReply;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrReply;

		/// <summary>
		/// Fills the labels only when the reader returns a row; int.Parse throws when topicid is
		/// missing or not a number.
		/// </summary>
		private void GetForumTopicData() {
            clsForum objForum = new clsForum();

            objForum.IntForumTopicId = int.Parse(Request.QueryString["topicid"]);

            SqlDataReader drForumTopic = objForum.SelectForumTopicById();

            if (drForumTopic.Read()) {
                lblTopic.Text = Server.HtmlEncode(drForumTopic["vcTopic"].ToString());
                lblTopicBody.Text = Server.HtmlEncode(drForumTopic["vcReply"].ToString());
            }

            drForumTopic.Close();

            objForum.dbclose();
            objForum = null;
        }

        private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
            // Needs both passing validators and a signed-in user; otherwise the click does
            // nothing.
            if (Page.IsValid && User.Identity.IsAuthenticated) {
                clsForum objForum = new clsForum();

                objForum.IntForumTopicId = int.Parse(Request.QueryString["topicid"]);
                objForum.VcName = User.Identity.Name;
                objForum.VcReply = txtReply.Text.Trim();
                objForum.DtLastDate = DateTime.Now;

                // A return of 0 from ForumReplyInsert leads to the redirect; any other value keeps
                // the user here with VcErrorMsg shown.
                if (objForum.ForumReplyInsert() == 0) {
                    if (objForum.IncrementForumTopicRepliesCount() == 0) {
                        // Forum Topic Replies Count Incremented Successfully!!! Do Nothing...
                        objForum.dbclose();
                        objForum = null;
                    } else {
                        lblMessage.Text = objForum.VcErrorMsg;
                        objForum.dbclose();
                        objForum = null;
                    }

                    // Passes forumid and topicid on unchanged through the query string.
                    Response.Redirect("forumthankyou.aspx?type=postforumreply&forumid=" + Request.QueryString["forumid"] + "&topicid=" + Request.QueryString["topicid"]);
                } else {
                    lblMessage.Text = objForum.VcErrorMsg;
                    objForum.dbclose();
                    objForum = null;
                }
            }
        }

        private void InitializeComponent() {    
            this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, System.EventArgs e) {
            // Runs only when the session holds a topic id and the URL lacks one; removing it first
            // stops the redirected request from repeating this step.
            if (Session["topicid"] != null && Request.QueryString["topicid"] == null) {
                string strTopicId = Session["topicid"].ToString();
                Session.Remove("topicid");
                Response.Redirect("car_postreply.aspx?forumid=" + Request.QueryString["forumid"] + "&topicid=" + strTopicId);
            }

            if (!IsPostBack) {
                // Calls validateReply in the browser whenever the reply text changes.
                txtReply.Attributes.Add("onChange", "javascript:return validateReply();");

                GetForumTopicData();
            }
        }
	}
}
