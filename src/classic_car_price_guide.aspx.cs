/*
 * Takes a vehicle and contact-details request from the visitor and e-mails it as an HTML table. On
 * every load the page passes the list of years from clsMake to CsToJsArray under the name
 * arrYears. It also makes the submit button's onclick return fnValidateForm(), so the browser can
 * cancel the postback. When the click does post back and the server validators pass,
 * ibtnSubmitPg_Click builds the table from the hidden year, make and model inputs and the text
 * boxes, mails it, queues an alert script and empties the text boxes. Any exception in the click
 * handler is logged and swallowed.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using HandleUrl;

namespace Classic
{
	/// <summary>
	/// Summary description for classic_car_price_guide.
	/// </summary>
	public class Classic_Car_Price_Guide : System.Web.UI.Page
	{
		
		public decimal dFractionAmount=0m;
		public string strBasic="";
		public string strNextPayment="";
		public string strPayPeriod="";
		public string strPNRefNo="";
		public string strPrevAmt="";
		public string strProfileId="";
		public string strRespMsg="";
		public string strTrxPnRef="";
		public string strTranRst;
		#region Webcontrol Declaration
		protected System.Web.UI.HtmlControls.HtmlSelect ddlCarYear;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlMake;
		protected System.Web.UI.HtmlControls.HtmlSelect ddlModel;
		protected System.Web.UI.WebControls.DropDownList ddlState;
		protected System.Web.UI.WebControls.Label lblErrMsg;		
		protected System.Web.UI.WebControls.RegularExpressionValidator regEmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator regZip;		
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlCarYear;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlFName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlLName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMake;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlModel;
        
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblSummary;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;	
		#endregion
		protected System.Web.UI.WebControls.TextBox txtAddress;
		protected System.Web.UI.WebControls.TextBox txtCity;
		protected System.Web.UI.WebControls.TextBox txtCondition;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFName;
		protected System.Web.UI.WebControls.TextBox txtLName;
		protected System.Web.UI.WebControls.TextBox txtMileage;
		protected System.Web.UI.WebControls.TextBox txtOtherInfo;
		protected System.Web.UI.WebControls.TextBox txtPhone;
		protected System.Web.UI.WebControls.TextBox txtState;
		protected System.Web.UI.WebControls.TextBox txtZip;	
		protected System.Web.UI.WebControls.ImageButton ibtnSubmitPg;
		/// <summary>
		/// Year, make and model reach the mail body through these hidden inputs, not through the
		/// ddlCarYear, ddlMake and ddlModel selects.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidMake;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidModel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidYear;
		protected System.Web.UI.WebControls.Literal litContactMemberInfo;
		protected System.Web.UI.HtmlControls.HtmlTableCell idContactInfo;
		
		

		/// <summary>
		/// Empties the vehicle-detail and contact text boxes so the form re-renders blank after a
		/// send; the hidden year, make and model inputs and the selects keep their values.
		/// </summary>
		private void clearField()
		{
			txtMileage.Text = "";
			txtCondition.Text = "";
			txtOtherInfo.Text = "";
			
			txtFName.Text = "";
			txtLName.Text = "";
			txtEmail.Text = "";
			txtPhone.Text = "";
			txtAddress.Text = "";
			txtCity.Text = "";
			txtState.Text = "";
			txtZip.Text = "";
			
		}
		/// <summary>
		/// The whole handler sits in a try block: a missing app setting, a mail failure or any
		/// other exception skips the alert and clearField and is only written to the log, so the
		/// user sees no message.
		/// </summary>
		private void ibtnSubmitPg_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			clsAdmin.WriteLog("Classic_Car_Price_Guide.cs","ibtnSubmitPg_Click: Start");
			try
			{
				// IsValid reflects the required-field and regular-expression validators; when any
				// of them fails nothing is sent, and the End log line is still written.
				if(Page.IsValid)
				{
					string strBody = "";
					// One table row per field, in the order year, make, model, mileage, condition,
					// other info, first name, last name, email, phone, address, city and zip;
					// txtState is not part of the body.
					strBody= "<html><head></head>"+
						"<body>"+
						"<table cellspacing='2' cellpadding='2' width='100%' border='0'>"+						
						"<tr><td align='left' valign='top' width='25%'>Year:</td>"+
						"<td align='left' valign='top' width='74%'>"+hidYear.Value.ToString()+"</td>"+
						"</tr>"+
						"<tr>"+
						"<td align='left' valign='top'>Make:</td>"+
						"<td align='left' valign='top'>"+hidMake.Value.ToString()+"</td>"+
						"</tr><tr>"+
						"<td align='left' valign='top'>Model:</td>"+
						"<td align='left' valign='top'>"+hidModel.Value.ToString()+"</td>"+
						"</tr>"+
						"<tr>"+
						"<td align='left' valign='top'>Mileage:</td>"+
						"<td align='left' valign='top'>"+txtMileage.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>Condition:</td>"+
						"<td align='left' valign='top'>"+txtCondition.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>Other Info:</td>"+
						"<td align='left' valign='top'>"+txtOtherInfo.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr>"+
						"<td align='left' valign='top'>First Name:</td>"+
						"<td align='left' valign='top'>"+txtFName.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>Last Name:</td>"+
						"<td align='left' valign='top'>"+txtLName.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr>"+
						"<td align='left' valign='top'>Email Address:</td>"+
						"<td align='left' valign='top'>"+txtEmail.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>Phone:</td>"+
						"<td align='left' valign='top'>"+txtPhone.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>Address:</td>"+
						"<td align='left' valign='top'>"+txtAddress.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>City:</td>"+
						"<td align='left' valign='top'>"+txtCity.Text.ToString()+"</td>"+
						"</tr>"+
						"<tr><td align='left' valign='top'>Zip Code:</td>"+
						"<td align='left' valign='top'>"+txtZip.Text.ToString()+"</td>"+
						"</tr>"+
						"</table></body></html>";
					
					clsGeneral objclsGeneral=new clsGeneral();
					// Arguments are the WelcomeEmail and RequestEmail app settings, the subject
					// New Request and the body; if either key is absent, ToString on the null
					// setting throws and control goes to the catch.
					objclsGeneral.SendMail(ConfigurationSettings.AppSettings["WelcomeEmail"].ToString(),
						ConfigurationSettings.AppSettings["RequestEmail"].ToString(),"New Request",strBody);
					string strResult = "";
					strResult = "<script language='javascript'>" +
						" alert('Your Request Forwarded Successfully');" +
						"</script>";
					
					// Startup scripts render at the end of the form, so the alert shows once the
					// page has loaded; a second registration with key 1 in the same request would
					// be ignored.
					Page.RegisterStartupScript("1",strResult);
					// Reached only when SendMail returns, so a failed send leaves the user's input
					// in place.
					clearField();
				}
				clsAdmin.WriteLog("Classic_Car_Price_Guide.cs","ibtnSubmitPg_Click: End");
			}
			
			catch(Exception ex)
			{
				clsAdmin.WriteLog("Classic_Car_Price_Guide.cs","ibtnSubmitPg_Click.Exception ="+ex.ToString());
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
			this.ibtnSubmitPg.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmitPg_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on every request, postbacks included, and before the click handler, so the year
		/// array is emitted again whenever the page re-renders.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			litContactMemberInfo.Text = "Contact information:";
			// If fnValidateForm returns false, the browser stops the postback and
			// ibtnSubmitPg_Click never runs.
			ibtnSubmitPg.Attributes.Add("onclick","return fnValidateForm()");
						
			clsMake objclsMake=new clsMake();
			DataSet dsYears=new DataSet();
			dsYears = objclsMake.GetAllIVYearsDS();
			// Passes the first table and its Year column to clsMake.CsToJsArray, with arrYears as
			// the array name.
			objclsMake.CsToJsArray(this, dsYears.Tables[0],"arrYears","Year");
			dsYears.Dispose();
			objclsMake.dbclose();
			objclsMake = null;
		}
	}
}
