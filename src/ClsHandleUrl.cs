using System;
using System.Text;

namespace HandleUrl
{
	/// <summary>
	/// The site's query-string encoding: ReWriteURL hides a query string under a key,
	/// GetReWrittenURL gives back what ReWriteURL was given. ErrMsg is "" on success.
	/// </summary>
	public class ClsHandleUrl
	{
		public string ErrMsg = "";

		public string ReWriteURL(string inputStr, string key)
		{
			return Convert.ToBase64String(Mask(Encoding.UTF8.GetBytes(inputStr), key)).Replace('+', '-').Replace('/', '_');
		}

		public string GetReWrittenURL(string inputStr, string key)
		{
			try
			{
				return Encoding.UTF8.GetString(Mask(Convert.FromBase64String(inputStr.Replace('-', '+').Replace('_', '/')), key));
			}
			catch (FormatException ex)
			{
				ErrMsg = ex.Message;
				return "";
			}
		}

		private static byte[] Mask(byte[] data, string key)
		{
			byte[] k = Encoding.UTF8.GetBytes(key);
			for (int i = 0; i < data.Length; i++)
				data[i] ^= k[i % k.Length];
			return data;
		}
	}
}
