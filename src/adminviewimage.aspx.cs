/*
 * Shows a single image with an optional caption on a page's first load, choosing the image from a
 * cookie and from query string parameters. Each source is checked in a fixed order (cookie, file,
 * imagec, imageb, imagecl, imagehvt), and each one that is present overwrites the image URL and
 * label set by earlier ones, so the last matching parameter decides what is shown. Folder roots
 * come from appSettings keys, and an empty parameter value falls back to a placeholder image. The
 * close link, logo and title rows are shown for uploaded images and hidden for the fixed
 * screenshots.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace Classic
{
	public class adminviewimage : System.Web.UI.Page
	{
		/// <summary>
		/// Page controls the markup binds by ID; the table rows and cell are toggled together as
		/// one group of page chrome.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblImage;
		protected System.Web.UI.HtmlControls.HtmlGenericControl PageCaption;
		protected System.Web.UI.WebControls.Image imgView;
		protected System.Web.UI.HtmlControls.HtmlTableRow lnkClose;
		protected System.Web.UI.HtmlControls.HtmlTableRow lblTitle;
		protected System.Web.UI.HtmlControls.HtmlTableRow logoImg;
		protected System.Web.UI.HtmlControls.HtmlTableCell lnkCloseWin;

		private void InitializeComponent() 
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that Page_Load is attached before the
		/// load phase raises the event.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip all of this, so the image and caption set on the first request stay
			// as they were.
			if(!Page.IsPostBack)
			{
				PageCaption.InnerText="carsite.example :: View Image";

			    // The cookie's value is an image file name; without a type parameter only the
			    // label is set and the image URL stays unchanged.
			    if(Request.Cookies["vcImage"] != null)
				{
					lblImage.Text=Server.HtmlEncode(Request.Cookies["vcImage"].Value);
					if(Request.QueryString["type"] != null)
					{
						// The "_imgcrop" marker is removed so the full image is shown, e.g.
						// "car_imgcrop.jpg" becomes "car.jpg"; any type value other than "c" or
						// "b" leaves the image URL unset.
						string imgc=Request.Cookies["vcImage"].Value.Replace("_imgcrop","");
						lblImage.Text=Server.HtmlEncode(imgc);
						lnkClose.Visible=true;
						lnkCloseWin.Visible=true;
						logoImg.Visible=true;
						lblTitle.Visible=true;
						if(Request.QueryString["type"].ToString()=="c")
							imgView.ImageUrl="~/" + ConfigurationSettings.AppSettings["CommunityPath"] + "/" + imgc;
						if(Request.QueryString["type"].ToString()=="b")
							imgView.ImageUrl="~/" + ConfigurationSettings.AppSettings["BusinessPath"] + "/" + imgc;
					}
					// Removes the cookie from this request's collection after its value has been
					// read.
					Request.Cookies.Remove("vcImage");
				}

				// A present but empty file parameter shows the placeholder image with a blank
				// label.
				if (Request.QueryString["file"]!=null)
				{
					if(Request.QueryString["file"].Length>0)
					{
						// The file name is URL-decoded and its crop marker removed; the id
						// parameter becomes a subfolder, e.g. file=car_imgcrop.jpg&id=42 gives
						// "~/" + AdImagesPath + "/42/car.jpg".
						string imgname=Server.UrlDecode(Request.QueryString["file"].ToString());
						imgname=imgname.Replace("_imgcrop","");
						lnkClose.Visible=true;
						lnkCloseWin.Visible=true;
						logoImg.Visible=true;
						lblTitle.Visible=true;
						// The caption is the decoded and HTML-encoded title, or empty when the
						// title is missing or blank.
						if(Request.QueryString["title"]!=null && Request.QueryString["title"].Length>0)
							lblImage.Text=Server.HtmlEncode(Server.UrlDecode(Request.QueryString["title"].ToString()));
						else
							lblImage.Text="";
						imgView.ImageUrl="~/" + ConfigurationSettings.AppSettings["AdImagesPath"] + "/" + Request.QueryString["id"] + "/" + imgname;
					}
					else
					{
						imgView.ImageUrl="~/images\\no-photo.jpg";
						lblImage.Text="";
					}
				}

				// Same pattern as the file branch, but the folder is the CommunityPath setting and
				// no id subfolder is added.
				if (Request.QueryString["imagec"]!=null)
				{
					if(Request.QueryString["imagec"].Length>0)
					{
						string imgname=Request.QueryString["imagec"];
						imgname=imgname.Replace("_imgcrop","");
						lblImage.Text=Server.HtmlEncode(imgname);
						lnkClose.Visible=true;
						lnkCloseWin.Visible=true;
						logoImg.Visible=true;
						lblTitle.Visible=true;
						imgView.ImageUrl="~/" + ConfigurationSettings.AppSettings["CommunityPath"] + "//" + imgname;
					}
					else
						imgView.ImageUrl="~/images\\no-photo.jpg";
				}
				
				// Same as imagec, but the folder is the BusinessPath setting.
				if (Request.QueryString["imageb"]!=null)
				{
					if(Request.QueryString["imageb"].Length>0)
					{
						lnkClose.Visible=true;
						lnkCloseWin.Visible=true;
						logoImg.Visible=true;
						lblTitle.Visible=true;
						string imgname=Request.QueryString["imageb"];
						imgname=imgname.Replace("_imgcrop","");
						lblImage.Text=Server.HtmlEncode(imgname);
						imgView.ImageUrl="~/" + ConfigurationSettings.AppSettings["BusinessPath"] + "//" + imgname;
					}
					else
						imgView.ImageUrl="~/images\\no-photo.jpg";
				}

				// Same as imagec, but the folder is the ClubPath setting.
				if (Request.QueryString["imagecl"]!=null)
				{
					if(Request.QueryString["imagecl"].Length>0)
					{
						string imgname=Request.QueryString["imagecl"];
						imgname=imgname.Replace("_imgcrop","");
						lblImage.Text=Server.HtmlEncode(imgname);
						lnkClose.Visible=true;
						lnkCloseWin.Visible=true;
						logoImg.Visible=true;
						lblTitle.Visible=true;
						imgView.ImageUrl="~/" + ConfigurationSettings.AppSettings["ClubPath"] + "//" + imgname;
					}
					else
						imgView.ImageUrl="~/images\\no-photo.jpg";
				}

				// Values "1" to "5" choose fixed screenshots and hide the surrounding chrome; any
				// other value shows the placeholder.
				if (Request.QueryString["imagehvt"]!=null)
				{
					if(Request.QueryString["imagehvt"].Length>0)
					{
						string imgname=Request.QueryString["imagehvt"];
						if(imgname=="1")
						{
							imgname="Member-Console-Screen.jpg";
							lblImage.Text=imgname;
							lnkClose.Visible=false;
							lnkCloseWin.Visible=false;
							logoImg.Visible=false;
							lblTitle.Visible=false;
							// The screenshot URL is built on the "url" setting instead of the "~/"
							// application root, and the page caption is replaced.
							imgView.ImageUrl=ConfigurationSettings.AppSettings["url"] + "/images/" + imgname;
							imgView.AlternateText="Member Console Screen Shot";
							PageCaption.InnerText="Classic Car Price Guide";
						}
						else if (imgname=="2")
						{
							lnkClose.Visible=false;
							lnkCloseWin.Visible=false;
							logoImg.Visible=false;
							lblTitle.Visible=false;
							imgname="Valuation-Portfolio-Screen.jpg";
							lblImage.Text=imgname;
							imgView.ImageUrl=ConfigurationSettings.AppSettings["url"] + "/images/" + imgname;
							imgView.AlternateText="Valuation Portfolio Screen Shot";
							PageCaption.InnerText="Classic Car Values";
						}
						else if (imgname=="3")
						{
							lnkClose.Visible=false;
							lnkCloseWin.Visible=false;
							logoImg.Visible=false;
							lblTitle.Visible=false;
							imgname="Sample-Graph-Screen.jpg";
							lblImage.Text=imgname;
							imgView.ImageUrl=ConfigurationSettings.AppSettings["url"] + "/images/" + imgname;
							imgView.AlternateText="Sample Graph Screen Shot";
							PageCaption.InnerText="Classic Car Prices";
						}
						else if (imgname=="4")
						{
							lnkClose.Visible=false;
							lnkCloseWin.Visible=false;
							logoImg.Visible=false;
							lblTitle.Visible=false;
							imgname="Fastest-Appreciating-Screen.jpg";
							lblImage.Text=imgname;
							imgView.ImageUrl=ConfigurationSettings.AppSettings["url"] + "/images/" + imgname;
							imgView.AlternateText="Fastest Appreciating Screen Screen Shot";
							PageCaption.InnerText="Antique Car Prices";
						}
						else if (imgname=="5")
						{
							lnkClose.Visible=false;
							lnkCloseWin.Visible=false;
							logoImg.Visible=false;
							lblTitle.Visible=false;
							imgname="Quick-Lookup-Screen.jpg";
							lblImage.Text=imgname;
							imgView.ImageUrl=ConfigurationSettings.AppSettings["url"] + "/images/" + imgname;
							imgView.AlternateText="Quick Lookup Screen Shot";
							PageCaption.InnerText="Antique Car Values";
						}
						else
							imgView.ImageUrl="~/images\\no-photo.jpg";
					}
					else
						imgView.ImageUrl="~/images\\no-photo.jpg";
				}
			}
		}		
	}
}
