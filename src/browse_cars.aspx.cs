/*
 * Lists vehicle categories of type 1 in a data list and sends the user to search_results.aspx for
 * a chosen category. On first load it clears the session search keys, then binds the categories. A
 * "Search" command stores a filter fragment and a details string in session before redirecting.
 * Each bound item's label is rewritten as a link that carries the URL-encoded category in the
 * query string.
 */
namespace Classic {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Web.Security;
	using System.Configuration;

	public class browse_cars : System.Web.UI.Page {
		 private void BindCategories() {
			 clsCategory objCategory = new clsCategory();
			 objCategory.IntType = 1;
			 dlCategories.DataSource = objCategory.VehicleCategories();
			 dlCategories.DataBind();
			 // Closed only after DataBind, which reads the returned data.
			 objCategory.dbclose();
			 objCategory = null;
		 }
		protected System.Web.UI.WebControls.DataList dlCategories;
		private void dlCategories_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e) {
			if(e.CommandName == "Search") {
				// Begins with "and", so it only works appended to an existing condition; doubled
				// quotes keep the category inside the quoted list.
				string sXQ = "and e.vcCategory in ('" + e.CommandArgument.ToString().Replace("'","''") + "') and e.intType=1";
				Session["Search"] = sXQ;
				Session["SearchDetails"] = e.CommandArgument.ToString().Replace("'","''") + ":,:::,:::";
				Response.Redirect("search_results.aspx");
			}
		}

		private void dlCategories_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e) {
			// Header, footer and separator items are skipped.
			if(e.Item.ItemType == ListItemType.Item ||
				e.Item.ItemType == ListItemType.AlternatingItem) {
				string url = System.Configuration.ConfigurationSettings.AppSettings["url"].ToString();
				string sCategory = ((Label)e.Item.FindControl("lblCategory")).Text;
				Label lblCat = ((Label)e.Item.FindControl("lblCategory"));
				// Only the query-string copy is encoded; the visible link text is the raw
				// category.
				lblCat.Text = "<a href=" + url + "search_results.aspx?category=" + Server.UrlEncode(sCategory) + " style='" + "font-family: Arial; font-size: 12px; color: #d21416; text-decoration: underline" + "'>" + sCategory + "</a>";
			}
		}

		private void InitializeComponent() {
			this.dlCategories.ItemCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(this.dlCategories_ItemCommand);
			this.dlCategories.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.dlCategories_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		override protected void OnInit(EventArgs e) {
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}

		private void Page_Load(object sender, System.EventArgs e) {
			if(!Page.IsPostBack) {
				Session["Search"] = null;
				Session["SearchDetails"] = null;
				BindCategories();
			}
		}
	}
}
