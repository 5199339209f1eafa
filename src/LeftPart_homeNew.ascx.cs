/*
 * User control for a home-page sidebar that lists one member record, builds a vehicle search from
 * make, model and year boxes, and takes newsletter sign-ups. The search handler builds a SQL
 * condition fragment and a colon-separated summary of the inputs. It stores both in session under
 * Search and SearchDetails, then redirects to search_results.aspx. The sign-up handler checks the
 * name and email boxes against their placeholder text and a regular expression before inserting
 * through the general data object.
 */
namespace Classic 
{
	using System;


	public class LeftPart_homeNew : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox txtMake;
		protected System.Web.UI.WebControls.TextBox txtModel;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.TextBox txtEmail;
		protected System.Web.UI.WebControls.TextBox txtFYear;
		protected System.Web.UI.WebControls.TextBox txtTYear;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.Repeater rptMember;
		protected System.Web.UI.WebControls.ImageButton ImgbtnSignup;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here

			txtFYear.Attributes.Add("onClick", "Clear('" + txtFYear.ClientID + "');");
			txtTYear.Attributes.Add("onClick", "Clear('" + txtTYear.ClientID + "');");
			txtMake.Attributes.Add("onClick", "Clear('" + txtMake.ClientID + "');");
			txtModel.Attributes.Add("onClick", "Clear('" + txtModel.ClientID + "');");

			
			// Binds the repeater on every load, postbacks included, and closes the member object's
			// connection after binding has read the data.
			clsMember objMember = new clsMember();
			rptMember.DataSource = objMember.GetSingleMember();
			rptMember.DataBind();
			objMember.dbclose();
			objMember = null;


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
			this.ImgbtnSignup.Click += new System.Web.UI.ImageClickEventHandler(this.ImgbtnSignup_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Clearing both keys first means a search that fails below leaves no earlier search
			// condition in session.
			Session["Search"] = "";
			Session["sid"]=null;
			string strwhere="";
               
			// Text equal to the placeholder word counts as empty and is blanked, so the summary
			// below records nothing for it.
			if (txtMake.Text.Length > 0 && txtMake.Text != "Make")
			{
				// Single quotes are doubled for the SQL literal, and the term may match either
				// make column; for example, Ford gives like '%Ford%' against both A and B.
				strwhere = " and (A.vcMake like'%" + txtMake.Text.Trim().Replace("'", "''") + "%'" + "or B.vcMake like'%" + txtMake.Text.Trim().Replace("'", "''") + "%' )";
			}
			else
				txtMake.Text = "";
			if (txtModel.Text.Length>0 && txtModel.Text!="Model")
			{
				strwhere = strwhere + " and (A.vcModel like'%" + txtModel.Text.Trim().Replace("'", "''") + "%' or C.vcModel like'%" + txtModel.Text.Trim().Replace("'", "''") + "%' )";
			}
			else
				txtModel.Text="";

			try
			{
				if(txtFYear.Text.Length > 0 )
				{
					try 
					{
						// A non-numeric year makes the parse throw, so the box is blanked and no
						// lower bound is added; for example, 19x0 searches with no lower year.
						strwhere = strwhere + " and cast(A.vcYear as int)>=" + int.Parse(txtFYear.Text);
					} 
					catch(Exception) 
					{
						txtFYear.Text = "";
					}
				}
				if(txtTYear.Text.Length > 0 )
				{
					try 
					{
						strwhere = strwhere + " and cast(A.vcYear as int)<=" + Convert.ToInt32(txtTYear.Text);
					} 
					catch(Exception) 
					{
						txtTYear.Text = "";
					}
				}
				Session["Search"]=strwhere + "order by a.intAdTitle";
				// For years 1990 to 1995, make Ford and no model, this stores
				// :1990,1995:Ford::,:::.
				Session["SearchDetails"]=":" + txtFYear.Text.Trim() + "," + txtTYear.Text.Trim() + ":" + txtMake.Text.Trim() + ":" + txtModel.Text.Trim() + ":,:::";

				// Redirect ends the response by throwing ThreadAbortException; the catch below
				// sees it, but the runtime rethrows it, so the redirect still takes place.
				Response.Redirect("search_results.aspx");
			}
			catch(Exception ex1)
			{
				string str=ex1.Message;					
			}
     	}

		private void ImgbtnSignup_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			lblMessage.Text = "";
			// Name must be non-empty and neither box may hold its placeholder; an empty email
			// passes this check and then fails the pattern test instead.
			if((txtEmail.Text !="Email" && txtName.Text != "Name") && txtName.Text != "")
			{
				lblMessage.Text="";
				// The pattern is not anchored, so IsMatch succeeds if an address appears anywhere
				// in the text.
				string pattern="\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*";
				System.Text.RegularExpressions.Regex re=new System.Text.RegularExpressions.Regex(pattern);
				if (re.IsMatch(txtEmail.Text,0))
				{


       

					clsGeneral objGeneral = new clsGeneral();
					objGeneral.VcEmail = txtEmail.Text.ToString();
					objGeneral.VcName = txtName.Text.ToString();
					
					int Result = objGeneral.NewsInsert();
                    
					// A zero result with IntSuccess of 2 is reported as an existing address. Any
					// other zero result goes to the thank-you page, and a non-zero result shows
					// the object's error message.
					if (Result == 0)
					{
						if(objGeneral.IntSuccess !=2)
						{
                        
							// The connection is closed here because Redirect ends the request, so
							// the shared close below is never reached on this path.
							objGeneral.dbclose();
							objGeneral = null;
							Response.Redirect("thankyou.aspx?type=NewsSignup");
						}
						else
						{
							lblMessage.Text = "Email Id already Exists";
                       
						}
					}
					else
					{
						lblMessage.Text = objGeneral.VcErrorMsg;
					}
					objGeneral.dbclose();
					objGeneral = null;
				}
				else
				{
					lblMessage.Text="Please Enter Valid Email";
				}
			}
			else 
			{
				lblMessage.Text="Please Enter Name & Email";
			}
		}

        
     }
}
