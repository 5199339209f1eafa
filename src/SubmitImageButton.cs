using System.Web.UI;

namespace Classic
{
	/// <summary>
	/// Every asp:ImageButton of the site (web.config's tagMapping). Mono's ImageButton submits the form
	/// from its click script as well, and that second submit went past the client validators that had
	/// stopped the first; here, as on .NET, the image input's own submit posts the form.
	/// </summary>
	public class SubmitImageButton : System.Web.UI.WebControls.ImageButton
	{
		protected override PostBackOptions GetPostBackOptions()
		{
			PostBackOptions options = base.GetPostBackOptions();
			options.ClientSubmit = false;
			return options;
		}
	}
}
