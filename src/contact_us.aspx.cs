/*
 * A contact form that stores a visitor's details and comments, then mails a copy to the site
 * administrator. Page_Load attaches the client script handlers and, on first load, fills the state
 * list through StateList. On a valid submit, the fields are copied into clsGeneral and saved with
 * ContactUsInsert. A zero result from the save builds an HTML summary and mails it from the
 * visitor's typed address to the AdminEmail setting before redirecting. Any other result shows
 * VcErrorMsg.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for contact_us.
	/// </summary>
	public class contact_us : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrAddress;
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.RegularExpressionValidator valeEmail;

		protected System.Web.UI.WebControls.RequiredFieldValidator valrCity;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrCompany;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrFax;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrJobTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPhone;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrState;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator valePhone;
		protected System.Web.UI.WebControls.RegularExpressionValidator valeZip;
		protected System.Web.UI.WebControls.RegularExpressionValidator valeFax;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.DropDownList ddlState;

		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtCompany;
		protected System.Web.UI.WebControls.TextBox txtComments;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFax;
		protected System.Web.UI.WebControls.TextBox txtJobTitle;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtZip;
		
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				clsGeneral objGeneral=new clsGeneral();

				string strMsg="";
				
				objGeneral.VcName=txtName.Text;
				objGeneral.VcEmail=txtEmail.Text;
				objGeneral.VcAddress=txtAddress.Text;
				objGeneral.VcJobTitle=txtJobTitle.Text;
				objGeneral.VcCompany=txtCompany.Text;
				objGeneral.VcCity=txtCity.Text;
				// The state's display text is stored, not its intStateID value. valrState's
				// "Select" initial value blocks the placeholder.
				objGeneral.VcState=ddlState.SelectedItem.Text;
				objGeneral.VcZip=txtZip.Text;
				objGeneral.VcPhone=txtPhone.Text;

				// Fax and comments are assigned only when typed, so otherwise the properties keep
				// whatever clsGeneral starts them with.
				if(txtFax.Text.Length>0)
					objGeneral.VcFax=txtFax.Text;
				if(txtComments.Text.Length>0)
					objGeneral.VcComments=txtComments.Text;
				
				
				
				if(objGeneral.ContactUsInsert()==0)
				{
					string strBody="";
					strBody+="<html><head><title>www.ObroTix.com</title></head><body><br>Dear Visitor,";
					// strMsg is still empty here, so the name simply follows a single space.
					strBody=strBody+"<br><b>Name:</b>"+strMsg+" "+txtName.Text.ToString();
					strBody=strBody+"<br><b>Address:</b>"+txtAddress.Text.ToString();
					strBody=strBody+"<br><b>JobTitle:</b>"+txtJobTitle.Text.ToString();
					strBody=strBody+"<br><b>Company:</b>"+txtCompany.Text.ToString();
					strBody=strBody+"<br><b>City:</b>"+txtCity.Text.ToString();
					strBody=strBody+"<br><b>Zip Code:</b>"+txtZip.Text.ToString();
					strBody=strBody+"<br><b>Telephone:</b>"+txtPhone.Text.ToString();
					strBody=strBody+"<br><b>Fax:</b>"+txtFax.Text.ToString();
					strBody=strBody+"<br><b>Comments:</b>"+txtComments.Text.ToString()+"</body></html>";
					clsGeneral objMail=new clsGeneral();
					// The body lists neither email nor state, and the visitor's email appears only
					// as the From address. The SendMail result is ignored, so the redirect happens
					// whether or not the mail went out.
					objMail.SendMail(txtEmail.Text,ConfigurationSettings.AppSettings["AdminEmail"],"Classic AutoNetwork:Contact Us",strBody);
					objMail=null;
					// The connection is closed before the redirect, because Response.Redirect ends
					// the request and later lines would not run.
					objGeneral.dbclose();
					objGeneral=null;
					Response.Redirect("thankyou.aspx?type=Contact");
				}
				else
				{
					lblMessage.Text=objGeneral.VcErrorMsg;
					objGeneral.dbclose();
					objGeneral=null;
				}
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Added on every request, postbacks included, so the script handlers are always
			// present on the rendered boxes.
			txtAddress.Attributes.Add("onchange", "fun()");
			txtComments.Attributes.Add("onchange", "fun1()");

			if(!Page.IsPostBack)
			StateList();
		}
		/// <summary>
		/// Binds the state dropdown, showing vcStateName with intStateID as each value, then puts a
		/// "Select" item at index 0. The item is inserted after DataBind so binding does not remove
		/// it. Its value, "Select", matches valrState.InitialValue, so the required validator fails
		/// while it is chosen.
		/// </summary>
		public void StateList()
		{
			clsGeneral objGetState=new clsGeneral();
			objGetState.VcCountryname="233";
			ddlState.DataSource=objGetState.StateGet();
			ddlState.DataTextField="vcStateName";
			ddlState.DataValueField="intStateID";
			ddlState.DataBind();
			ddlState.Items.Insert(0,"Select");
			ddlState.SelectedIndex=0;
			valrState.InitialValue="Select";
			valrState.ControlToValidate="ddlState";
			// The connection is closed only after DataBind has read the data source.
			objGetState.dbclose();
			objGetState=null;
		}

		
	}
}
