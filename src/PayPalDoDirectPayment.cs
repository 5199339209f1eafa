/*
 * Three plain data classes with public fields and no behavior: PayerInfo gathers a buyer's
 * identity, billing and shipping addresses, card details and IP; OrderInfo holds transaction
 * result fields; OrderItem describes one product line.
 */
using System.Web;
using System.Xml.XPath;

namespace Classic
{
	public class PayerInfo 
	{
		/// <summary>
		/// Every string field starts as an empty string rather than null, so unset values can be
		/// concatenated or compared without null checks.
		/// </summary>
		public string PayerID = "";
		public string PayerFirst = "";
		public string PayerLast = "";
		public string PayerAddress1 = "";
		public string PayerAddress2 = "";
		public string PayerCity = "";
		public string	PayerState = "";
		public string PayerZip = "";
		public string PayerEmail = "";
		public string PayerCountry = "";
		public string Token = "";
		public string ShipFirst = "";
		public string ShipLast = "";
		public string ShipAddress1 = "";
		public string ShipAddress2 = "";
		public string ShipCity = "";
		public string ShipState = "";
		public string ShipCountry = "";
		public string ShipZip = "";
		public string ShipPhone = "";
		public string CCNumber = "";
		public string CCExpMonth = "";
		public string CCExpYear = "";
		public string CCAuthCode = "";
		public string CCType = "";
		public string PayerIP = "";

	}

	public class OrderInfo 
	{
		public string TransactionID = "";
		public string Ack = "";
		public string ReceiptID = "";
		public string CVV2Code = "";
	}

	public class OrderItem 
	{
		public string SKU = "";
		/// <summary>
		/// The numeric fields start at zero until a caller sets them.
		/// </summary>
		public double UnitPrice = 0.0;
		public int Quantity = 0;
		public string ProductName = "";
	}
}
