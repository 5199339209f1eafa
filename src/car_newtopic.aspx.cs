/*
 * Lets a signed-in member start a new forum topic. Page_Load sends anyone without authentication
 * or a Username cookie to members.aspx, carrying the forumid back; on first render it attaches a
 * client-side check to the message box. On submit, a clsForum object is filled from the query
 * string, the cookie and the trimmed text boxes. The topic insert and then the reply insert run on
 * that object, and success redirects to the thank-you page.
 */
using System;
using HandleUrl;

namespace Classic {
	public class car_newtopic : System.Web.UI.Page {
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.TextBox txtTopic;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrTopic;

		/// <summary>
		/// The reply insert runs only when the topic insert returns 0. Any other result shows
		/// VcErrorMsg in lblMessage.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
		    if (Page.IsValid) {
                clsForum objForum = new clsForum();

                objForum.IntForumPostId = int.Parse(Request.QueryString["forumid"]);
                objForum.VcName = Request.Cookies["Username"].Value;
                objForum.VcTopic = txtTopic.Text.Trim();
                objForum.VcReply = txtMessage.Text.Trim();

                if (objForum.ForumTopicInsert() == 0) {
                    if (objForum.ForumReplyInsert() == 0) {
                        // dbclose runs before Redirect because Redirect ends the request, so later
                        // lines would not run.
                        objForum.dbclose();
                        objForum = null;
                        Response.Redirect("forumthankyou.aspx?type=addforumtopic&forumid=" + Request.QueryString["forumid"]);
                    } else {
                        lblMessage.Text = objForum.VcErrorMsg;
                        objForum.dbclose();
                        objForum = null;
                    }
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

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the handlers are attached before Load
        /// fires.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, System.EventArgs e) {
            // A topic is posted under the signed-in member's name: others sign in first, as the forum pages send them.
            if (!User.Identity.IsAuthenticated || Request.Cookies["Username"] == null) {
                Response.Redirect("members.aspx?returnUrl=car_newtopic.aspx?forumid=" + Request.QueryString["forumid"]);
                return;
            }
            // Control attributes persist in view state, so adding this once on first render covers
            // postbacks.
            if (!IsPostBack) {
                txtMessage.Attributes.Add("onChange", "javascript: return validateMessage();");
            }
        }
	}
}
