/*
 * Shows the signed-in member's garage vehicles in a pageable, sortable grid. The member can delete
 * vehicles and choose which ones are shown in the community. The member id is read from the "mid"
 * cookie and passed to clsAdTitle with each call. After any change, BindMyGarage reloads the grid.
 * The sort column and direction sit in hidden inputs so they last across postbacks, and
 * getSortOrder toggles the direction before each sort handler rebinds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for members_my_garage.
	/// </summary>
	public class members_my_garage : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.DataGrid dgMyGarage;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.LinkButton lnkMake;
        protected System.Web.UI.WebControls.LinkButton lnkModel;
        protected System.Web.UI.WebControls.LinkButton lnkYear;
        protected System.Web.UI.WebControls.LinkButton lnkLocation;
        protected System.Web.UI.WebControls.LinkButton lnkPrice;
        protected System.Web.UI.WebControls.LinkButton lnkDate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSort;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hdnSortOrder;
        /// <summary>
        /// Fetches the garage rows into a DataView, applies the sort, binds the grid and closes the
        /// data object. An empty strSort falls back to "intMemberId ASC".
        /// </summary>
        private void BindMyGarage(string strSort)
        {
            clsAdTitle objData = new clsAdTitle();
            objData.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
            DataView myDataView = objData.GetMyGarage().Tables[0].DefaultView;
            dgMyGarage.DataSource = myDataView;
            hdnSort.Value = strSort;

            // A non-empty column is joined with the stored direction. For example, "vcState" with
            // "ASC" gives "vcState ASC".
            if (strSort != "")
            {
                hdnSort.Value = strSort;
                myDataView.Sort = hdnSort.Value + " " + hdnSortOrder.Value;
            }
            else
		        myDataView.Sort = "intMemberId ASC";

            dgMyGarage.DataBind();
            objData.dbclose();
            objData = null;
        }

        /// <summary>
        /// Saves one row's community choice as soon as its checkbox changes. The ad id comes from
        /// cell 0 of the checkbox's row. A result of 0 gives a message matching the new state; any
        /// other result hides the label.
        /// </summary>
        public void Check_Clicked(Object sender, EventArgs e)
        {
            CheckBox cb1 = (CheckBox)sender;
            DataGridItem dgRow = (DataGridItem)cb1.NamingContainer;
            clsAdTitle objMyAds = new clsAdTitle();
            int result=1;

            objMyAds.IntAdTitle = Convert.ToInt32(dgRow.Cells[0].Text);
            objMyAds.IntMemberId = Int32.Parse(Request.Cookies["mid"].Value);
            // A checked box sends 1 and an unchecked box sends 0 to DisplayCommunity.
            objMyAds.IntCommunity = cb1.Checked ? 1 : 0;

            result = objMyAds.DisplayCommunity();
            objMyAds.dbclose();
            objMyAds = null;
            lblMessage.Visible = true;
            if ((result == 0) && (cb1.Checked == true))
              lblMessage.Text = "Selected Vehicle will display in community";
            else if ((result == 0) && (cb1.Checked == false))
              lblMessage.Text = "Unselected Vehicle will not display in community";
            else
                lblMessage.Visible = false;
        }
        /// <summary>
        /// Delete removes the vehicle for this member through GarageDelete, then rebinds. The
        /// success text is set only when the result is 0.
        /// </summary>
        private void dgMyGarage_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                clsAdTitle objMyAds = new clsAdTitle();
                objMyAds.IntAdTitle = Int32.Parse(e.CommandArgument.ToString());
                objMyAds.IntMemberId = Convert.ToInt32(Request.Cookies["mid"].Value);
                int result = objMyAds.GarageDelete();
                objMyAds.dbclose();

                objMyAds = null;

				// Moves back one page before rebinding, staying at 0 when already on the first
				// page.
				dgMyGarage.CurrentPageIndex = ((dgMyGarage.CurrentPageIndex) > 0 ? (dgMyGarage.CurrentPageIndex - 1) : 0);

                BindMyGarage(hdnSort.Value);
                lblMessage.Visible = true;
                if (result == 0)
                    lblMessage.Text = "Vehicle is removed  "; 
            }
        }

        private void dgMyGarage_ItemCreated(Object sender, DataGridItemEventArgs e)
        {
        }
        /// <summary>
        /// Decorates each data row. It adds a delete confirmation, ticks the community box from
        /// cell 1, and replaces the price text for wanted or call-for-price vehicles.
        /// </summary>
        private void dgMyGarage_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                LinkButton myLinkButton = new LinkButton();
                myLinkButton = (LinkButton)e.Item.FindControl("lbnDelete");
                myLinkButton.Attributes.Add("onclick", "javascript: return confirm('Are you sure? You want to delete.')");

                CheckBox myCheckBox = new CheckBox();
                myCheckBox = (CheckBox)e.Item.FindControl("chkCommunity");
                // Cell 1 holds the stored community flag. Only the exact text "1" ticks the box.
                if (e.Item.Cells[1].Text == "1")
                    myCheckBox.Checked = true;
                else
                    myCheckBox.Checked = false;

                if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
                {
                   // Cell 2 values "3" or "4" label the price "Wanted!". The "-1.00" check below
                   // is separate from this switch, so "CALL" replaces "Wanted!" when both match.
                   switch(e.Item.Cells[2].Text.Trim())
                        {
                            case "3":
                            case "4":
                                Label lblWanted = new Label();
                                lblWanted = (Label)e.Item.FindControl("lblPrice");
                                lblWanted.Text = "<b>Wanted!</b>";
                                break;
                        }
                    
                    if (e.Item.Cells[3].Text.Trim() == "-1.00")
                    {
                        Label lblPrice = new Label();
                        lblPrice = (Label)e.Item.FindControl("lblPrice");
                        lblPrice.Text = "<b>CALL</b>";
                    }
                }

            }
        }
		private void dgMyGarage_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new page index is taken only when it is not negative and not above PageCount,
			// followed by a rebind with the current sort.
			if((e.NewPageIndex >= 0) && (e.NewPageIndex <= dgMyGarage.PageCount))
			{
				dgMyGarage.CurrentPageIndex = e.NewPageIndex;
				BindMyGarage(hdnSort.Value);
			}
		}
        /// <summary>
        /// Flips hdnSortOrder: empty becomes ASC, ASC becomes DESC, and anything else becomes ASC.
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
            dgMyGarage.ItemCreated += new DataGridItemEventHandler(dgMyGarage_ItemCreated);
            dgMyGarage.ItemCommand += new DataGridCommandEventHandler(dgMyGarage_ItemCommand);
            dgMyGarage.PageIndexChanged += new DataGridPageChangedEventHandler(dgMyGarage_PageIndexChanged);
            dgMyGarage.ItemDataBound += new DataGridItemEventHandler(dgMyGarage_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load); 
		}
		#endregion

        public void Sort_Date(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyGarage("dtDate");
        }
        public void Sort_Make(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyGarage("vcMake2");
        }
        public void Sort_Model(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyGarage("vcModel2");
        }
        public void Sort_Year(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyGarage("vcYear");
        }
        public void Sort_Price(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyGarage("mPrice");
        }
        /// <summary>
        /// Location sorts by the vcState column.
        /// </summary>
        public void Sort_Location(Object sender, EventArgs e)
        {
            getSortOrder();
            BindMyGarage("vcState");
        }

        /// <summary>
        /// Saves the community flag for every row on the current grid page, one DisplayCommunity
        /// call per row, using each row's chkCommunity state.
        /// </summary>
        private void lbnUpdateCommunity_Click(object sender, System.EventArgs e)
        {
            clsAdTitle objMyAds = new clsAdTitle();
            int result=1;

            foreach (DataGridItem myItem in dgMyGarage.Items)
            {
            CheckBox chk1 = new CheckBox();
            objMyAds.IntAdTitle = Convert.ToInt32(myItem.Cells[0].Text);
            objMyAds.IntMemberId = Int32.Parse(Request.Cookies["mid"].Value);
            chk1 = (CheckBox)myItem.FindControl("chkCommunity");

            objMyAds.IntCommunity = (chk1.Checked == true ? 1 :0);

            result = objMyAds.DisplayCommunity();
            objMyAds.dbclose();

            }

            objMyAds = null;

            BindMyGarage(hdnSort.Value);
            lblMessage.Visible = true;
            // result holds the outcome of the last row only. With no rows it stays 1, so the
            // prompt text is shown.
            if (result == 0)
                lblMessage.Text = "Selected Vehicles will display in community";
            else
                lblMessage.Text = "Please select atleast one or more vehicles to display in community";

        }

        /// <summary>
        /// Binds on the first request with the default sort. Postbacks rely on view state until a
        /// handler rebinds.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
                BindMyGarage("");
        }


	}
}
