/*
 * Sends a visitor whose subscription has not expired straight to a valuation guide, looking up
 * their rows by the member id in the "mid" cookie and choosing the page by each row's user type.
 * With no usable cookie or no current row, the page renders, and its image button redirects to the
 * price guide. OnInit wires both handlers before Page_Load runs.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Classic
{
	/// <summary>
	/// Summary description for subscribehvt.
	/// </summary>
	public class subscribehvt : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubscribe;

		private void ibtnSubscribe_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Classic_Car_Price_Guide.aspx");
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
			this.ibtnSubscribe.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubscribe_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (Request.Cookies["mid"] != null && Request.Cookies["mid"].Value.Trim() != "")
			{
				int valid=0;
				string strUserId = "";
				strUserId = Request.Cookies["mid"].ToString();
			
				if ( Request.Cookies["mid"] != null )
				{
					// A non-numeric cookie value makes int.Parse throw here, before the try block.
					valid=int.Parse(Request.Cookies["mid"].Value);
					clsMember ObjMSubscription = new clsMember();
					ObjMSubscription.IntMemberId =valid;
					DateTime dtToday=DateTime.Now;
					
					System.Data.SqlClient.SqlDataReader dr;
					try
					{
					dr=ObjMSubscription.GetMemberHVTSubsciberDetails();
					if(dr != null)
					{
						while(dr.Read())
						{
							DateTime dtExp=Convert.ToDateTime(dr["dtExpiresOn"].ToString().Trim());
							// An expiry time equal to now still counts as current; the first such
							// row with type "dealer" or "member" redirects.
							if(DateTime.Compare(dtToday,dtExp) <0 || DateTime.Compare(dtToday,dtExp) == 0)
							{
								if(dr["cUserType"].ToString().Trim() == "dealer")
									Response.Redirect("dealers_inventory_valuation_guide.aspx");
								if(dr["cUserType"].ToString().Trim() == "member")
									Response.Redirect("members_my_valuation_guide.aspx");
							}
						}
					}
					
					}
					finally
					{
						// Runs even when Response.Redirect ends the request inside the loop, so
						// the connection is closed either way.
						ObjMSubscription.dbclose();
					}
					ObjMSubscription = null; 
				}
			}
		}
	}
}
