// Stand-in for the FredCK FCKeditorV2 rich-text editor control (not to be had here):
// a plain textarea that posts back its Value. BasePath is kept but serves no editor script.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
	[ValidationProperty("Value")]
	public class FCKeditor : WebControl, IPostBackDataHandler
	{
		public FCKeditor() : base(HtmlTextWriterTag.Textarea) { }

		public string Value
		{
			get { return (string)ViewState["Value"] ?? ""; }
			set { ViewState["Value"] = value; }
		}

		public string BasePath
		{
			get { return (string)ViewState["BasePath"] ?? ""; }
			set { ViewState["BasePath"] = value; }
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			base.AddAttributesToRender(writer);
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			writer.Write(HttpUtility.HtmlEncode(Value));
		}

		public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			string posted = postCollection[postDataKey];
			if (posted == null || posted == Value)
				return false;
			Value = posted;
			return true;
		}

		public void RaisePostDataChangedEvent() { }
	}
}
