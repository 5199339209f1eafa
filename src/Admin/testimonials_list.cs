/*
 * Lists testimonials in a paged grid and deletes them on request. On first load, Page_Load shows a
 * status message chosen by the "type" query value and binds the grid; paging and deletes rebind it
 * through GetTestimonials. A delete click stores the row's id in intTestimonialID, and
 * DeleteTestimonial passes it to clsAdmin. Each data call creates its own clsAdmin and closes it
 * afterward.
 */
#region "Namespaces"

using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace Classic.Admin
{
	public class testimonials_list : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgTestimonials;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// Carries the chosen id from the item command to DeleteTestimonial within a single
		/// request.
		/// </summary>
		private int intTestimonialID=0;

		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				if(Request.QueryString["type"]!=null)
				{
					//update
					if(Request.QueryString["type"]== "UpdateTest")
						lblMessage.Text="Testmonial Updated Successfully";
					//add
					if(Request.QueryString["type"]== "addTest")
						lblMessage.Text="Testmonial Added Successfully";
				}
				GetTestimonials();
			}
		}
		#endregion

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
			dgTestimonials.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgTestimonials_ItemCommand);
			dgTestimonials.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgTestimonials_PageChanged);
			dgTestimonials.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgTestimonials_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region "Get Testimonials"
		public void GetTestimonials()
		{
			dgTestimonials.Visible=true;
			clsAdmin objAdmin=new clsAdmin();
			dgTestimonials.DataSource=objAdmin.GetTestimonials();
			dgTestimonials.DataBind();
			// Items counts only the rows of the current page.
			if(dgTestimonials.Items.Count==0)
			{
				lblMessage.Text="There are no Testimonials";
				dgTestimonials.Visible=false;
			}
			objAdmin.dbclose();
			objAdmin=null;
		}
		#endregion

		#region "Page Changed event"
		private void dgTestimonials_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The index is set before rebinding so that the new data shows the requested page.
			dgTestimonials.CurrentPageIndex=e.NewPageIndex;
			GetTestimonials();
		}
		#endregion
	
		#region "Item Data Bound Event"
		
		private void dgTestimonials_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				ImageButton ibtnDelete=(ImageButton)e.Item.FindControl("ibtnDelete");
				// If the user cancels the confirm, the click returns false and no postback occurs,
				// so the Delete command never fires.
				ibtnDelete.Attributes["onclick"]="javascript:return confirm('Are you sure you want to Delete this Testimonial')";
			}
		}
		#endregion

		#region "Item Command for Testimonial List"

		private void dgTestimonials_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete")
			{
				// The first cell must hold the integer id as text, otherwise int.Parse throws.
				intTestimonialID=int.Parse(e.Item.Cells[0].Text);
				DeleteTestimonial();
			}
		}
		#endregion

		#region "Delete Testimonial"

		public void DeleteTestimonial()
		{
			clsAdmin objAdmin=new clsAdmin();
			objAdmin.IntTestmonialid=intTestimonialID;
			int intResult=objAdmin.DeleteTestimonial();
			// A result of zero means success; on any other value the error text is shown and the
			// grid is not rebound.
			if(intResult==0)
			{
				lblMessage.Text="Testimonial Deleted Sucessfully";
				GetTestimonials();
			}
			else
				lblMessage.Text=objAdmin.VcErrorMsg;
			objAdmin.dbclose();
			objAdmin=null;
		}
		#endregion
	}
}
