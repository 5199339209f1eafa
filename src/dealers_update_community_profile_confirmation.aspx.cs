/*
 * Web Forms page that adds no server-side behavior of its own: its code only subscribes an empty
 * handler to the page's Load event.
 */
namespace Classic
{
    using System;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public partial class dealers_update_community_profile_confirmation : Page
    {
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Subscribes Page_Load by hand instead of relying on name-based automatic event wiring.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
