/*
 * Edits one testimonial chosen by the tid query value. On the first request GetTestimonialDetails
 * fills the text boxes from the reader that clsAdmin.GetTestimonialDetails returns. The update
 * button sends the edited values with the same id through UpdateTestimonial, then redirects to the
 * list with type=UpdateTest on success or shows VcErrorMsg otherwise.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace Classic.Admin
{
	/// <summary>
	/// Summary description for edit_testimonial.
	/// </summary>
	public class edit_testimonial : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary valsTestimonials;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrLocation;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPdate;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrDescription;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
				GetTestimonialDetails();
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
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public void GetTestimonialDetails()
		{

			clsAdmin objTest = new clsAdmin();
			// int.Parse throws when tid is missing or not a whole number.
			objTest.IntTestmonialid=int.Parse(Request.QueryString["tid"]);
			SqlDataReader dr = objTest.GetTestimonialDetails();
			// With no matching row the boxes stay empty and VcErrorMsg is shown.
			if(dr.HasRows)
			{
				while(dr.Read())
				{
					// Each column is checked for DBNull, so a null field leaves its box empty
					// instead of showing text.
					if(dr["vcName"]!=DBNull.Value)
						txtName.Text=dr["vcName"].ToString();
					if(dr["vcLocation"]!=DBNull.Value)
						txtLocation.Text=dr["vcLocation"].ToString();
					if(dr["dtPost"]!=DBNull.Value)
						txtDate.Text=DateTime.Parse(dr["dtPost"].ToString()).ToShortDateString();
					if(dr["vcDescription"]!=DBNull.Value)
						txtDescription.Text=dr["vcDescription"].ToString();
				}
				dr.Close();
			}
			else
				lblMsg.Text = objTest.VcErrorMsg;
			
			objTest.dbclose();
			objTest=null;

		}

		private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				clsAdmin objTest = new clsAdmin();
				// The id comes from the query string again, not from the form, so the record
				// updated is the one that was loaded.
				objTest.IntTestmonialid=int.Parse(Request.QueryString["tid"]);
				objTest.VcName = txtName.Text;
				objTest.VcLocation = txtLocation.Text;
				objTest.DtPost = DateTime.Parse(txtDate.Text);
				objTest.VcDescription = txtDescription.Text;

				int intResult = objTest.UpdateTestimonial();

				if(intResult == (int) enumResultType.Success)
				{
					// Closed before Redirect because Redirect ends the response and the lines
					// after the if would not run.
					objTest.dbclose();
					objTest = null;
					Response.Redirect("testimonials_list.aspx?nav=TSM&type=UpdateTest");
				}
				else
					lblMsg.Text = objTest.VcErrorMsg;

				objTest.dbclose();
				objTest = null;
			}
		}
	}
}
