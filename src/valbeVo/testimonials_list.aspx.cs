namespace Classic.valbeVo
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;

	/// <summary>
	/// Summary description for testimonials_list.
	/// </summary>
	public class testimonials_list : System.Web.UI.Page
	{
		//declaring the dataGrid, Labels
		protected System.Web.UI.WebControls.DataGrid dgTestimonials;
		/// <summary>
		/// Each bind, delete, load and paging path writes its status text here, so the last write
		/// on a request is what shows.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblMessage;

		///instance variable declaration for the testimonial ID : for this request
		private int intTestimonialID=0;
		
		/// <summary>
		/// funtion DeleteTestimonial
		/// Shared Id is passed on receiving a delete command from the grid to removew the corresponding record
		/// testimonial ID held in a page instance variable
		/// </summary>
		public void DeleteTestimonial()
		{
			//client method instantiated
			clsAdmin objClsAdmin=new clsAdmin();
			//passing the value of intTestimonialID to delete the corresponding record
			objClsAdmin.IntTestmonialid=intTestimonialID;
			//to check the return value of the function
			if (objClsAdmin.DeleteTestimonial()==0)//means success
			{
				//lblmessage set to the success message
				lblMessage.Text="Testimonial Deleted Sucessfully";
				//step back a page if the deleted row was the only one on the current page
				if (dgTestimonials.Items.Count==1 && dgTestimonials.CurrentPageIndex>0)
					dgTestimonials.CurrentPageIndex--;
				//calls the funtion to retrreive testimonials
				GetTestimonials();
			}
			//else below
			else
				//lblMessage set to the error message
				lblMessage.Text=objClsAdmin.VcErrorMsg;
			//closing the database connection
			objClsAdmin.dbclose();
			//destroy the client method instantiated
			objClsAdmin=null;
		}


		/// <summary>
		/// the other events of the grid
		/// </summary>
		private void dgTestimonials_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//if the command is delete
			if(e.CommandName=="Delete")
			{
				//intTestimonialID has the value of the first cell in the grid's TestimonialId
	   			intTestimonialID = int.Parse(e.Item.Cells[0].Text);
				/// calls the function to delete that particular record
				DeleteTestimonial();
			}
		}

		/// <summary>
		/// to client side validation in the grid for asking confirmation on deleting 
		/// </summary>
	       private void dgTestimonials_ItemDataBound(object sender,System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//if the row is an item row or an alternating item row
			if ((e.Item.ItemType ==  ListItemType.Item) ||(e.Item.ItemType ==  ListItemType.AlternatingItem))
			{
				//bind the image to the grid
				System.Web.UI.WebControls.ImageButton oDeleteButton=	(System.Web.UI.WebControls.ImageButton)e.Item.FindControl("ibtnDelete");
				//attribute to the image displaying a confirmation message
				oDeleteButton.Attributes["onclick"]="javascript:return confirm('Are you sure you want to Delete this Testimonial')";
			}
		}

		//Changes the curren page depending on the page number clicked on in the grid
		private void dgTestimonials_PageChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page index must be set before rebinding, or the grid renders the page it was
			// already on.
			dgTestimonials.CurrentPageIndex=e.NewPageIndex;
			GetTestimonials();
		}

		/// <summary>
		/// GetTestimonials
		/// retrieving all testiomnials from the database and binding the grid
		/// </summary>
		public void GetTestimonials()
		{
			//visibility of the datagrid
			dgTestimonials.Visible=true;
			//Creates client
			clsAdmin objClsAdmin=new clsAdmin();
			//datsource to the table in the Dataset
			dgTestimonials.DataSource=objClsAdmin.GetTestimonials();
			//databind the dataset
			dgTestimonials.DataBind();
			//no rows in the grid
			if (dgTestimonials.Items.Count==0)
			{
				//lblmessage set to display no results
				lblMessage.Text="There are no Testimonials";
				//grid not visible - visibility of the datagrid
				dgTestimonials.Visible=false;
			}
			//database connection close
			objClsAdmin.dbclose();
			//client method destroyed
			objClsAdmin=null;
		}
		/// <summary>
		/// Initialize the form event handlers.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgTestimonials.ItemCommand += new DataGridCommandEventHandler(this.dgTestimonials_ItemCommand); 
			this.dgTestimonials.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgTestimonials_PageChanged);
			this.dgTestimonials.ItemDataBound += new DataGridItemEventHandler(this.dgTestimonials_ItemDataBound); 
			//within the Load event will be a call to another event with populates the grid
			this.Load += new System.EventHandler(this.Page_Load);
		}

		/// <summary>
		///	Calling the initializing the form event handlers.
		///	</summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Page Load event handler
		/// /// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//if it is not a postback
			if(!Page.IsPostBack)
			{
				//checking the value of the testimonial key 
				if(Request.QueryString["type"]!=null)
				{
					// Each query value maps to one message, and any other value leaves the label
					// empty.
					if(Request.QueryString["type"]=="UpdateTest")
					lblMessage.Text="Testmonial Updated Successfully";
					if(Request.QueryString["type"]=="addTest")
					lblMessage.Text="Testmonial Added Successfully";
				}
				//calls the GetTestimonials method where the datagrid is populated
				GetTestimonials();
			}
		}

	}
}
