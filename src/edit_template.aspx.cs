/*
 * Lets a dealer view and change their site's title and its choice of five colours. On first load,
 * Page_Load reads the dealer id from the "mid" cookie and looks up the dealer's site row. It fills
 * the title box and the matching radio button, and keeps the row's template id in Session["Temp"].
 * On submit, ibtnSubmit_Click turns the checked radio into a "colorN" string and passes it to
 * clsWebsite.InsertDealerSiteDetails with the trimmed title, the cookie id and the session
 * template id. It then redirects to Content_management.aspx or shows a message. The click handler
 * parses Session["Temp"], so it relies on Page_Load or an earlier save having set it in the same
 * session.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	public partial class edit_template : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.RadioButton radColor1;
		protected System.Web.UI.WebControls.RadioButton radColor2;
		protected System.Web.UI.WebControls.RadioButton radColor3;
		protected System.Web.UI.WebControls.RadioButton radColor4;
		protected System.Web.UI.WebControls.RadioButton radColor5;
		protected System.Web.UI.WebControls.TextBox txtTitle;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrTitle;
		protected System.Web.UI.WebControls.ValidationSummary valsEditTemplate;
		protected System.Web.UI.WebControls.Label lblMessage;

	
		/// <summary>
		/// Runs only on the first request; on postbacks the controls keep their posted values, so
		/// reloading from the database here would overwrite the user's edits.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				int intTemp=0;
				int intTempId=0;
				string strColor="";
				
				clsWebsite objx=new clsWebsite();
								
				objx.IntDealerId=int.Parse(Request.Cookies["mid"].Value);
				SqlDataReader sqReader=objx.SelectDealerSiteDetailsByDealerId();
				if(sqReader.Read())
				{
					intTempId=Convert.ToInt32 (sqReader["intTempId"].ToString());
					txtTitle.Text=sqReader["vcSiteTitle"].ToString();
					strColor=sqReader["vcSiteColor"].ToString();
					// A stored colour other than color1 to color5 leaves every radio unchecked, so
					// the user must pick one before the submit check passes.
					if (strColor=="color1")
						radColor1.Checked=true;
					else if (strColor=="color2")
					radColor2.Checked=true;
					else if (strColor=="color3")
					radColor3.Checked=true;
					else if (strColor=="color4")
					radColor4.Checked=true;
					else if (strColor=="color5")
					radColor5.Checked=true;

					sqReader.Close();
					
				}
				else intTempId=0;
				objx.dbclose();
				objx=null;
				// Stored as an int here but as a string after a save; the click handler parses its
				// ToString(), so either form works.
				Session["Temp"]=intTempId;
			
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load and the submit handler here; without it neither
		/// would run.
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
			this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
	
		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(this.Page.IsValid)
			{
				string strColor="";
				if ( (radColor1.Checked==false) && (radColor2.Checked==false) && (radColor3.Checked==false) && (radColor4.Checked==false) && (radColor5.Checked==false) )
				{
					lblMessage.Text="Choose a color";
					return;
				}
				lblMessage.Text="";
				// The tests are independent, so if several radios were checked the later one wins:
				// color2 and color4 both checked gives "color4".
				if (radColor1.Checked )
					strColor="color1";
				if (radColor2.Checked)
					strColor="color2";
				if (radColor3.Checked)
					strColor="color3";
				if (radColor4.Checked)
					strColor="color4";
				if (radColor5.Checked)
					strColor="color5";


				clsWebsite obj=new clsWebsite();

				obj.IntDealerId=int.Parse(Request.Cookies["mid"].Value);
				obj.VcSiteColor=strColor;
				obj.VcSiteTitle=txtTitle.Text.Trim();
				obj.IntTempId=int.Parse(Session["Temp"].ToString());
				// A zero return means the call completed, and IntSuccess then separates a save (0)
				// from a duplicate title (1); any other return shows VcErrorMsg.
				if(obj.InsertDealerSiteDetails()==0)
				{
					if(obj.IntSuccess==0)
					{
						lblMessage.Text="";
						// Keeps the template id returned by the save, so a later submit in this
						// session sends that id.
						Session["Temp"]=obj.IntTempId.ToString();
						obj.dbclose();
						obj=null;
						Response.Redirect("Content_management.aspx");
					}
					else if(obj.IntSuccess==1)
					{
						lblMessage.Text="Title already exists";
                        obj.dbclose();
						obj=null;
					}
				}
				else
				{
					lblMessage.Text=obj.VcErrorMsg;
					obj.dbclose();
					obj=null;
				}
			}
			
		}

		 /// <summary>
		 /// Adds a JavaScript alert that shows when the page loads, once per key; a second call
		 /// with a key already registered on the page is ignored.
		 /// </summary>
		 public static void CreateMessageAlert(System.Web.UI.Page aspxPage, string strMessage, string strKey)
		{
			string strScript = "<script language=JavaScript>alert('" + strMessage + "');</script>";

			if (!(aspxPage.IsStartupScriptRegistered(strKey)))
				aspxPage.RegisterStartupScript(strKey, strScript);
		}
	}
}
