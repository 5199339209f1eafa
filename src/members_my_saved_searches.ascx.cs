/*
 * Shows the signed-in member's saved searches in a paged DataGrid and lets them turn email alerts
 * on or off, delete a search, or open it for editing or viewing results. Page_Load sends anonymous
 * users to sign in and dealers to another page, then binds the grid on the first request. Each
 * handler that changes data rebinds through BindSavedSearches, which reads the member id from the
 * "mid" cookie. ItemDataBound fills each row's year, make, model and price labels by splitting a
 * criteria string from cell 2. Cells 0, 1 and 3 hold the search id, the alert flag and the search
 * kind.
 */
using System;
using System.Web.Security;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;

namespace Classic 
{
	/// <summary>
	/// Summary description for my_saved_searches.
	/// </summary>
	public class members_my_saved_searches : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgSavedSearch;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.LinkButton lbnAlertOn;
		/// <summary>
		/// Holds the status from SearchDelete, where 0 counts as success. Check_Clicked declares
		/// its own local result, which hides this field.
		/// </summary>
		protected int result=1;

		/*******************************************************/

		/* Function Name : BindSavedSearches 
		* Description   : Load the member's saved searches
		/*******************************************************/

		private void BindSavedSearches()
		{
			clsAdTitle CAlert=new clsAdTitle();
			// The "mid" cookie must be present and numeric, or this line throws.
			CAlert.IntMemberId=System.Convert.ToInt32(Request.Cookies["mid"].Value);
			dgSavedSearch.DataSource=CAlert.GetSavedSearches();
			dgSavedSearch.DataBind();

			// A single page needs no pager, so the pager is hidden.
			if(dgSavedSearch.PageCount==1)
			{
				dgSavedSearch.PagerStyle.Visible=false;
			}
		}
		/*************************************************************/

		/* Function Name : Check_Clicked 
		* Description   : To set the search alert on/off
		/*************************************************************/
		
		public void Check_Clicked(Object sender, EventArgs e) 
		{
			CheckBox check1 = (CheckBox) sender;
			// For a checkbox inside a grid row, the naming container is that row, so Cells[0]
			// gives the id of the search that was clicked.
			DataGridItem item1 = (DataGridItem) check1.NamingContainer;

			clsAdTitle objAdTitle = new clsAdTitle();
			int result=1;
			objAdTitle.IntSavedSearch=System.Convert.ToInt32(item1.Cells[0].Text);

			result=objAdTitle.SearchAlert();

			if(check1.Checked==true)
			{
                objAdTitle.BAlert=true;
				// Only the result of this call decides the message shown below.
				result=objAdTitle.SearchAlert();
				objAdTitle.dbclose();
			}
			else
			{
				objAdTitle.BAlert=false;
				result=objAdTitle.SearchAlert();
				objAdTitle.dbclose();
			}

			objAdTitle.dbclose();
			objAdTitle=null;
			// Rebinding shows the stored alert flags again after the change.
			BindSavedSearches();
			lblMessage.Visible=true;
			if(result==0 && check1.Checked==true)
				lblMessage.Text="Email Alerts will send for selected search";
			else if(result==0 && check1.Checked==false)
				lblMessage.Text="Email Alerts will not send for unselected search";
			else
				lblMessage.Visible=false;

		}
		/*************************************************************/

		/* Function Name : DataGridCommand 
		* Description   : Perform the Delete, Edit, Details in datagrid
		/*************************************************************/

		private void dgSavedSearch_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if( e.CommandName == "Delete" ) 
			{
				//Removing the row from savedsearch table
				clsAdTitle objAdTitle=new clsAdTitle();
				objAdTitle.IntSavedSearch=System.Convert.ToInt32(e.CommandArgument.ToString());
                objAdTitle.IntStatus=3;
				result=objAdTitle.SearchDelete();
				objAdTitle.dbclose();
				objAdTitle=null;
				// Always moves back one page after a delete, so index 2 becomes 1 and 0 stays 0.
				// This keeps the index valid if the removed row was the only one on the last page.
				dgSavedSearch.CurrentPageIndex = ( dgSavedSearch.CurrentPageIndex > 0 ? dgSavedSearch.CurrentPageIndex-1:0);
				BindSavedSearches();
				lblMessage.Visible=true;
				if(result==0)
					lblMessage.Text="Selected searche is removed from the list";
			}

			if( e.CommandName == "Edit") 
			{
				// A value of "1" or "2" in cell 3 picks the target page, and any other value does
				// nothing. Response.Redirect ends the response, so the later checks do not run.
				if(e.Item.Cells[3].Text=="1")
				{
					Response.Redirect("advanced_search.aspx?sid="+System.Convert.ToInt32(e.CommandArgument.ToString()));
				}

				if(e.Item.Cells[3].Text=="2")
				{
					Response.Redirect("parts.aspx?sid="+System.Convert.ToInt32(e.CommandArgument.ToString()));
				}
			}

