/*
 * Collects a bug report from a visitor, stores it through clsGeneral and emails it to the
 * administrator. When the image button is clicked and every validator passes, the click handler
 * copies the three text boxes onto a clsGeneral object and calls its insert. A zero result counts
 * as success: it triggers SendEmail and then a redirect to the thank-you page. Any other result
 * shows the object's error text in lblMsg. SendEmail reads the same text boxes again, so it only
 * works during that same postback.
 */
namespace Classic {
				#region Namespace

				using System;
				using System.ComponentModel;
				using System.Web;
				using System.Web.SessionState;
				using System.Web.UI;
				using System.Web.UI.WebControls;
				using System.Web.UI.HtmlControls;

				#endregion

				public partial class report_a_bug : Page {
								#region WebForm Controls Declaration

								/// <summary>
								/// These name, email and description boxes supply every value that
								/// is both saved and mailed.
								/// </summary>
								protected TextBox txtYourName;
								protected TextBox txtSenderEmail;
								protected TextBox txtDescription;
								protected ValidationSummary valBugs;
								protected Label lblMsg;
								/// <summary>
								/// The required-field and regular-expression validators feed
								/// Page.IsValid, which gates the whole save-and-mail path.
								/// </summary>
								protected RequiredFieldValidator RetxtYourName;
								protected RequiredFieldValidator RetxtYourEmail;
								protected RegularExpressionValidator RgtxtEmail;
								protected RequiredFieldValidator RetxtDescription;
								protected ImageButton ibtnSend;

								#endregion

								#region WebForm Events

								/// <summary>
								/// Nothing is prepared on first load; all work happens in the
								/// button handler.
								/// </summary>
								private void Page_Load(object sender, EventArgs e) {
												if(!Page.IsPostBack) {
												}
								}

				

								/// <summary>
								/// The handlers are wired before base.OnInit so that the Load and
								/// Click events reach this class.
								/// </summary>
								override protected void OnInit(EventArgs e) {
												//
												// CODEGEN: This call is required by the ASP.NET Web Form Designer.
												//
												InitializeComponent();
												base.OnInit(e);
								}

								private void InitializeComponent() {
												this.ibtnSend.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSend_Click);
												this.Load += new System.EventHandler(this.Page_Load);
								}

								#endregion

								#region WebForm Methods

								void  ibtnSend_Click(object sender, ImageClickEventArgs e) {
												if(Page.IsValid) {
																clsGeneral cGen=new clsGeneral();
																cGen.VcName=txtYourName.Text;
																cGen.VcEmail=txtSenderEmail.Text;
																cGen.VcDescription=txtDescription.Text;
																// Zero means the report was stored; any other value
																// leaves the form on screen with the error text.
																int intRetVal=cGen.BugReportInsert();
																if(intRetVal==0) {
																				//sendmail
																				SendEmail();
																				// Response.Redirect ends the request, so the
																				// connection is closed here first; the close after
																				// the if/else runs only on the failure path.
																				cGen.dbclose();
																				cGen=null;
																				Response.Redirect("thankyou.aspx?type=BugInsert");
																}
																else
																				lblMsg.Text=cGen.VcErrorMsg;
																cGen.dbclose();
																cGen=null;
												}
								}

								/// <summary>
								/// Builds an HTML table from the raw text box values and sends it
								/// from the visitor's address to the AdminEmail app setting.
								/// </summary>
								public void SendEmail() {
												string sResult="";
												sResult+="<table border='0' cellpadding='0' width='90%' id='table27' summary='Form' cellspacing='5'>";
												sResult+="<form name='bug' action='thankyou_report_bug.aspx' method='post'><TBODY><TR><TD class='fieldlable' colspan='2'>";
												sResult+="</TD></TR><tr><td class='fieldlable' width='30%'><label for='name'>Your Name: <span class='redstar'>*</span></label></td>";
												sResult+="<td width='70%'>" + txtYourName.Text + "</td></tr><tr><td class='fieldlable' width='30%'><label for='email'>";
												sResult+="Your Email: <span class='redstar'>*</span></label></td><td width='70%'>" + txtSenderEmail.Text + "</td></tr>\t<tr><td class='fieldlable' valign='top'>Bug Description:";
												sResult+="<span class='redstar'>*</span></td><td>&nbsp;</td></tr><tr><td colspan='2' valign='top' class='fieldlable'><label for='descr'>&nbsp;";
												sResult+=txtDescription.Text + "</label></td></tr><tr><td class='fieldlable' width='30%'>&nbsp;</td><td width='70%'>";
												sResult+="</td></tr></form></table>";
												clsGeneral cGen=new clsGeneral();
												// The AdminEmail key must exist in appSettings,
												// because ToString is called on its value directly.
												int intRetVal=cGen.SendMail(txtSenderEmail.Text, System.Configuration.ConfigurationSettings.AppSettings["AdminEmail"].ToString(), "Classic Auto :: Bug Report", sResult);
												// The caller redirects whatever this returns, so the
												// error text set here is shown only if no redirect
												// follows.
												if(intRetVal==0) {
												}
												else
																lblMsg.Text=cGen.VcErrorMsg;
												cGen=null;

								}
                
				

								#endregion

				}
				//Class report_a_bug
}
//Namespace Classic
