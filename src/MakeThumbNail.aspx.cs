/*
 * Serves a resized JPEG of a stored image on first load. Query keys are checked in a fixed order
 * (file, file1, file2, file3, prof, blogo), and a later key that is present overrides an earlier
 * one. Each key pairs a folder from app settings with an image path, and an empty value falls back
 * to a no-photo image. The image is drawn only if its mapped path lies under the chosen folder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace Classic
{
	/// <summary>
	/// Summary description for MakeThumbNail.
	/// </summary>
	public class MakeThumbNail : System.Web.UI.Page
	{
	
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

        /// <summary>
        /// Page_Load is attached here, during Init, so it is wired before the Load event fires.
        /// </summary>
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
			if(!Page.IsPostBack)
			{	
				string imgTranscript="";
				// If no recognized key is present, imgTranscript stays empty and the folder stays
				// the site root.
				string imgFolder="~/";
				if(Request.QueryString["file"]!=null)
				{
					if(Request.QueryString["file"].Length>0)
					{
						imgFolder=ConfigurationSettings.AppSettings["AdImagesPath"]+"/";
			 			// With AdImagesPath "~/ads", id=5 and file=a.jpg, this gives
			 			// "~/ads/5/a.jpg".
			 			imgTranscript=ConfigurationSettings.AppSettings["AdImagesPath"]+"/"+Request.QueryString["id"]+"/"+Request.QueryString["file"];
					}
					else
					{
						imgFolder="~/";
						imgTranscript="images\\no-photo.jpg";
					}

				}
				if(Request.QueryString["file1"]!=null)
				{
					if(Request.QueryString["file1"].Length>0)
					{
						imgFolder=ConfigurationSettings.AppSettings["EventPath"]+"/";
						imgTranscript=ConfigurationSettings.AppSettings["EventPath"]+"/"+Request.QueryString["file1"];
					}
					else
					{
						imgFolder="~/";
						imgTranscript="images\\no-photo.jpg";
					}
				}
				if(Request.QueryString["file2"]!=null)
				{
					if(Request.QueryString["file2"].Length>0)
					{
						imgFolder=ConfigurationSettings.AppSettings["VehiclePath"]+"/";
			 			imgTranscript=ConfigurationSettings.AppSettings["VehiclePath"]+"/"+Request.QueryString["id"]+"/"+Request.QueryString["file2"];
					}
					else
					{
						imgFolder="~/";
						imgTranscript="images\\no-photo.jpg";
					}
				}
				if(Request.QueryString["file3"]!=null)
				{
					if(Request.QueryString["file3"].Length>0)
					{
						imgFolder=ConfigurationSettings.AppSettings["CategoryPath"]+"/";
						imgTranscript=ConfigurationSettings.AppSettings["CategoryPath"]+"/"+Request.QueryString["file3"];
					}
					else
					{
						imgFolder="~/";
						imgTranscript="images\\no-photo.jpg";
					}
				}
				if(Request.QueryString["prof"]!=null)
				{
					imgFolder="~/";
					// With prof, the prof value itself is the image path, but only when img is
					// non-empty, and it is checked against the site root.
					if(Request.QueryString["img"]!=null && Request.QueryString["img"].Length>0)
						imgTranscript=Request.QueryString["prof"];
					else
						imgTranscript="images/no-photo.jpg";
				}
				if(Request.QueryString["blogo"]!=null)
				{
					if(Request.QueryString["blogo"].Length>0)
					{
						imgFolder=ConfigurationSettings.AppSettings["BusinessPath"]+"/";
						imgTranscript=ConfigurationSettings.AppSettings["BusinessPath"]+"/"+Request.QueryString["blogo"];
					}
					else
					{
						imgFolder="~/";
						// The fallback image sits under BusinessPath, but the folder checked is
						// the site root.
						imgTranscript=ConfigurationSettings.AppSettings["BusinessPath"]+"/no-photo.jpg";
					}

				}

				
				try
				{
					// A path outside the folder ends the request with no image written.
					if(!IsInFolder(imgFolder,imgTranscript))
						return;
					Image.GetThumbnailImageAbort myCallback = new Image.GetThumbnailImageAbort(ThumbnailCallback);
					Image objImage=Image.FromFile(Server.MapPath(imgTranscript));
				
					Response.ContentType = "image/jpeg";
					// w and h are required integers. The source is stretched to exactly w by h, so
					// its aspect ratio is not kept.
					Bitmap pThumbnail = new Bitmap(int.Parse(Request.QueryString["w"]),int.Parse(Request.QueryString["h"]),System.Drawing.Imaging.PixelFormat.Format24bppRgb);

					Graphics graphic = Graphics.FromImage(pThumbnail);
			
					graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					graphic.DrawImage(objImage,0,0,pThumbnail.Width,pThumbnail.Height);
					pThumbnail.Save(Response.OutputStream,System.Drawing.Imaging.ImageFormat.Jpeg);
					graphic.Dispose();
					pThumbnail.Dispose();
					objImage.Dispose();
				}
				catch(Exception ex)
				{
					
					// Any failure in mapping, loading, parsing or drawing lands here, so the
					// response carries no thumbnail.
					string k=ex.ToString();
				}
			}
		}
	
		public bool ThumbnailCallback()
		{
			return false;
		}

		private bool IsInFolder(string folder, string path)
		{
			// The trailing separator keeps a sibling such as C:\site\ads2 from matching the root
			// C:\site\ads.
			string root = System.IO.Path.GetFullPath(Server.MapPath(folder)).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
			string full = System.IO.Path.GetFullPath(Server.MapPath(path));
			// Ordinal, case-insensitive comparison treats paths that differ only in letter case as
			// the same.
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

	}
}
