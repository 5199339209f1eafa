/*
 * Shows the details of one community event, chosen by the "id" query string. On first load,
 * clsCommunity.GetEventsDetails returns a reader, and each non-null column is copied into its
 * label. The numeric event type is mapped to a display name. The venue image URL is built from the
 * EventPath app setting joined to the stored file name. If the reader has no rows, the object's
 * error message is shown instead, and the database connection is closed either way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
namespace Classic
{
	public partial class event_details : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblEventName;
		protected System.Web.UI.WebControls.Label lblEventType;
		protected System.Web.UI.WebControls.Label lblDates;
		protected System.Web.UI.WebControls.Label lblAddress1;
		protected System.Web.UI.WebControls.Label lblAddress2;
		protected System.Web.UI.WebControls.Label lblCity;
		protected System.Web.UI.WebControls.Label lblState;
		protected System.Web.UI.WebControls.Label lblZipCode;
		protected System.Web.UI.WebControls.Label lblContact;
		protected System.Web.UI.WebControls.Label lblPhone;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.Label lblWebsite;
		protected System.Web.UI.WebControls.Label lblEventDetails;
		protected System.Web.UI.WebControls.Image imgEvent;
		protected System.Web.UI.WebControls.Label lblMsg;

	
		/// <summary>
		/// Only the first request loads data; on postbacks the labels keep their text through view
		/// state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				clsCommunity objx=new clsCommunity();
				// Convert.ToInt32 turns a missing id into 0 rather than throwing, but a
				// non-numeric id throws FormatException.
				objx.IntEventId=Convert.ToInt32(Request.QueryString["id"]);
				System.Data.SqlClient.SqlDataReader dr=objx.GetEventsDetails();
				int intType=0;
				string strImgPath="";
				if(dr.HasRows)
				{
					// Every row is read; if several rows come back, each non-null column
					// overwrites the label, so the last row's values are shown.
					while(dr.Read())
					{
						if(dr["vcTitle"]!=System.DBNull.Value)
							lblEventName.Text=dr["vcTitle"].ToString();
						if(dr["intType"]!=System.DBNull.Value)
							intType=Convert.ToInt32(dr["intType"].ToString());
						if(dr["dtStartDate"]!=System.DBNull.Value)
							lblDates.Text=dr["dtStartDate"].ToString();
						// The end date is appended after a space; with a null start date the label
						// holds only a space followed by the end date.
						if(dr["dtEndDate"]!=System.DBNull.Value)
							lblDates.Text=lblDates.Text +" "+ dr["dtEndDate"].ToString();
						if(dr["vcVenueName"]!=System.DBNull.Value)
							lblAddress1.Text=dr["vcVenueName"].ToString();
						if(dr["vcVenueAddress"]!=System.DBNull.Value)
							lblAddress2.Text=dr["vcVenueAddress"].ToString();
						if(dr["vcVenueCity"]!=System.DBNull.Value)
							lblCity.Text=dr["vcVenueCity"].ToString();
						if(dr["vcStateName"]!=System.DBNull.Value)
							lblState.Text=dr["vcStateName"].ToString();
						if(dr["vcZip"]!=System.DBNull.Value)
							lblZipCode.Text=dr["vcZip"].ToString();
						if(dr["vcContactPerson"]!=System.DBNull.Value)
							lblContact.Text=dr["vcContactPerson"].ToString();
						if(dr["vcPhone"]!=System.DBNull.Value)
							lblPhone.Text=dr["vcPhone"].ToString();
						if(dr["vcFax"]!=System.DBNull.Value)
							lblFax.Text=dr["vcFax"].ToString();
						if(dr["vcFax"]!=System.DBNull.Value)
							lblFax.Text=dr["vcFax"].ToString();
						if(dr["vcWebsite"]!=System.DBNull.Value)
							lblWebsite.Text=dr["vcWebsite"].ToString();
						if(dr["vcVenueImage"]!=System.DBNull.Value)
							strImgPath=dr["vcVenueImage"].ToString();
						if(dr["vcVenueDescription"]!=System.DBNull.Value)
							lblEventDetails.Text=dr["vcVenueDescription"].ToString();
			
					}
					dr.Close();
					// Type 1 is shown as Cruise In and 2 as Charity Drive/Raffles; any other
					// value, including 0 when the column was null, shows Auto Auctions.
					if(intType==1)
						lblEventType.Text="Cruise In";
					else if(intType==2)
						lblEventType.Text="Charity Drive/Raffles";
					else
						lblEventType.Text="Auto Auctions";

					// EventPath gives the folder part of the URL, and the venue image name read
					// from the row is appended after a slash.
					imgEvent.ImageUrl=ConfigurationSettings.AppSettings["EventPath"] +"/"+ strImgPath.ToString();
				
				}
				else
					lblMsg.Text=objx.VcErrorMsg;
                objx.dbclose();
				objx=null;
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event; without it none of the labels
		/// would be filled.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	
	}
}
