/*
 * Loads one testimonial, chosen by the "tid" query-string value, into editable text boxes and
 * saves the edited values back. On the first request Page_Load calls GetTestimonialDetails, which
 * reads the record through clsAdmin and fills the name, location, date and description boxes. When
 * the update image button posts back with valid input, ibtnUpdate_Click copies the boxes onto a
 * new clsAdmin for the same id and calls UpdateTestimonial. A zero result redirects to the
 * testimonials list; any other result shows the clsAdmin error text in lblMsg.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic.valbeVo
{
	public class edit_testimonial : System.Web.UI.Page
	{
		#region Variable Declaration
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrDescription;
		protected System.Web.UI.WebControls.ValidationSummary valsTestimonials;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtLocation;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPdate;
		protected System.Web.UI.WebControls.ImageButton ibtnUpdate;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrLocation;

		#endregion
	
		#region Methods
            public void GetTestimonialDetails()
            {
                clsAdmin objClsAdmin = new clsAdmin();
                // int.Parse throws if tid is absent or not an integer, so the page needs a numeric
                // tid in its URL.
                objClsAdmin.IntTestmonialid= int.Parse(Request.QueryString["tid"]);
                SqlDataReader objSqlDataReader = objClsAdmin.GetTestimonialDetails();
                // With no rows the boxes stay empty and lblMsg shows the error text held by
                // clsAdmin.
                if(objSqlDataReader.HasRows)
                {
                    while(objSqlDataReader.Read())
                    {
                        // Each column is checked for DBNull on its own, so a null column leaves
                        // only its box unchanged.
                        if(!objSqlDataReader["vcName"].Equals(System.DBNull.Value))
                            txtName.Text = objSqlDataReader["vcName"].ToString();
                        if(!objSqlDataReader["vcLocation"].Equals(System.DBNull.Value))
                            txtLocation.Text=objSqlDataReader["vcLocation"].ToString();
                        if(!objSqlDataReader["dtPost"].Equals(System.DBNull.Value))
                            txtDate.Text = DateTime.Parse(objSqlDataReader["dtPost"].ToString()).ToShortDateString();
                        if(!objSqlDataReader["vcDescription"].Equals(System.DBNull.Value))
                            txtDescription.Text = objSqlDataReader["vcDescription"].ToString();
                    }
                    objSqlDataReader.Close ();
                }
                else 
                    lblMsg.Text = objClsAdmin.VcErrorMsg;
                objClsAdmin.dbclose();
                objClsAdmin = null;
            }
		#endregion
	
		#region Control Events
            private void ibtnUpdate_Click(object sender, System.Web.UI.ImageClickEventArgs e)
            {
                if(Page.IsValid)
                {
                    clsAdmin objClsAdmin=new clsAdmin();
                    objClsAdmin.IntTestmonialid= int.Parse(Request.QueryString["tid"]);
                    objClsAdmin.VcName = txtName.Text;
                    objClsAdmin.VcLocation = txtLocation.Text;
                    // DateTime.Parse uses the current culture and throws if the text cannot be
                    // read as a date.
                    objClsAdmin.DtPost = DateTime.Parse(txtDate.Text);
                    objClsAdmin.VcDescription = txtDescription.Text;
                    if(objClsAdmin.UpdateTestimonial() == 0)
                    {
                        objClsAdmin.dbclose();
                        objClsAdmin = null;
                        // Redirect ends the response, so the connection is closed before it and
                        // the close below runs only when the update returns non-zero.
                        Response.Redirect("testimonials_list.aspx?nav=TSM&type=UpdateTest");
                    }
                    else
                        lblMsg.Text = objClsAdmin.VcErrorMsg;
                    objClsAdmin.dbclose();
                    objClsAdmin = null;
                }
            }
		#endregion
	
		#region Web Designer Source
		
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.ibtnUpdate.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnUpdate_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
	    private void Page_Load(object sender, System.EventArgs e)
        {
            // Loading only on the first request keeps the user's posted edits from being
            // overwritten before ibtnUpdate_Click reads them.
            if(!Page.IsPostBack)
                GetTestimonialDetails();
        }
	}
}
