/*
 * Lets a dealer edit the HTML text of one of four site pages (Home, Services, Contact, Locate) in
 * a rich-text editor and store it through clsWebsite. The first GET builds a per-user image folder
 * from the Username cookie. When a page query value is present, that first GET also selects the
 * page in ddlPage and loads its stored text. Changing the drop-down redirects back with the new
 * page in the query string, so loading always happens on a fresh request rather than a postback.
 * Save updates the record and reports the outcome, while Submit updates it and then previews it;
 * every database call uses the dealer id parsed from the mid cookie.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for content_management.
	/// </summary>
	public partial class content_management : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// Item values Home, Services, Contact and Locate select both the column read in
		/// GetPageDetails and the update method called on save or submit.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlPage;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrPage;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrContent;
		protected System.Web.UI.WebControls.ImageButton ibtnSave;
		protected System.Web.UI.HtmlControls.HtmlTableRow trContent;
		protected System.Web.UI.HtmlControls.HtmlTableRow trSave;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected FredCK.FCKeditorV2.FCKeditor txtContent;
		protected System.Web.UI.WebControls.CheckBox chkPreview;
		protected System.Web.UI.WebControls.ValidationSummary valsContentmgmt;

		/// <summary>
		/// Setup runs only on the first request; on postbacks the editor content and row visibility
		/// come back from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				txtContent.BasePath="/classic/FckEditor/";
				string name=Request.Cookies["Username"].Value;
				// Rejects a cookie value that has any directory part or is made only of dots (such
				// as ".."), so the folder created below is a single name under the images folder.
				if(name!=Path.GetFileName(name) || name.Trim('.').Length==0)
					throw new HttpException(400,"Bad Request");

				// A creation failure only shows in lblMessage; loading continues and the returned
				// path is not used.
				this.CreateFolder(Server.MapPath(ConfigurationSettings.AppSettings["DealerSiteImages"]),name);
				// The FCKeditor file browser reads this session entry as the root for this user's
				// uploads, matching the folder just created.
				Session["FCKeditor:UserFilesPath"]="/classic/"+ConfigurationSettings.AppSettings["DealerSiteImages"]+name;

				// Without a page value only the selector is shown; the editor and save rows stay
				// hidden until a page is chosen.
				if(Request.QueryString["page"]==null)
				{
					trContent.Visible=false;
					trSave.Visible=false;
				}
				else
				{
					trContent.Visible=true;
					trSave.Visible=true;
					// The query value must equal one of ddlPage's item values, because FindByValue
					// returns null otherwise. The selection must be set before GetPageDetails,
					// which switches on SelectedValue.
					ddlPage.Items.FindByValue(Request.QueryString["page"].ToString()).Selected=true;
					this.GetPageDetails();
				}
			}
		}
		

		#region Web Form Designer generated code
		/// <summary>
		/// Handlers are wired before base.OnInit, so Page_Load is already attached when the Load
		/// event fires.
		/// </summary>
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
			this.ddlPage.SelectedIndexChanged += new System.EventHandler(this.ddlPage_SelectedIndexChanged);
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.ibtnSave.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion


		/// <summary>
		/// Fills the editor from the dealer's site record by reading the first row for the dealer
		/// id and copying the column that matches ddlPage's selected value. A value outside the
		/// four cases, or no row, leaves the editor unchanged.
		/// </summary>
		public void GetPageDetails()
		{
			clsWebsite objWebsite=new clsWebsite();
			objWebsite.IntDealerId=int.Parse(Request.Cookies["mid"].Value);
			SqlDataReader dr=objWebsite.SelectDealerSiteDetailsByDealerId();

			if(dr.Read())
			{
				switch(ddlPage.SelectedValue)
				{
					case "Home":
						txtContent.Value=dr["vcHomeText"].ToString() != null? dr["vcHomeText"].ToString():"";
						break;
					case "Services":
						txtContent.Value=dr["vcServicesText"].ToString() != null?dr["vcServicesText"].ToString() :"";
						break;
					case "Contact":
						txtContent.Value=dr["vcContactText"].ToString() != null?dr["vcContactText"].ToString():"";
						break;
					case "Locate":
						txtContent.Value=dr["vcLocateText"].ToString() != null?dr["vcLocateText"].ToString():"";
						break;
				}
				dr.Close();
					
			}

			objWebsite.dbclose();
			objWebsite=null;
		}
		
		/// <summary>
		/// Ensures Path and Path+DealerName exist and returns the combined path. DealerName is
		/// appended without a separator, so Path needs a trailing one to get a subfolder; for
		/// example, "D:\img\" and "bob" give "D:\img\bob". Any exception is shown in lblMessage and
		/// yields null.
		/// </summary>
		public string CreateFolder(string Path,string DealerName)
		{
			try
			{
				if(!Directory.Exists(Path))
				{
					Directory.CreateDirectory(Path);
					Directory.CreateDirectory(Path+DealerName);
				}
				else if(!Directory.Exists(Path+DealerName))
					Directory.CreateDirectory(Path+DealerName);
				
					
				return (Path+DealerName);
			}
			catch(Exception ex)
			{
				this.lblMessage.Text=ex.Message;
				return null;
			}
		}

		/// <summary>
		/// Writes the editor text to the column for the selected page, and a zero result from the
		/// update counts as success. On success, with chkPreview checked, a popup script is
		/// registered and the page re-renders; otherwise the browser is sent to preview_site.aspx.
		/// A nonzero result shows VcErrorMsg instead.
		/// </summary>
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// save and preview
			if(Page.IsValid)
			{
				string page=ddlPage.SelectedValue;
				clsWebsite objWebsite=new clsWebsite();
				objWebsite.IntDealerId=int.Parse(Request.Cookies["mid"].Value);
				switch(page)
				{
					case "Home":
						
						objWebsite.VcHomeText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteHomeText()==0)
						{
							// The connection is closed before Response.Redirect, which ends the
							// response, so a close placed after it would not run.
							objWebsite.dbclose();
							objWebsite=null;
							if(chkPreview.Checked)
							{
								string stScript="<script language=JavaScript> ";
								stScript+="popup('dealer_website.aspx');";
								stScript+="</script>";
								// The key check keeps a single popup script block in each
								// response.
								if(!IsClientScriptBlockRegistered("MyScript"))
									RegisterClientScriptBlock("MyScript",stScript);
							}
							else
							Response.Redirect("preview_site.aspx");
						}
						else
						{
							lblMessage.Text=objWebsite.VcErrorMsg;
							objWebsite.dbclose();
							objWebsite=null;
						}

						break;
					case "Services":
						objWebsite.VcServicesText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteServicesText()==0)
						{
							objWebsite.dbclose();
							objWebsite=null;
							if(chkPreview.Checked)
							{
								// Display Javascript in Preview window
								string stScript="<script language=JavaScript> ";
								stScript+="popup('dealer_website.aspx');";
								stScript+="</script>";
								if(!IsClientScriptBlockRegistered("MyScript"))
									RegisterClientScriptBlock("MyScript",stScript);
							}
							else
							Response.Redirect("preview_site.aspx");
						}
						else
						{
							lblMessage.Text=objWebsite.VcErrorMsg;
							objWebsite.dbclose();
							objWebsite=null;
						}
						break;
					case "Contact":
						objWebsite.VcContactText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteContactText()==0)
						{
							objWebsite.dbclose();
							objWebsite=null;
							if(chkPreview.Checked)
							{
								string stScript="<script language=JavaScript> ";
								// Contact previews its own page rather than dealer_website.aspx,
								// and Locate below does the same.
								stScript+="popup('dealer_website_contact_us.aspx');";
								stScript+="</script>";
								if(!IsClientScriptBlockRegistered("MyScript"))
									RegisterClientScriptBlock("MyScript",stScript);
							}
							else
							Response.Redirect("preview_site.aspx");
						}
						else
						{
							lblMessage.Text=objWebsite.VcErrorMsg;
							objWebsite.dbclose();
							objWebsite=null;
						}
						break;
					case "Locate":
						objWebsite.VcLocateText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteLocateText()==0)
						{
							objWebsite.dbclose();
							objWebsite=null;
							if(chkPreview.Checked)
							{
								string stScript="<script language=JavaScript> ";
								stScript+="popup('dealer_website_locate_us.aspx');";
								stScript+="</script>";
								if(!IsClientScriptBlockRegistered("MyScript"))
									RegisterClientScriptBlock("MyScript",stScript);
							}
							else
							Response.Redirect("preview_site.aspx");
						}
						else
						{
							lblMessage.Text=objWebsite.VcErrorMsg;
							objWebsite.dbclose();
							objWebsite=null;
						}
						break;
				}

			}
		}

		/// <summary>
		/// The same update as Submit but without a preview: each case writes one column and reports
		/// success or VcErrorMsg. The connection is closed once after the switch, whatever the
		/// outcome.
		/// </summary>
		private void ibtnSave_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			
			if(Page.IsValid)
			{
				string page=ddlPage.SelectedValue;
				clsWebsite objWebsite=new clsWebsite();
				objWebsite.IntDealerId=int.Parse(Request.Cookies["mid"].Value);
				switch(page)
				{
					case "Home":
						objWebsite.VcHomeText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteHomeText()==0)
							lblMessage.Text="Home Page Text Updated Successfully";
						else
							lblMessage.Text=objWebsite.VcErrorMsg;
						break;
					case "Services":
						objWebsite.VcServicesText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteServicesText()==0)
							lblMessage.Text="Services Page Text Updated Successfully";
						else
							lblMessage.Text=objWebsite.VcErrorMsg;
						break;
					case "Contact":
						objWebsite.VcContactText=txtContent.Value;
						
						if(objWebsite.UpdateDealerSiteContactText()==0)
							lblMessage.Text="Contact Us Page Text Updated Successfully";
						else
							lblMessage.Text=objWebsite.VcErrorMsg;
						break;
					case "Locate":
						objWebsite.VcLocateText=txtContent.Value;

						if(objWebsite.UpdateDealerSiteLocateText()==0)
							lblMessage.Text="Locate Us Page Text Updated Successfully"; 
						else
							lblMessage.Text=objWebsite.VcErrorMsg;
						break;
				}
				objWebsite.dbclose();
				objWebsite=null;
			}
		}

		/// <summary>
		/// Index 0 is treated as the no-page entry. Redirecting here instead of loading directly
		/// lets Page_Load handle the page value on a fresh request, which reloads the editor and
		/// shows or hides the rows.
		/// </summary>
		private void ddlPage_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ddlPage.SelectedIndex>0)
				Response.Redirect("content_management.aspx?page="+ddlPage.SelectedItem.Value);
			else
				Response.Redirect("content_management.aspx");
		}
	
	}

}
