/*
 * Returns the text held by the user control's FCKeditor1 editor.
 */
namespace FredCK.FCKeditorV2.Samples
{
	public class sample031 : System.Web.UI.UserControl
	{
		protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;

		public string GetFCKeditorValue()
		{
			return FCKeditor1.Value;
		}
	}
}
