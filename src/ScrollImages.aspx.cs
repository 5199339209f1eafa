/*
 * Renders the featured ad thumbnails as a client-side JavaScript array. On the first load,
 * CsToJsArray writes a script block into lblDispImages that defines leftrightslide, with one
 * anchor and img HTML string per featured ad. Page_Load then registers a startup script calling
 * fillup(), which is emitted at the end of the form so it runs after the array exists.
 */
#region Namespace

using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion


namespace Classic {
				public class ScrollImages : System.Web.UI.Page {
								#region WebForm Controls

								protected Label lblDispImages;
								protected HtmlGenericControl conveyor;
								protected HtmlInputHidden hid_Image_Scroll ;
								protected HtmlInputHidden hid_Total_Images ;

								#endregion

								#region WebForms Events				

								private void Page_Load(object sender, System.EventArgs e) {
												if(!Page.IsPostBack) {
																// The array must be written first; the startup
																// script that calls fillup() goes out later in the
																// page.
																CsToJsArray();
																System.Text.StringBuilder str=new System.Text.StringBuilder();
																str.Remove(0,str.Length);
																str.Append("<Script language='javascript'>");
																str.Append("fillup();</script>");
																RegisterStartupScript("key2",str.ToString());
												}
								}
				

								#endregion
				
								#region WebForms Methods

								public void CsToJsArray() {
												clsAdTitle cFeatAd=new clsAdTitle();
												DataSet ds=cFeatAd.GetFeaturedAds();
												// The loop reads intMemberId from the original table
												// and the other fields from the copy, and both have
												// the same row order.
												DataTable dt=ds.Tables[0].Copy();
												string imagesJs = "";
												imagesJs += "<script language=JavaScript>\nvar leftrightslide=new Array();\nvar finalslide='';\nvar dvWidth=975;\nvar dvHeight=85;\n";
												for (int i = 0; i < dt.Rows.Count; i++) {
																// Each entry becomes a single-quoted string such as
																// '<a href="#"><img id="imgPhoto0"
																// src="MakeThumbNail.aspx?h=118&w=81&id=..."
																// .../></a>', so the file name and title pass
																// through JsHtml.
																imagesJs += "leftrightslide[" + i + "] = '<a href=\"#\"><img id=\"imgPhoto" + i + "\" src=\"MakeThumbNail.aspx?h=118&w=81&id=" + ds.Tables[0].Rows[i]["intMemberId"] + "&file="+JsHtml(HttpUtility.UrlEncode(Convert.ToString(dt.Rows[i]["vcImageName"])))+"\" border=\"1\" Title=\""+JsHtml(dt.Rows[i]["vcTitle"])+"\"/></a>';\n";
												}
												imagesJs += "</script>";
												// The Label writes its Text unencoded, so the script
												// block reaches the page as is.
												lblDispImages.Text = imagesJs;

												cFeatAd.dbclose();
												cFeatAd=null;
								}

								/// <summary>
								/// Values are HTML-encoded first, then escaped for a single-quoted
								/// JavaScript string. Backslashes are doubled before the other
								/// escapes so those escapes are not doubled, and CR, LF, U+2028 and
								/// U+2029 are escaped because each would end a string literal; for
								/// example, a\b becomes a\\b.
								/// </summary>
								private static string JsHtml(object value) {
												string s = HttpUtility.HtmlEncode(Convert.ToString(value));
												return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
								}
				

								#endregion

								#region Web Form Designer generated code

								override protected void OnInit(EventArgs e) {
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
								private void InitializeComponent() {    
												this.Load += new System.EventHandler(this.Page_Load);

								}

								#endregion
				}
				//Class ScrollImages
}
//Namespace Classic
