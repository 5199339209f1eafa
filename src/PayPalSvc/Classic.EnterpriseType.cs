/*
 * Declares enums that XmlSerializer reads and writes as text in the
 * urn:ebay:apis:eBLBaseComponents namespace, using each member's name as its serialized value.
 */
using System.Xml.Serialization;
using System.Web.Services.Protocols;
namespace Classic.PayPalSvc 
{
	/// <summary>
	/// Renaming a member changes the text read and written, while reordering members does not.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
	public enum AckCodeType 
	{
		Success,
	
		Failure,
	
		Warning,
	
		SuccessWithWarning,
	
		FailureWithWarning,
	
		/// <summary>
		/// Deserializing text that matches no member name throws, so unlisted values fail.
		/// </summary>
		CustomCode,
	}


	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]

	public enum AddressOwnerCodeType 
	{
		PayPal,
	
		eBay,
	
		CustomCode,
		}
	
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]

	public enum AddressStatusCodeType 
	{
		None,
	
		Confirmed,
	
		Unconfirmed,
	}
	
	
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]

	public enum CompleteCodeType 
	{
		NotComplete,
	
		Complete,
	}


	[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
	public enum CreditCardTypeType 
	{
		Visa,
	
		MasterCard,
		
		Discover,
	
		Amex,
	}
}
