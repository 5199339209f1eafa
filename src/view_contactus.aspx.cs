/*
 * Shows one contact record, chosen by the "id" query-string value, in read-only labels when the
 * page first loads. Page_Load calls FillForm, which sets IntContactID on a clsGeneral object,
 * reads rows from ContactsbyId and copies each non-null column, HTML-encoded, into its label.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public class view_contactus : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblCName;		
		protected System.Web.UI.WebControls.Label lblComments;
		protected System.Web.UI.WebControls.Label lblEmail;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblState;
        protected System.Web.UI.WebControls.Label lblTitle;
              
             
		public void FillForm()
		{
			clsGeneral objGen=new clsGeneral();
			// A missing id converts to 0, while a non-numeric id throws a FormatException.
			objGen.IntContactID=System.Convert.ToInt32(Request.QueryString["id"]);
			System.Data.SqlClient.SqlDataReader dr;
			dr=objGen.ContactsbyId();
            // If several rows come back, later non-null values overwrite earlier ones; with no
            // rows, the labels keep their markup text.
            while(dr.Read() )
			{
				// Null columns are skipped, so that label keeps its earlier text.
				if(!(dr["vcName"]==System.DBNull.Value))
					lblName.Text=HttpUtility.HtmlEncode(dr["vcName"].ToString());
                if (!(dr["vcStateName"] == System.DBNull.Value))
                    lblState.Text = HttpUtility.HtmlEncode(dr["vcStateName"].ToString());
				if(!(dr["vcPhone"]==System.DBNull.Value))
					lblPhone.Text=HttpUtility.HtmlEncode(dr["vcPhone"].ToString());
				if(!(dr["vcEmail"]==System.DBNull.Value))
					lblEmail.Text=HttpUtility.HtmlEncode(dr["vcEmail"].ToString());
				if(!(dr["vcFax"]==System.DBNull.Value))
					lblFax.Text=HttpUtility.HtmlEncode(dr["vcFax"].ToString());
				if(!(dr["vcComments"]==System.DBNull.Value))
					lblComments.Text=HttpUtility.HtmlEncode(dr["vcComments"].ToString());
			
			}
			// The reader is closed before objGen.dbclose is called.
			dr.Close();
			objGen.dbclose();
			objGen=null;
		}
		
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			// InitializeComponent runs first so that Page_Load is attached before the Load event
			// fires.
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks do not query the database again.
			if (!Page.IsPostBack)
				FillForm();
		}
	}
}