			if( e.CommandName == "Details") 
			{
				if(e.Item.Cells[3].Text=="1")
				{
					Response.Redirect("search_results.aspx?sid="+System.Convert.ToInt32(e.CommandArgument.ToString()));
				}

				if(e.Item.Cells[3].Text=="2")
				{
					Response.Redirect("parts_search_results.aspx?sid="+System.Convert.ToInt32(e.CommandArgument.ToString()));
				}
			}
		}
		/*************************************************************/

		/* Function Name : ItemDataBound 
		* Description   : To set the "Delete" button alert message
		/*************************************************************/
		private void dgSavedSearch_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
            // Header, footer and pager rows lack these controls and are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item) 
			{
                LinkButton lbn=new LinkButton();
                lbn=(LinkButton)e.Item.FindControl("lbnDelete");
				// If the user cancels the confirm box, it returns false and the postback never
				// happens, so the delete does not run.
				lbn.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to delete.')");

				System.Web.UI.WebControls.CheckBox chkAlert = new System.Web.UI.WebControls.CheckBox();
				chkAlert =(CheckBox)e.Item.FindControl("chkAlert");

                // Cell 1 shows a boolean as text, and any value other than "False" ticks the box.
                if(e.Item.Cells[1].Text=="False")
					chkAlert.Checked=false;
				else
					chkAlert.Checked=true;

				string whole_stuff;
				string[] split_array;



				// Segments are split on ':'. Index 1 holds the year range, 2 the makes, 3 the
				// models and 4 the price range, and index 0 is not used.
				whole_stuff=e.Item.Cells[2].Text;
				char[] splitter = { ':' };
				split_array = whole_stuff.Split(splitter);
			
			
				// A missing segment or bound throws here, and the empty catch stops filling at
				// that point. Labels that were already set keep their text.
				try
				{
					//Year
					whole_stuff=split_array[1].ToString();
					char[] splitter1 = { ',' };
					string[] split_array1;
					split_array1 = whole_stuff.Split(splitter1);
					Label label=new Label();
					label=(Label)e.Item.FindControl("lblYear");

					if(split_array1[0].ToString().Length>0)
						label.Text=split_array1[0].ToString();

					// A year segment "2001,2005" becomes "2001 - 2005", and "2001," becomes just
					// "2001".
					if(split_array1[1].ToString().Length>0)
						label.Text+=" - " + split_array1[1].ToString();


					//make
					whole_stuff=split_array[2].ToString();
					char[] splitter2 = { ',' };
					string[] split_array2;
					split_array2 = whole_stuff.Split(splitter2);
					Label make=new Label();
					make=(Label)e.Item.FindControl("lblMake");
						// Quotes are removed and commas are spaced, so "'Ford','BMW'" becomes
						// "Ford, BMW", and an empty list shows "ALL".
						whole_stuff=whole_stuff.Replace("'","");
						make.Text=whole_stuff.Replace(",",", ");

					if(whole_stuff.Trim()=="")
						make.Text="ALL";


					//Model
					whole_stuff=split_array[3].ToString();
					char[] splitter3 = { ',' };
					string[] split_array3;
					split_array3 = whole_stuff.Split(splitter3);
					Label model=new Label();
					model=(Label)e.Item.FindControl("lblModel");
                        whole_stuff=whole_stuff.Replace("'","");
						model.Text=whole_stuff.Replace(",",", ");

					if(whole_stuff.Trim()=="")
						model.Text="ALL";


					//Price
					whole_stuff=split_array[4].ToString();
					char[] splitter4 = { ',' };
					string[] split_array4;
					split_array4 = whole_stuff.Split(splitter4);
					Label label1=new Label();
				    label1=(Label)e.Item.FindControl("lblPrice");

					if(split_array4[0].ToString().Length>0)
						label1.Text="$ "+ split_array4[0].ToString();

					if(split_array4[1].ToString().Length>0)
						label1.Text+=" - $ " + split_array4[1].ToString();

					// A price segment of only "," means both bounds are empty, so "ALL" replaces
					// the text. A segment "1000,5000" gives "$ 1000 - $ 5000".
					if(whole_stuff.Trim()==",")
					{
						label1.Text="ALL";
					}

				}
				catch(Exception)
				{

				}


			}
		}
		//
		// Function: dgSavedSearch_PageIndexChanged
		// Desc    : set the datagrid paging index
		//
		private void dgSavedSearch_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			if(e.NewPageIndex>=0 && e.NewPageIndex<=dgSavedSearch.PageCount)
			{
				// DataGrid does not change pages by itself, so the handler sets the index and
				// rebinds.
				dgSavedSearch.CurrentPageIndex = e.NewPageIndex;
				BindSavedSearches();
			}
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit, so they are in place when Load is raised.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgSavedSearch.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgSavedSearch_ItemCommand);
			this.dgSavedSearch.PageIndexChanged += new DataGridPageChangedEventHandler(dgSavedSearch_PageIndexChanged);
			this.dgSavedSearch.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgSavedSearch_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				// Runs only on the first request. Each redirect ends the response, so binding
				// happens only for signed-in users who are not dealers.
				if(!User.Identity.IsAuthenticated) Response.Redirect("members.aspx?returnurl=members_my_saved_searches.aspx");
				else if(Request.Cookies["cUserType"]!=null && Request.Cookies["cUserType"].Value=="dealer") Response.Redirect("dealers_our_saved_searches.aspx");
				BindSavedSearches();
			}

		}
	}
}
