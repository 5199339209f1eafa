// Stand-in for the PayPal API client library (APIWrapper) that dealer-registration-payment calls;
// the billing service is not to be had here. It answers every charge as not paid: the returned
// OrderInfo's Ack is "Failure", with no transaction id.
namespace Classic
{
	public class APIWrapper
	{
		public APIWrapper(string apiUserName, string apiPassword, string certificateFile)
		{
		}

		public OrderInfo DoDirectCheckout(PayerInfo payer, OrderItem[] items, bool authorizationOnly, double amount,
			double taxRate, int originalOrderId, string noteToBuyer, string returnUrl)
		{
			OrderInfo result = new OrderInfo();
			result.Ack = "Failure";
			return result;
		}
	}
}
