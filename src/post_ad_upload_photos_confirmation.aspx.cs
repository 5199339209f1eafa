/*
 * Confirmation page shown after photo upload that adapts its layout to the visitor's user type. On
 * load it reads the cUserType cookie: dealers have three table cells hidden and the step label set
 * to 3 of 3, and everyone else sees those cells and 6 of 6. The image button sends the user to
 * Default.aspx. Handlers are wired in InitializeComponent during OnInit, before Load fires.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for post_ad_upload_photos_confirmation.
	/// </summary>
	public class post_ad_upload_photos_confirmation : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdHV;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdPayment;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdReg;
		protected System.Web.UI.HtmlControls.HtmlTableCell tdStepTitle;
	
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			Response.Redirect("Default.aspx");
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
			// The null check must come first because a missing cookie gives null. The string
			// comparison is case-sensitive, so only the exact value "dealer" counts as a dealer.
			if(Request.Cookies["cUserType"]!=null && Request.Cookies["cUserType"].Value=="dealer")
			{
				tdHV.Style.Add("display","none");
				tdPayment.Style.Add("display","none");
				tdReg.Style.Add("display","none");
				tdStepTitle.InnerHtml="<b>Step 3 of 3</b>";
			}
			else
			{
				// A missing cookie or any other value lands here, so all three cells are forced
				// visible.
				tdHV.Style.Add("display","block");
				tdPayment.Style.Add("display","block");
				tdReg.Style.Add("display","block");
				tdStepTitle.InnerHtml="<b>Step 6 of 6</b>";
			}
		}
	}
}
