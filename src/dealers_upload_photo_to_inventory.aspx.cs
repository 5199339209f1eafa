/*
 * Lets a user attach up to ten photos with captions to the record whose id is in Session["vid"].
 * On the first load, a ten-row table is bound to dgPhotos so that each row renders a file input
 * and a caption box. On submit, each row's file goes through uploadFile, which checks its size and
 * extension and saves it under a subfolder named by the "mid" cookie. A photo record is inserted
 * for every file that was stored, and the user is then redirected.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Classic
{
	/// <summary>
	/// Summary description for dealers_upload_photo_to_inventory.
	/// </summary>
	public class dealers_upload_photo_to_inventory : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary;
		protected System.Web.UI.WebControls.ImageButton ibtnSubmit;
		protected System.Web.UI.WebControls.DataGrid dgPhotos;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected Classic.rightbannerad Rightbannerad1;
		/// <summary>
		/// Reassigned to each grid row's file input during submit; uploadFile reads PostedFile from
		/// this field, so it must be set before each call.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputFile imgUpload;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			Rightbannerad1.VcPage="dealers_upload_photo_to_inventory.aspx";
			if(!Page.IsPostBack) 
			{
				// The sno values 1 to 10 only make the grid render ten items; the column is hidden
				// after binding.
				DataTable objdt=new DataTable();
				objdt.Columns.Add("sno");
				for(int i=1;i<=10;i++)	
				{
					DataRow dr=objdt.NewRow();
					string val=i.ToString();
					dr[0]=val;
					objdt.Rows.Add(dr);
				}
				dgPhotos.DataSource=objdt;
				dgPhotos.DataBind();
				dgPhotos.Columns[0].Visible=false;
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
			ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			if(Page.IsValid)
			{
				foreach(DataGridItem dgItem in dgPhotos.Items)
				{
					// Must come before uploadFile, which saves the content of whatever control
					// this field holds.
					imgUpload=(HtmlInputFile)dgItem.FindControl("upload");
					string fileName=imgUpload.PostedFile.FileName.ToString();
					string storedPic=uploadFile(fileName,ConfigurationSettings.AppSettings["AdImagesPath"]);				
					TextBox txtCaption=new TextBox();							
					txtCaption.Text =((TextBox)dgItem.FindControl("txtCaption")).Text; 									
					clsAdTitle objad=new clsAdTitle();
					// An empty name means the row was blank or rejected, so no record is inserted
					// for it.
					if(storedPic.Length>0)
					{
						objad.IntAdTitle=Convert.ToInt32(Session["vid"].ToString());
						objad.VcImageName=storedPic;
						objad.VcCaption=txtCaption.Text;
						int i=objad.AdPhotoInsert();
						objad.dbclose();
						objad=null;
					}
				}
				// Runs even when no file was stored.
				Response.Redirect("thankyou.aspx?type=DV");
			}
		}
		public string uploadFile(string fileName,string folderName)
		{
			// Every rejection returns "", which the caller treats as nothing saved.
			if(fileName=="")
				return "";
			if(imgUpload.PostedFile.ContentLength==0)
				return "";
			fileName=System.IO.Path.GetFileName(fileName);			
			if(folderName=="")
				return "";			
					
			try
			{
				// Files larger than 400024 bytes are rejected.
				if(imgUpload.PostedFile.ContentLength <=400024)
				{								
					string type=System.IO.Path.GetExtension(fileName);
					string Allowed=ConfigurationSettings.AppSettings["AllowedImages"];
					char[] sep=new char[]{','};
					bool flag=false;
					// The comparison is exact and case-sensitive against GetExtension output, so
					// list entries need the dot, for example ".jpg", and no spaces.
					string[] exts=Allowed.Split(sep);
					for(int i=0;i<exts.Length;i++)
						if(type==exts[i].ToString())
							flag=true;
					if(flag)
					{							
						// Prefixes the name with the current minute, so "car.jpg" at minute 7
						// becomes "7car.jpg", then "7_1car.jpg", "7_2car.jpg" while those names
						// exist.
						string time=DateTime.Now.Minute.ToString();
						string img=time +fileName;		
						HttpCookie midCookie=Request.Cookies["mid"];
						string mid=(midCookie==null || midCookie.Value==null) ? "" : midCookie.Value.Trim();
						// The cookie becomes a folder name, so only a single plain path segment is
						// accepted.
						if(mid=="" || mid=="." || mid==".." || mid!=System.IO.Path.GetFileName(mid))
							return "";
						for(int intCopy=1;System.IO.File.Exists(CreateFolder(Server.MapPath(folderName),mid)+"\\"+img);intCopy++)
							img=time+"_"+intCopy.ToString()+fileName;
						imgUpload.PostedFile.SaveAs(CreateFolder(Server.MapPath(folderName),mid)+"\\"+img);
						return img;
					}
					else
						return "";
				}
				else
					return "";
			}
			catch(UnauthorizedAccessException)
			{
				// Only access errors are swallowed; other IO exceptions reach the caller.
				return "";
			}
		}		

		/// <summary>
		/// Joins with a backslash, creates the directory if missing, and returns the same path
		/// either way.
		/// </summary>
		public string CreateFolder(string Path,string folderName)
		{
			if (!System.IO.Directory.Exists(Path+"\\"+folderName))
			{
				System.IO.Directory.CreateDirectory(Path+"\\"+folderName);
				return Path+"\\"+folderName;
			}
			else
				return Path+"\\"+folderName;
		}
	}
}
