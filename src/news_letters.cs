/*
 * Lets an administrator mail a newsletter, a free message, or an editable newsletter to chosen
 * subscribers. On first load the left list is filled with subscriber emails, and the add, add-all
 * and remove buttons move items between it and the right recipient list. Each radio button shows
 * the matching text box and switches its validator on; the newsletter options also load the stored
 * newsletter text and title. Send mails the chosen body to each recipient in the right list in
 * turn.
 */
#region "Namespaces"

using System;
using System.Configuration;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace Classic
{
	public class news_letters : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.ValidationSummary Validationsummary2;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.ListBox lstEmail1;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnAddall;
		protected System.Web.UI.WebControls.Button btnRemove;
		protected System.Web.UI.WebControls.ListBox lstEmail2;
		protected System.Web.UI.WebControls.TextBox txtSubject;
		protected System.Web.UI.WebControls.RequiredFieldValidator valrSubject;
		protected System.Web.UI.WebControls.RadioButton rdoNewsLetter;
		protected System.Web.UI.WebControls.RadioButton rdoMessage;
		protected System.Web.UI.WebControls.RadioButton rdoNewsMsg;
		protected System.Web.UI.WebControls.TextBox txtMessage;
		protected System.Web.UI.WebControls.TextBox txtDescription;
		protected System.Web.UI.WebControls.Button btnSend;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlDescription;
		protected System.Web.UI.WebControls.RequiredFieldValidator rqlMessage;
		private string msg="";		
		private bool flag=false;
		
		#region "Page Load"
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Binding only on first load keeps lists the user has rearranged; on postbacks the
			// items come back from view state.
			if(!Page.IsPostBack)
				BindListBox();
		}
		#endregion

		#region Code to Bind ListBox

		public void BindListBox()
		
		{
			clsAdmin objadmin=new clsAdmin();
			lstEmail1.DataSource=objadmin.NewsSubscribers();
			lstEmail1.DataTextField="vcEmail";
			lstEmail1.DataBind();
			// This subject is a placeholder; choosing either newsletter option replaces it with
			// the stored title.
			txtSubject.Text="DemoCarsPortal :: <subject>";
		}
		#endregion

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
			btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			btnAddall.Click += new System.EventHandler(this.btnAddall_Click);
			btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			rdoNewsLetter.CheckedChanged += new System.EventHandler(this.rdoNewsLetter_CheckedChanged);
			rdoMessage.CheckedChanged += new System.EventHandler(this.rdoMessage_CheckedChanged);
			rdoNewsMsg.CheckedChanged += new System.EventHandler(this.rdoNewsMsg_CheckedChanged);
			btnSend.Click += new System.EventHandler(this.btnSend_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region " Button Add Clicked"

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			if(lstEmail1.SelectedIndex==-1)
				lblMessage.Text="Please Select an Email from the List";
			else 
			{
				// The same ListItem is added to the right list and then removed from the left,
				// which moves it; with no selection only a prompt is shown.
				lstEmail2.Items.Add(lstEmail1.SelectedItem);
				lstEmail1.Items.Remove (lstEmail1.SelectedItem);
			}
		}
		#endregion

		#region "Add All"
		
			private void btnAddall_Click(object sender, System.EventArgs e)
			{
				// Items are copied first and the left list is cleared afterwards, since clearing
				// inside the loop would change the count being iterated.
				for (int i=0;i<lstEmail1.Items.Count;i++)
				lstEmail2.Items.Add(lstEmail1.Items[i]);
				lstEmail1.Items.Clear();	
			}
			#endregion

		#region "Remove Button Click"
		
			private void btnRemove_Click(object sender, System.EventArgs e)
			{
				if(lstEmail2.SelectedIndex==-1)
					lblMessage.Text="Please Select an Email from the List";
				else 
				{
					lstEmail1.Items.Add(lstEmail2.SelectedItem);
					lstEmail2.Items.RemoveAt(lstEmail2.SelectedIndex);
				}
			}
		#endregion

		#region "NEWSLETTER CHECK CHANGED"

		private void rdoNewsLetter_CheckedChanged(object sender, System.EventArgs e)
		{
			lblMessage.Text="";
			BindDescription1();
			btnSend.Visible=true;
			lblTitle.Visible=true;
			txtDescription.Visible=true;
			// The stored newsletter is sent as it is, so it is read-only here, while rdoNewsMsg
			// leaves the same text editable.
			txtDescription.ReadOnly=true;
			rqlDescription.Enabled=true;
			txtMessage.Visible=false;
			rqlMessage.Enabled=false;
		}
		#endregion

		#region "MESSAGE CHECK CHANGED"
		private void rdoMessage_CheckedChanged(object sender, System.EventArgs e)
		{
			lblMessage.Text="";
			btnSend.Visible=true;
			lblTitle.Visible=true;
			txtDescription.Visible=false;
			rqlDescription.Enabled=false;
			txtMessage.Visible=true;
			rqlMessage.Enabled=true;
		}
		#endregion

		#region "NEWSLETTER & MESSAGE CHECK CHANGED"
		private void rdoNewsMsg_CheckedChanged(object sender, System.EventArgs e)
		{
			lblMessage.Text="";
			BindDescription1();
			btnSend.Visible=true;
			lblTitle.Visible=true;
			txtDescription.ReadOnly=false;
			txtDescription.Visible=true;
			rqlDescription.Enabled=true;
			txtMessage.Visible=false;
			rqlMessage.Enabled=false;
		}
		#endregion

		#region "BIND DESCRIPTION1"

		private void BindDescription1()
		{
			clsAdmin objAdmin=new clsAdmin();
			SqlDataReader drd=objAdmin.GetNewsletter();
			// Each row overwrites the description and subject, so the last row returned wins; null
			// columns keep the previous text.
			while(drd.Read())
			{
				if(drd["vcDescription"]!=System.DBNull.Value)
					txtDescription.Text=drd["vcDescription"].ToString();
				if(drd["vcTitle"]!=System.DBNull.Value)
					txtSubject.Text=drd["vcTitle"].ToString();
			}
			drd.Close();
			objAdmin.dbclose();
			objAdmin=null;
		}
		#endregion

		#region "SEND BUTTON CLICK"

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				if(lstEmail2.Items.Count>0)
				{
					string emailBody="";
					string toaddress="";
					
					// The body comes from the description box for either newsletter option and
					// from the message box for the plain message option.
					if(rdoNewsLetter.Checked || rdoNewsMsg.Checked)
						emailBody=txtDescription.Text.Trim();
					if(rdoMessage.Checked)
						emailBody=txtMessage.Text.Trim();

					try
					{
						clsGeneral objgeneral=new clsGeneral();
						int intResult=0;
						// A result of 0 means the mail went out, and the loop stops at the first
						// nonzero result. With three recipients where the second fails, the third
						// is never mailed and the error text is shown even though the first was
						// sent.
						for (int i=0;i<lstEmail2.Items.Count && intResult==0;i++)
						{
							toaddress=lstEmail2.Items[i].Text;
							intResult=objgeneral.SendMail(ConfigurationSettings.AppSettings["adminEmail"],toaddress,txtSubject.Text.Trim(),emailBody);
						}
						if(intResult==0)
							lblMessage.Text="Your message was successfully sent to its recipients!";
						else
							lblMessage.Text=objgeneral.VcErrorMsg;
						objgeneral=null;
					}
					catch(Exception Ex)
					{
						// Any exception thrown while sending is shown in full in the message
						// label, stack trace included.
						lblMessage.Text=Ex.ToString();
					}
				}
				else
				{
					lblMessage.Text="add atleast one subscriber to list";
				}
			}
		}
		#endregion		
	}
}
