/*
 * Takes card payment for a dealer's listing plan and records the billing once the payment gateway
 * approves it. It relies on two session values: "regMid", the member id, and "regPlan", a plan
 * code from "1" to "4". The first load fills the expiry-year list and shows the plan price. The
 * coupon button only previews a discounted total in the labels. Submit works out the amount again
 * from the session and the coupon, and sends the card details through APIWrapper. On a "Success"
 * reply it stores the billing through clsMember, clears "regMid" and redirects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Web.SessionState;
using System.Web.Services;

namespace Classic
{
public partial class dealer_registration_payment : System.Web.UI.Page
{
    private void Page_Load(object sender, EventArgs e)
    {
         // The lists are filled only on the first request, because BindYears inserts items and
         // would add the years again on every postback.
         if(!Page.IsPostBack)
       {
            BindYears();
            // Without a member id the plan labels stay unset, and submit will later refuse with
            // the session-ended message.
            if(Session["regMid"]!=null)
                  ShowPlan();
       }     
    }
    protected override void OnInit(EventArgs e)
    {
        // The handlers are wired before base.OnInit, so the Load handler is attached before the
        // Load event fires.
        InitializeComponent();
        base.OnInit(e);
    }
    private void InitializeComponent()
    {
        this.ibtnSubmit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnSubmit_Click);
        this.ibtnCoupon.Click += new System.Web.UI.ImageClickEventHandler(this.ibtnCoupon_Click);
        this.Load += new System.EventHandler(this.Page_Load);
    }
    private void ShowPlan()
    {
        // Each of the four codes sets cost and total to the same price, and lblCost then serves as
        // the base for the coupon preview. Any other code leaves all three labels unchanged.
        if (Session["regPlan"].ToString() == "1")
        {
            lblPlan.Text = "Up to 12 cars";
            lblCost.Text = "10.00";
            lblTotal.Text = "10.00";
        }
        if (Session["regPlan"].ToString() == "2")
        {
            lblPlan.Text = "12-24 cars";
            lblCost.Text = "20.00";
            lblTotal.Text = "20.00";
        }
        if (Session["regPlan"].ToString() == "3")
        {
            lblPlan.Text = "24-48 cars";
            lblCost.Text = "30.00";
            lblTotal.Text = "30.00";

        }
        if (Session["regPlan"].ToString() == "4")
        {
            lblPlan.Text = "Over 48 OR Auctions";
            lblCost.Text = "40.00";
            lblTotal.Text = "40.00";
        }
    }
    private decimal GetPlanCost()
    {
        // This price table must match the one in ShowPlan. A missing or unknown plan code throws
        // rather than charging zero.
        switch (Convert.ToString(Session["regPlan"]))
        {
            case "1": return 10.00m;
            case "2": return 20.00m;
            case "3": return 30.00m;
            case "4": return 40.00m;
        }
        throw new FormatException("Unknown listing plan");
    }
    private decimal GetTotalAmount()
    {
        // The charge comes from the session plan, not from lblTotal, so an edited label cannot
        // change the amount.
        decimal total = GetPlanCost();
        string couponCode = txtCouponCode.Text.Trim();
        if (couponCode.Length > 0)
        {
            clsMember oMember = new clsMember();
            oMember.VcCouponCode = couponCode;
            oMember.GetCouponDeatails();
            // IntSuccess values 2 and 3 are the cases the coupon button reports as unverified and
            // expired. For example, plan "2" (20.00) with an SMValue of 5 gives 15.00.
            if (oMember.SMValue != 0 && oMember.IntSuccess != 2 && oMember.IntSuccess != 3)
                total = total - oMember.SMValue;
            oMember.dbclose();
        }
        return total;
    }
    private void BindYears()
    {
        // j tracks the insert position, so the years follow the "YYYY" placeholder at index 0 in
        // ascending order.
        int j = 0;
        ddlYear.Items.Insert(j, "YYYY");
        // If today is in 2025, lastYear is 2035 and the list holds "YYYY" and then 2025 through
        // 2035, which is 12 items. The floor of 2020 only matters for earlier clock years.
        int lastYear = Math.Max(2020, DateTime.Today.Year + 10);
        for (int i = DateTime.Today.Year; i <= lastYear; i++)
        {
            j++;
            ddlYear.Items.Insert(j, i.ToString());
        }
    }
   
    private void ibtnSubmit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if(Page.IsValid)
        { 
            lblMessage.Text="";
            // "regMid" is cleared after a successful billing, so a second submit in the same
            // session stops here instead of charging again.
            if (Session["regMid"] == null)
            {
                lblMessage.Visible = true;
                lblMessage.Text = "Your session has ended. Please register again before paying.";
                return;
            }
            string transactionId, successMessage;
            string pCertificateFile; // Importing Certificate from the /bin directory
            pCertificateFile = Server.MapPath("bin") + "\\classic.cer";
            // Create an API Wrapper instance, passing it the account credentials and the certificate file
             APIWrapper apiWrapper = new APIWrapper("API_USERNAME", "API_PASSWORD",pCertificateFile);

            // Set the order details AND Payer Info
            OrderInfo oOrderInfo = new OrderInfo();

            PayerInfo oPayerInfo = new PayerInfo();
            oPayerInfo.CCAuthCode = txtVerify.Text; // CVV2 number
            oPayerInfo.CCExpMonth = ddlMonth.SelectedItem.Value;
            oPayerInfo.CCExpYear = ddlYear.SelectedItem.Text;
            oPayerInfo.CCType = ddlCardType.SelectedItem.Text;
            oPayerInfo.CCNumber = txtCardNo.Text;
            oPayerInfo.PayerFirst = txtFName.Text;
            oPayerInfo.PayerLast = txtLName.Text;
            oPayerInfo.PayerAddress1 = txtAddress.Text;
            oPayerInfo.PayerCity = txtCity.Text;
            oPayerInfo.PayerCountry = ddlCountry.SelectedItem.Text;
            oPayerInfo.PayerState = ddlState.SelectedItem.Value;
            oPayerInfo.PayerZip = txtZip.Text; 
            oPayerInfo.ShipFirst = txtFName.Text; //ship to information
            oPayerInfo.ShipLast = txtLName.Text;
            oPayerInfo.ShipPhone = "";
            oPayerInfo.ShipAddress1 = txtAddress.Text;
            oPayerInfo.ShipCity = txtCity.Text;
            oPayerInfo.PayerIP = Request.UserHostAddress; // payer ip address
            

            // The total is computed again here and written back to lblTotal, so the page shows the
            // amount that is actually sent to the gateway.
            decimal totalAmount = GetTotalAmount();
            lblTotal.Text = totalAmount.ToString();

            // Add items to the order
            OrderItem[] oItem = new OrderItem[1];
            oItem[0] = new OrderItem();
            oItem[0].ProductName ="Dealer Registration";
            oItem[0].Quantity = 1;
            oItem[0].UnitPrice = Convert.ToDouble(totalAmount);
            oItem[0].SKU = "";
            
            // Do the direct credit card processing
            // Arguments: 
             // payer info
             // list of order item, 
             // Boolean 
               // true: Authorization only, 
               // false: Authorization plus sale [Capture payment immed]
             // TransactionAmount
             // tax rate
             // original order id: if re-authorization, need the original order id
             // NoteToBuyer
             // Return Result Class
             double TransactionAmount = Convert.ToDouble(totalAmount); 
            OrderInfo ResultOrderInfo = apiWrapper.DoDirectCheckout(oPayerInfo, oItem, true, TransactionAmount, 0.75, 0, "tell me", "");
            transactionId = ResultOrderInfo.TransactionID.ToString();
             successMessage = "Success";
            // Any reply other than "Success" is appended to the message and nothing is stored for
            // the member.
            if (ResultOrderInfo.Ack.ToString() != "Success")
            {
                lblMessage.Visible = true;
                lblMessage.Text = lblMessage.Text + ResultOrderInfo.Ack.ToString();
                
            }
            else
            {
                clsMember oMmber = new clsMember();
                oMmber.IntMemberId=Convert.ToInt32(Session["regMid"].ToString());
                oMmber.VcFirstName = txtFName.Text;
                oMmber.VcLastName = txtLName.Text;
                oMmber.VcEmail = txtEmail.Text;
                oMmber.VcAddress = txtAddress.Text;
                oMmber.VcCity = txtCity.Text;
                oMmber.VcState = ddlState.SelectedItem.Text;
                oMmber.VcZip = txtZip.Text;
                oMmber.IntCountry = Convert.ToInt32(ddlCountry.SelectedItem.Value);
                oMmber.VcTransactionNo = transactionId;
                oMmber.VcSuccess = successMessage;
                oMmber.VcMessage = "";
                oMmber.VcCouponCode=txtCouponCode.Text.Trim();
                oMmber.IntPlantype=Convert.ToInt32(Session["regPlan"]);
                // A return value of 0 counts as a stored billing. The member id is cleared before
                // the redirect so the session cannot be billed twice.
                int billStatus=oMmber.MemberBillingInsert();
                if (billStatus == 0)
                {
                    Session["regMid"] = null;
                    Response.Redirect("thankyou.aspx?type=DRP");
                }
                else
                    lblMessage.Text="Payment Failed";
                oMmber.dbclose();
                oMmber = null;
            }
        }
    }
    /// <summary>
    /// Only changes the labels, since submit works out the discount again on its own through
    /// GetTotalAmount.
    /// </summary>
    private void ibtnCoupon_Click(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        if (txtCouponCode.Text.Trim().Length>0)
        {
            lblMessage.Text = "";
            clsMember oMember = new clsMember();
            oMember.VcCouponCode=txtCouponCode.Text.Trim();
            int success=oMember.GetCouponDeatails();
            // The discount is subtracted first, and the checks below may then reset the total. For
            // example, with lblCost at 30.00 and SMValue 10 the total shows 20. If IntSuccess is
            // 3, it returns to 30.00 with the expired message.
            if(oMember.SMValue!=0)
            {
              // This relies on lblCost holding a number, which ShowPlan sets on the first load.
              decimal  totalAmt = Convert.ToDecimal(lblCost.Text) - oMember.SMValue;
              lblTotal.Text = totalAmt.ToString();  
            }
            if (oMember.IntSuccess == 2)
            {
                lblTotal.Text = lblCost.Text;
                lblMessage.Text = "Please verify your Coupon Code";
            }
            if (oMember.IntSuccess == 3)
            {
                lblTotal.Text=lblCost.Text;
                lblMessage.Text = "Your Coupon Code was expired";
            }
            oMember.dbclose();
            oMember = null;
        }
        else
            lblMessage.Text="You should enter your coupon code and click to get total amount";
    }
}
}
