/*
 * Adds a testimonial once the validators pass: the name, location, date and description typed into
 * the boxes are set on a clsAdmin and saved with TestimonialInsert. On success the page calls
 * dbclose and redirects to the testimonial list with type=addTest. Otherwise it shows the object's
 * VcErrorMsg and then calls dbclose.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Classic.Admin
{
    /// <summary>
    /// Summary description for add_testimonial.
    /// </summary>
    public class add_testimonial : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.ValidationSummary valsTestimonials;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrName;
        protected System.Web.UI.WebControls.TextBox txtLocation;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrLocation;
        protected System.Web.UI.WebControls.TextBox txtDate;
        /// <summary>
        /// Only checks that the date box is not empty; turning the text into a date is left to
        /// DateTime.Parse in the click handler.
        /// </summary>
        protected System.Web.UI.WebControls.RequiredFieldValidator valrPdate;
        protected System.Web.UI.WebControls.TextBox txtDescription;
        protected System.Web.UI.WebControls.ImageButton ibtnAddNew;
        protected System.Web.UI.WebControls.RequiredFieldValidator valrDescription;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            if(!Page.IsPostBack)
            {
            }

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
            this.ibtnAddNew.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnAddNew_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ibtnAddNew_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // False when any required field is empty; nothing is saved and the ValidationSummary
            // lists the messages.
            if(this.Page.IsValid)
            {
                clsAdmin objTest = new clsAdmin();
                objTest.VcName = txtName.Text;
                objTest.VcLocation = txtLocation.Text;
                // Parsed with the server's current culture, so the typed date must follow that
                // culture's format or Parse throws.
                objTest.DtPost = DateTime.Parse(txtDate.Text);
                objTest.VcDescription = txtDescription.Text;

                int intResult = objTest.TestimonialInsert();

                // TestimonialInsert returns an int, so the enum value is cast to compare.
                if(intResult == (int) enumResultType.Success)
                {
                    // Closed before Redirect because Redirect ends the response and the closing
                    // lines after the if would not run on this path.
                    objTest.dbclose();
                    objTest = null;
                    Response.Redirect("testimonials_list.aspx?nav=TSM&type=addTest");
                }
                else
                    lblMsg.Text = objTest.VcErrorMsg;

                // Reached only when the insert did not report Success.
                objTest.dbclose();
                objTest = null;
            }

        }
    }
}
