/*
 * Shows the signed-in member's own ads in a pageable, sortable grid and lets the member mark ads
 * sold, relist them, delete, edit or renew them. The member id comes from the "mid" cookie, and
 * every change goes through a clsAdTitle call. After each change, BindMyAds reloads the grid so it
 * shows the new state. The sort column and direction live in two hidden inputs, so they survive
 * postbacks. Each sort handler first toggles the direction with getSortOrder and then rebinds by
 * its own column.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Classic
{
	/// <summary>
	/// Summary description for members_my_ads.
	/// </summary>
	public class members_my_ads : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.DataGrid dgMyAds;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.LinkButton lnkMake;
        protected System.Web.UI.WebControls.LinkButton lnkModel;
        protected System.Web.UI.WebControls.LinkButton lnkYear;
        protected System.Web.UI.WebControls.LinkButton lnkPrice;
        protected System.Web.UI.WebControls.LinkButton lnkDate;
        /// <summary>
        /// Holds the last sort column. Each rebind after a change or page move passes hdnSort.Value
        /// back into BindMyAds, so the chosen order is kept.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
        protected System.Web.UI.WebControls.LinkButton lnkDateExp;
        protected System.Web.UI.WebControls.LinkButton lbnSold;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hidSold;

        /// <summary>
        /// Loads the member's ads as a DataView and sorts it. It then binds the grid, closes the
        /// data object and adjusts the sold link and the pager to the result. An empty strSort
        /// means the default sort, newest dtDate2 first.
        /// </summary>
        private void BindMyAds(string strSort)
        {
            clsAdTitle objData = new clsAdTitle();
            objData.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
            dgMyAds.DataSource = objData.GetMyAds();
        	DataView myDataView = (objData.GetMyAds().Tables[0]).DefaultView;
            dgMyAds.DataSource = myDataView;
            hdnSort.Value = strSort;

            if (strSort != "")
            {
                hdnSort.Value = strSort;
                // The sort expression is the column plus the stored direction. For example,
                // "mPrice" with hdnSortOrder "DESC" gives "mPrice DESC".
                myDataView.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
            }
            else
                myDataView.Sort = "dtDate2 DESC";

            dgMyAds.DataBind();
            objData.dbclose();
            objData = null;
            // With no rows there is nothing to mark sold, so the sold link is turned off.
            if (dgMyAds.Items.Count == 0)
            {
                lbnSold.Enabled = false;
            }
            // The pager row is hidden when all rows fit on one page.
            if (dgMyAds.PageCount == 1)
                dgMyAds.PagerStyle.Visible = false;
        }

        /// <summary>
        /// Handles a row's sold checkbox. The row is found through the checkbox's NamingContainer.
        /// Unchecking sends status 2, shown as relisted, and checking sends status 4, shown as
        /// sold. Both go through AdTitleDelete, and a result of 0 shows the message.
        /// </summary>
        protected void Check_Clicked(Object sender, EventArgs e)
        {
            CheckBox cb1 = (CheckBox)sender;
            DataGridItem dgRow = (DataGridItem)cb1.NamingContainer;
            if (cb1.Checked == false)
            {
                clsAdTitle objMyAds = new clsAdTitle();
                int result=1;

                // Cell 0 of the row holds the ad id as text. Convert.ToInt32 throws if it isn't a
                // number.
                objMyAds.IntAdTitle = Convert.ToInt32(dgRow.Cells[0].Text);
                objMyAds.IntStatus = 2;
                result = objMyAds.AdTitleDelete();
                objMyAds.dbclose();
                objMyAds = null;
                // The grid is rebound before the message is set, so the row shows its new status.
                BindMyAds(hdnSort.Value);
                if ((result == 0) && (cb1.Checked == false))
                {
                    lblMessage.Text = "Unselected Ad is relisted";
                    lblMessage.Visible = true;
                }
                else
                    lblMessage.Visible = false;
            }

            else
            {
                clsAdTitle objMyAds = new clsAdTitle();
                int result = 1;

                objMyAds.IntAdTitle = Convert.ToInt32(dgRow.Cells[0].Text);
                objMyAds.IntStatus = 4;
                result = objMyAds.AdTitleDelete();
                objMyAds.dbclose();
                objMyAds = null;
                BindMyAds(hdnSort.Value);
                if ((result == 0) && (cb1.Checked == true))
                {
                    lblMessage.Text = "Select Ad is Marked as Sold";
                    lblMessage.Visible = true;
                }
                else
                    lblMessage.Visible = false;

            }


        }
        /// <summary>
        /// Runs the row commands. Delete sets status 3, Edit redirects to the edit page with the ad
        /// id, and Renew calls AdRenewUpdate and rebinds.
        /// </summary>
        private void dgMyAds_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                clsAdTitle objMyAds = new clsAdTitle();
                objMyAds.IntAdTitle = Int32.Parse(e.CommandArgument.ToString());
                objMyAds.IntStatus = 3;
                // This writes the page-level result field, not a local. When the result isn't 0,
                // the label is shown with whatever text it already had.
                result = objMyAds.AdTitleDelete();
                objMyAds.dbclose();
                objMyAds = null;

				// Steps back one page before rebinding: index 2 becomes 1, and index 0 stays 0.
				dgMyAds.CurrentPageIndex = ((dgMyAds.CurrentPageIndex) > 0 ? (dgMyAds.CurrentPageIndex - 1) : 0);

                BindMyAds(hdnSort.Value);
                lblMessage.Visible = true;
                if (result == 0)
                    lblMessage.Text = "Selected Ad is removed from the list";

            }
            if (e.CommandName == "Edit")
                Response.Redirect("members_edit_ads.aspx?aid=" + e.Item.Cells[0].Text);

            if (e.CommandName == "Renew")
            {
                // The ad id is stored in Session["adid"] and read back from there for the renew
                // call.
                Session["adid"] = e.Item.Cells[0].Text;
                clsAdTitle objMyAds = new clsAdTitle();
                objMyAds.IntAdTitle = Convert.ToInt32(Session["adid"]);
                int result = objMyAds.AdRenewUpdate();
                objMyAds.dbclose();
                objMyAds = null;
                BindMyAds(hdnSort.Value);
            }
        }
        private void dgMyAds_ItemDataBound(Object sender, DataGridItemEventArgs e)
		{					
			// Only data rows contain the templated buttons and labels. Header, footer and pager
			// rows are skipped.
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{ 
							LinkButton myLinkButton = new LinkButton();
							myLinkButton = (LinkButton)e.Item.FindControl("lbnDelete");
							myLinkButton.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to delete.')");
							LinkButton renewLinkButton = new LinkButton();
							renewLinkButton = (LinkButton)e.Item.FindControl("lbnRenew");
							renewLinkButton.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to renew.')");
							LinkButton editLinkButton = new LinkButton();
							editLinkButton = (LinkButton)e.Item.FindControl("lbnEdit");
				if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
				{ 
					// Cell 3 values "3" or "4" label the price "Wanted!". Any other value with a
					// cell 4 price of "-1.00" shows "CALL" instead of a number.
					switch(e.Item.Cells[3].Text.Trim())
						{
						
							case "3":
							case "4":
								Label lblWanted = new Label();
								lblWanted = (Label)e.Item.FindControl("lblPrice");
								lblWanted.Text = "<b>Wanted!</b>";
								break;
							default:
								if(e.Item.Cells[4].Text.Trim() == "-1.00")
								{
									Label lblPrice = new Label();
									lblPrice = (Label)e.Item.FindControl("lblPrice");
									lblPrice.Text = "<b>CALL</b>";
								}
								break;
						}			
				}

				
				HtmlInputHidden hid_AdStatus = new HtmlInputHidden(); 

				hid_AdStatus =      (HtmlInputHidden)e.Item.FindControl("hid_intAdStatus");

				// Status "4" is a sold ad. Renew and edit are turned off and the box is ticked.
				// Since this runs after the price switch, "SOLD" replaces any "Wanted!" or "CALL"
				// text.
				if(hid_AdStatus.Value == "4")
				{
					renewLinkButton.Enabled = false;
					editLinkButton.Enabled = false;
					CheckBox chkSold = new CheckBox();
					chkSold = (CheckBox)e.Item.FindControl("chkSold");
					chkSold.Checked = true;

					Label lblIsSold = new Label();
					lblIsSold = (Label)e.Item.FindControl("lblPrice");
					lblIsSold.Text = "<b>SOLD</b>";
				
				}

				else
				{
					CheckBox chkSold = new CheckBox();
					chkSold = (CheckBox)e.Item.FindControl("chkSold");
					chkSold.Checked = false;
				}
            }
        }
        private void dgMyAds_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new index is applied only when it is not negative and not above PageCount.
			if((e.NewPageIndex >= 0) && (e.NewPageIndex <= dgMyAds.PageCount))
			{
				dgMyAds.CurrentPageIndex = e.NewPageIndex;
				BindMyAds(hdnSort.Value);
			}
		}
        /// <summary>
        /// Flips the direction kept in hdnSortOrder: empty becomes ASC, ASC becomes DESC, and
        /// anything else becomes ASC. The value is not tied to a column, so clicking another column
        /// also flips the direction.
        /// </summary>
        private void getSortOrder()
        {
            if (hdnSortOrder.Value == "")
                hdnSortOrder.Value = "ASC";
            else if (hdnSortOrder.Value == "ASC")
                hdnSortOrder.Value = "DESC";
            else
                hdnSortOrder.Value = "ASC";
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
            dgMyAds.ItemCommand += new DataGridCommandEventHandler(dgMyAds_ItemCommand);
            dgMyAds.PageIndexChanged += new DataGridPageChangedEventHandler(dgMyAds_PageIndexChanged);
            dgMyAds.ItemDataBound += new DataGridItemEventHandler(dgMyAds_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load); 
		}
		#endregion

        /// <summary>
        /// Each sort handler toggles the direction, then binds by its own view column, here
        /// dtDate2.
        /// </summary>
        public void Sort_Date(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyAds("dtDate2");
        }
        public void Sort_ExpDate(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyAds("exDate2");
        }
        public void Sort_Make(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyAds("vcMake2");
        }
        public void Sort_Model(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyAds("vcModel2");
        }
        public void Sort_Year(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyAds("vcYear");
        }
        public void Sort_Price(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyAds("mPrice");
        }


        /// <summary>
        /// Read by the Delete command to decide whether to set the removal message.
        /// </summary>
        protected int result = 1;
    
        /// <summary>
        /// Binds only on the first request and only when the "mid" cookie exists. Postbacks keep
        /// the grid from view state until a handler rebinds it.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
                if (Request.Cookies["mid"] != null)
                BindMyAds("");
        }


	}
}
