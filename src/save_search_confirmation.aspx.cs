/*
 * Shows a fixed confirmation page with no server-side logic. OnInit wires Page_Load, and Page_Load
 * does nothing, so the page renders only its markup.
 */
#region Namespace

using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion


namespace Classic {
				public class save_search_confirmation : System.Web.UI.Page {
								#region WebForms Methods

								override protected void OnInit(EventArgs e) {
												//
												// CODEGEN: This call is required by the ASP.NET Web Form Designer.
												//
												InitializeComponent();
												base.OnInit(e);
								}

								#endregion
								private void InitializeComponent()
								{
												this.Load += new System.EventHandler(this.Page_Load);
								}

				

								/// <summary>
								/// Left empty because there are no controls or data to prepare.
								/// </summary>
								private void Page_Load(object sender, System.EventArgs e) {}				
				}
				//Class save_search_confirmation
}
//Namespace Classic
