/*
 * Shows the signed-in member's vehicle listings in a paged grid and lets them remove one listing
 * or mark the checked ones as sold. BindMyInventory is the only path that loads the grid: it takes
 * the member id from the "mid" cookie, queries through clsAdTitle, binds, closes the connection
 * and adjusts the pager and Sold button. The Delete command and the Sold button both call
 * AdTitleDelete, with status 3 and 4 respectively. Each then steps the page index back, rebinds,
 * and reports through lblMessage using the shared result field.
 */
namespace Classic

{
	using Microsoft.VisualBasic;
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

    public class dealers_my_inventory : System.Web.UI.Page
    {
		protected System.Web.UI.WebControls.LinkButton lbnSold;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.DataGrid dgMyInventory;
        /// <summary>
        /// Holds the return value of the last AdTitleDelete call, where 0 means success; a new page
        /// instance starts it at 1 on every request.
        /// </summary>
        protected int result = 1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binds only on the first request; event handlers rebind after they change data or
			// paging.
			if(!this.Page.IsPostBack)
				BindMyInventory();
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
			this.lbnSold.Click += new System.EventHandler(this.lbnSold_Click);
			this.dgMyInventory.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgMyInventory_ItemCommand);
			this.dgMyInventory.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgMyInventory_PageIndexChanged);
			this.dgMyInventory.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMyInventory_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		private void BindMyInventory()
		{
			clsAdTitle objAdTitle=new clsAdTitle();
			// Expects the "mid" cookie to hold an integer member id.
			objAdTitle.IntMemberId=Convert.ToInt32(Request.Cookies["mid"].Value);
			this.dgMyInventory.DataSource=objAdTitle.GetMyInventory();
			this.dgMyInventory.DataBind();			
			//Close DB Connection
			objAdTitle.dbclose();
			objAdTitle=null;
			//Paging
			if(this.dgMyInventory.Items.Count==0)
				lbnSold.Enabled=false;
			// A single page of results needs no pager links.
			if(dgMyInventory.PageCount==1)
				dgMyInventory.PagerStyle.Visible=false;
		}

		private void dgMyInventory_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			if(e.NewPageIndex>=0 && e.NewPageIndex <= dgMyInventory.PageCount)
			{
				this.dgMyInventory.CurrentPageIndex=e.NewPageIndex;
				BindMyInventory();
			}
		}

		private void dgMyInventory_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="Delete") 
			{
				clsAdTitle objAdTitle=new clsAdTitle();
				// CommandArgument must parse as an integer ad id, or int.Parse throws.
				objAdTitle.IntAdTitle=int.Parse(e.CommandArgument.ToString());
				objAdTitle.IntStatus = 3;
				result=objAdTitle.AdTitleDelete();
				objAdTitle.dbclose();
				objAdTitle=null;
			
				// Moves back one page unless already on the first, so index 2 becomes 1 and index
				// 0 stays 0.
				dgMyInventory.CurrentPageIndex=dgMyInventory.CurrentPageIndex==0?0:dgMyInventory.CurrentPageIndex-1;
				BindMyInventory();
				lblMessage.Visible=true;
				if(result==0)
					lblMessage.Text="Vehicle is removed  ";
			}

		}

		private void dgMyInventory_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if((e.Item.ItemType==ListItemType.Item)||(e.Item.ItemType==ListItemType.AlternatingItem))
			{
				LinkButton lbnDelete=new LinkButton();
				lbnDelete=(LinkButton)e.Item.FindControl("lbnDelete");
				// When the user cancels the confirm dialog, it returns false and no postback or
				// ItemCommand occurs.
				lbnDelete.Attributes.Add("onclick","javascript:return confirm('Are you sure? You want to delete.')");
				Label lblExDate=new Label();
				lblExDate=(Label)e.Item.FindControl("lblExDate");
				// Cell 3 holds the expiry date as text, and this fixed sentinel value is shown as
				// blank.
				if(e.Item.Cells[3].Text=="01/01/1753")
					lblExDate.Text="";
				else
					lblExDate.Text=e.Item.Cells[3].Text;
			}
		}

		private void lbnSold_Click(object sender, System.EventArgs e)
		{
			clsAdTitle objAdTitle=new clsAdTitle();
			foreach(DataGridItem item in this.dgMyInventory.Items)
			{
				CheckBox chkSold=new CheckBox();
				chkSold=(CheckBox)item.FindControl("chkSold");
				if(chkSold.Checked)
				{
					// Cell 0 must hold the ad id as plain text.
					objAdTitle.IntAdTitle=Convert.ToInt32(item.Cells[0].Text);
					objAdTitle.IntStatus = 4;
					result=objAdTitle.AdTitleDelete();
					objAdTitle.dbclose();
				}
			}
			objAdTitle=null;
			dgMyInventory.CurrentPageIndex=dgMyInventory.CurrentPageIndex==0?0:dgMyInventory.CurrentPageIndex-1;
			BindMyInventory();
			
			lblMessage.Visible=true;
			// If no box was checked, result keeps its initial 1, so the prompt message appears.
			if(result==0)
				lblMessage.Text="Selected vehicles are removed  ";
			else
				lblMessage.Text="Please select atleast one or more vehicles";
		}
	}

}
