namespace Classic
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;


	///	<summary>
	///		Summary description for edit_Make.
	///	</summary>
	public class edit_Make : System.Web.UI.Page
	{
		protected ImageButton ibtnSubmit;
		protected Label lblMsg;
		protected TextBox txtMake;
		protected RequiredFieldValidator valrMake;
		protected ValidationSummary valsMake;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)

				//Calling Function to Get Selected Make Details
				GetMakeDetails();
		}

		public void GetMakeDetails()
		{
			clsAdmin objAdmin=new clsAdmin();	

			//Assigning Make ID to Make Property
			objAdmin.IntMake = int.Parse(Request.QueryString["mid"]);

			//To Execute GetMakeDetails Procedure
			SqlDataReader dr=objAdmin.GetMakeDetails();
			// An empty result shows the class's error message instead of a name.
			if (dr.HasRows)
			{
				// If several rows come back, the last non-null vcMake wins.
				while (dr.Read())
				{
					if (dr["vcMake"]!=System.DBNull.Value)
						txtMake.Text=dr["vcMake"].ToString();
				}
				dr.Close();
			}
			else
				lblMsg.Text=objAdmin.VcErrorMsg;
			objAdmin.dbclose();	
			objAdmin=null;
		}

		#region "Web Form Designer generated code"
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ibtnSubmit_Click(object sender, ImageClickEventArgs e)
		{
			// The query string must carry a numeric mid; int.Parse throws otherwise.
			clsAdmin objAdmin = new clsAdmin();

			//Assigning Make ID to Make Property
			objAdmin.IntMake=int.Parse(Request.QueryString["mid"]);

			//Assigning Make name to Make property
			objAdmin.VcMake=txtMake.Text;

			//To Execute UpdateMakeDetails Procedure
			if (objAdmin.UpdateMakeDetails()==0)
			{
				// Closed before the redirect, since Response.Redirect ends the request.
				objAdmin.dbclose();	
				objAdmin=null;
				Response.Redirect("makes_list.aspx?type=UpdateMake&nav=MAM");
			}

			else

				//Displaying error message in case of any failure
				lblMsg.Text=objAdmin.VcErrorMsg;

			// Reached only on failure; on success the redirect has already ended the request.
			objAdmin.dbclose();	
			objAdmin=null;
		}	
	}
}
