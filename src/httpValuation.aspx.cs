/*
 * Answers vehicle-lookup requests with plain text instead of HTML, choosing the job by the strpage
 * request value. Make and model lookups pass the year and make values to clsMake, write the first
 * column of each returned row as pipe-terminated text or "N" when there are none, then close
 * clsMake's database connection. EvalDate writes a month and year, taken from the first line of a
 * text file and cached against that file, or from the current date when the file has no line.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using HandleUrl;
using System.Data.SqlClient;
using System.Data.Sql;
using System.IO;
using System.Text;
using System.Web.Mail;

namespace Classic
{
	/// <summary>
	/// Summary description for httpValuation.
	/// </summary>
	public class httpValuation : System.Web.UI.Page
	{

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);

		}
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
            clsMake m_clsMake = new clsMake();

            DataSet ds = new DataSet();

            // These are read from query string, form, cookie or server variables through Request's
            // combined lookup, and are passed on unchanged as strings.
            string year = Request["intYear"];
            string make = Request["strMake"];
            string fcmodelyear = Request["intFYear"];

            // An unmatched or absent strpage falls to the default case, which writes an empty
            // response.
            switch (Request["strpage"])
            {
                case "MakeForFastAppCar":
                    // When both years are given, intFYear becomes VcYear and intYear becomes
                    // VcToYear; when only one is given, only its matching property is set; when
                    // both are empty, neither is set.
                    if (year != "" && fcmodelyear != "")
                    {
                        m_clsMake.VcYear = fcmodelyear;
                        m_clsMake.VcToYear = year;
                    }
                    else if (year != "" && fcmodelyear == "")
                    {
                        m_clsMake.VcToYear = year; //for GetMakesforYearFastCarApp f
                    }
                    else if (year == "" && fcmodelyear != "")
                    {
                        m_clsMake.VcYear = fcmodelyear;
                    }


                    // Only the first table of the returned set is read; a set with no tables would
                    // fail at Tables[0].
                    ds = m_clsMake.GetMakesforYearFastCarApp();

                    // Every value is followed by a pipe, so rows "A" and "B" give "A|B|" with a
                    // trailing separator, while no rows give the single letter "N".
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sb.Append(ds.Tables[0].Rows[i][0].ToString());
                            sb.Append("|");
                        }

                        Response.Write(sb);
                    }
                    else
                        Response.Write("N");

                    // dbclose is called on both the rows and the "N" paths, after the response
                    // text is written.
                    m_clsMake.dbclose();

                    break;

                case "ModelForFastCar":

                    if (year != "" && fcmodelyear != "")
                    {
                        m_clsMake.VcYear = fcmodelyear;
                        m_clsMake.VcToYear = year;
                    }
                    else if (year != "" && fcmodelyear == "")
                    {
                        m_clsMake.VcToYear = year; //for GetMakesforYearFastCarApp f
                    }
                    else if (year == "" && fcmodelyear != "")
                    {
                        m_clsMake.VcYear = fcmodelyear;
                    }

                    // An empty make leaves VcMake unset rather than setting it to an empty string.
                    if (make != "")
                        m_clsMake.VcMake = make;

                    ds = m_clsMake.GetModelsforMakeYearFastCarApp();

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sb.Append(ds.Tables[0].Rows[i][0].ToString());
                            sb.Append("|");
                        }

                        Response.Write(sb);
                    }
                    else
                        Response.Write("N");

                    m_clsMake.dbclose();

                    break;

                // Unlike the fast-app cases, the year and make are set without checking for empty
                // strings.
                case "MakeForQuickVal":

                    m_clsMake.VcYear = year;

                    ds = m_clsMake.GetMakesforYear();

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sb.Append(ds.Tables[0].Rows[i][0].ToString());
                            sb.Append("|");
                        }

                        Response.Write(sb);
                    }
                    else
                        Response.Write("N");

                    m_clsMake.dbclose();

                    break;
                
                case "ModelForQuickVal":

                    m_clsMake.VcMake = make;
                    m_clsMake.VcYear = year;

                    ds = m_clsMake.GetModelsforMakeAndYear();                    

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sb.Append(ds.Tables[0].Rows[i][0].ToString());
                            sb.Append("|");
                        }

                        Response.Write(sb);
                    }
                    else
                    {
                        Response.Write("N");
                    }               

                    m_clsMake.dbclose();

                    break;

                // This case repeats ModelForQuickVal step for step, calling the same clsMake query
                // with the same inputs.
                case "ModelForFastApp":

                    m_clsMake.VcMake = make;
                    m_clsMake.VcYear = year;
                    ds = m_clsMake.GetModelsforMakeAndYear();

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        StringBuilder sb = new StringBuilder();

                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            sb.Append(ds.Tables[0].Rows[i][0].ToString());
                            sb.Append("|");
                        }

                        Response.Write(sb);
                    }
                    else
                    {
                        Response.Write("N");
                    }

                    m_clsMake.dbclose();

                    break;

                case "EvalDate":

                    string strday;
                    string strmonth;
                    string strdate;

                    // These current-date values are only fallbacks; despite its name strday holds
                    // the four-digit year, and strmonth the three-letter month abbreviation.
                    strday = Convert.ToString(System.DateTime.Now.Date.Year);
                    strmonth = DateTime.Now.Date.ToString("MMM");


                    // The file is read again whenever either cache entry is missing, so both
                    // values are always refreshed together.
                    if (Cache["MaxMonth"] == null || Cache["MaxYear"] == null)
                    {
                        // The path is resolved relative to this page's folder with MapPath.
                        string path = Server.MapPath("valbeVo\\HVT\\MaxLastDate.txt");

                        StreamReader sw = File.OpenText(path);

                        try
                        {
                            string strMaxdate = "";

                            strMaxdate = sw.ReadLine();

                            if (strMaxdate != null)
                            {
                                // The trimmed first line must start with three month characters
                                // followed by four year characters; the month is characters 0 to 2
                                // and the year characters 3 to 6, and a shorter line throws from
                                // Substring.
                                strmonth = strMaxdate.Trim().Substring(0, 3);
                                // Each entry depends on the file, so editing it evicts the value;
                                // there is no absolute expiry, and an entry also drops out after
                                // ten days without being read.
                                Cache.Insert("MaxMonth", strmonth, new System.Web.Caching.CacheDependency(path), DateTime.MaxValue, new TimeSpan(10, 0, 0, 0));

                                strday = strMaxdate.Trim().Substring(3, 4);
                                Cache.Insert("MaxYear", strday, new System.Web.Caching.CacheDependency(path), DateTime.MaxValue, new TimeSpan(10, 0, 0, 0));
                            }

                            sw.Close();

                        }
                        finally
                        {
                            // Dispose runs even if reading or caching throws, so the file handle
                            // is released on every path.
                            if (sw != null)
                                ((IDisposable)sw).Dispose();
                        }
                    }
                    else
                    {
                        strmonth = Cache["MaxMonth"].ToString();
                        strday = Cache["MaxYear"].ToString();
                    }

                    // For example, a month of "Jan" and a year of "2020" are written as
                    // "Jan|2020", with no trailing pipe, unlike the lookup cases.
                    strdate = strmonth + "|" + strday;


                    Response.Write(strdate);
                    break;
                
                
                default:
                    break;
            }

            m_clsMake = null;
        }
	}
}
