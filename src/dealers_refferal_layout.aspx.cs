/*
 * Shows a member's referral earnings, computed when the page first loads. It sums the intAd and
 * intSignUp counts over every row returned for the member id in the "mid" cookie, at 20 each.
 */
namespace Classic

{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;

    public class dealers_refferal_layout : System.Web.UI.Page
    {	
		protected System.Web.UI.WebControls.Label lblRefAmt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				int Amount=0;
				clsMember objMember = new clsMember();
				objMember.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
				SqlDataReader dr=objMember.MemberRefferalAmount();
				// Every row adds to the total. For example, rows (2, null) and (0, 1) give 2×20 +
				// 1×20 = 60.
				while (dr.Read())
				{

					// A null column adds nothing, and the other column is still counted.
					if(dr["intAd"]!=System.DBNull.Value)
					{
						Amount=Amount+(Convert.ToInt32(dr["intAd"].ToString())*20);
						
					}

					if(dr["intSignUp"]!=System.DBNull.Value)
					{
						Amount=Amount+(Convert.ToInt32(dr["intSignUp"].ToString())*20);
						
					}
				}
				// The reader is closed before dbclose and before the total is shown.
				dr.Close();
				objMember.dbclose();
				objMember=null;
				lblRefAmt.Text=Amount.ToString();	
			}
			

		}

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
			
		

			this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

    }

}
