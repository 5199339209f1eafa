#pragma warning disable 1591

namespace Classic.SandboxTest {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <summary>
    /// Every operation follows the same path: the request goes to the base class's Invoke or
    /// BeginInvoke under the operation's name, and the first slot of the returned object array is
    /// cast to the response type. The XmlInclude attributes register the two abstract base types
    /// with the serializer so that their derived types can be written and read. DebuggerStepThrough
    /// makes the debugger step over these methods, and DesignerCategory("code") opens the class in
    /// code view rather than a designer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="PayPalAPIAASoapBinding", Namespace="urn:ebay:api:PayPalAPI")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractResponseType))]
    public class PayPalAPIAASoapBinding : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Shared by every operation through the SoapHeader attributes below. It must be set before
        /// a call for credentials to be sent, because the framework reads this field when it builds
        /// each request. It is declared InOut, so a header that comes back in the response is
        /// written back into this same field, and calls on one instance therefore share and may
        /// overwrite it.
        /// </summary>
        public CustomSecurityHeaderType RequesterCredentials;
        
        /// <summary>
        /// The endpoint is fixed to the sandbox host. Point Url elsewhere on the instance before
        /// the first call to reach another server.
        /// </summary>
        public PayPalAPIAASoapBinding() {
            this.Url = "https://api-aa.sandbox.paypal.com/2.0/";
        }
        
        /// <summary>
        /// An empty SOAPAction is sent. Literal use means the body is plain schema XML with no SOAP
        /// encoding. Bare style means the parameter object itself becomes the body element, so
        /// DoExpressCheckoutPaymentReq supplies the outer element and no method-named wrapper is
        /// added.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoExpressCheckoutPaymentResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public DoExpressCheckoutPaymentResponseType DoExpressCheckoutPayment([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] DoExpressCheckoutPaymentReq DoExpressCheckoutPaymentReq) {
            // Invoke serializes the argument, posts it to Url, and deserializes the response body.
            // A SOAP fault in the response is raised as a SoapException rather than returned, so
            // callers must catch it.
            object[] results = this.Invoke("DoExpressCheckoutPayment", new object[] {
                        DoExpressCheckoutPaymentReq});
            // Bare style with one return value gives a one-element results array. A response
            // element with a different name or namespace from the one named in the return
            // attribute would not map onto this type.
            return ((DoExpressCheckoutPaymentResponseType)(results[0]));
        }
        
        /// <summary>
        /// Asynchronous form of the same operation using the Begin/End pattern. The same
        /// serialization and header rules apply, and callback runs when the response has arrived.
        /// </summary>
        public System.IAsyncResult BeginDoExpressCheckoutPayment(DoExpressCheckoutPaymentReq DoExpressCheckoutPaymentReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoExpressCheckoutPayment", new object[] {
                        DoExpressCheckoutPaymentReq}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by the matching Begin call. It blocks until that
        /// call completes, and it rethrows any fault or transport error from it.
        /// </summary>
        public DoExpressCheckoutPaymentResponseType EndDoExpressCheckoutPayment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DoExpressCheckoutPaymentResponseType)(results[0]));
        }
        
        /// <summary>
        /// Same attribute pattern as the checkout payment operation. Only the operation name, the
        /// request wrapper and the response element name differ.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("SetExpressCheckoutResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public SetExpressCheckoutResponseType SetExpressCheckout([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] SetExpressCheckoutReq SetExpressCheckoutReq) {
            // The operation name passed here must match this method's name, because Invoke looks
            // up the serialization mapping by it.
            object[] results = this.Invoke("SetExpressCheckout", new object[] {
                        SetExpressCheckoutReq});
            return ((SetExpressCheckoutResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginSetExpressCheckout(SetExpressCheckoutReq SetExpressCheckoutReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetExpressCheckout", new object[] {
                        SetExpressCheckoutReq}, callback, asyncState);
        }
        
        /// <summary>
        /// Ends a call started by BeginSetExpressCheckout. Ending it through another operation's
        /// End method would cast a response of the wrong type.
        /// </summary>
        public SetExpressCheckoutResponseType EndSetExpressCheckout(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((SetExpressCheckoutResponseType)(results[0]));
        }
        
        /// <summary>
        /// Reads back checkout details. The request carries only the Token field defined in
        /// GetExpressCheckoutDetailsRequestType, passed inside its wrapper.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetExpressCheckoutDetailsResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public GetExpressCheckoutDetailsResponseType GetExpressCheckoutDetails([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] GetExpressCheckoutDetailsReq GetExpressCheckoutDetailsReq) {
            object[] results = this.Invoke("GetExpressCheckoutDetails", new object[] {
                        GetExpressCheckoutDetailsReq});
            return ((GetExpressCheckoutDetailsResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginGetExpressCheckoutDetails(GetExpressCheckoutDetailsReq GetExpressCheckoutDetailsReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetExpressCheckoutDetails", new object[] {
                        GetExpressCheckoutDetailsReq}, callback, asyncState);
        }
        
        public GetExpressCheckoutDetailsResponseType EndGetExpressCheckoutDetails(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GetExpressCheckoutDetailsResponseType)(results[0]));
        }
        
        /// <summary>
        /// Card payment operation. DoDirectPaymentReq carries card details through
        /// CreditCardDetailsType, so the RequesterCredentials header and this payload both cross
        /// the wire on every call.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoDirectPaymentResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public DoDirectPaymentResponseType DoDirectPayment([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] DoDirectPaymentReq DoDirectPaymentReq) {
            object[] results = this.Invoke("DoDirectPayment", new object[] {
                        DoDirectPaymentReq});
            return ((DoDirectPaymentResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginDoDirectPayment(DoDirectPaymentReq DoDirectPaymentReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoDirectPayment", new object[] {
                        DoDirectPaymentReq}, callback, asyncState);
        }
        
        public DoDirectPaymentResponseType EndDoDirectPayment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DoDirectPaymentResponseType)(results[0]));
        }
        
        /// <summary>
        /// Capture operation. The request holds an AuthorizationID and an amount, and CompleteType
        /// inside it is always serialized.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoCaptureResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public DoCaptureResponseType DoCapture([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] DoCaptureReq DoCaptureReq) {
            object[] results = this.Invoke("DoCapture", new object[] {
                        DoCaptureReq});
            return ((DoCaptureResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginDoCapture(DoCaptureReq DoCaptureReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoCapture", new object[] {
                        DoCaptureReq}, callback, asyncState);
        }
        
        public DoCaptureResponseType EndDoCapture(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DoCaptureResponseType)(results[0]));
        }
        
        /// <summary>
        /// Reauthorization takes only an AuthorizationID and an Amount inside its request type.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoReauthorizationResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public DoReauthorizationResponseType DoReauthorization([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] DoReauthorizationReq DoReauthorizationReq) {
            object[] results = this.Invoke("DoReauthorization", new object[] {
                        DoReauthorizationReq});
            return ((DoReauthorizationResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginDoReauthorization(DoReauthorizationReq DoReauthorizationReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoReauthorization", new object[] {
                        DoReauthorizationReq}, callback, asyncState);
        }
        
        public DoReauthorizationResponseType EndDoReauthorization(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DoReauthorizationResponseType)(results[0]));
        }
        
        /// <summary>
        /// Void operation. It sends an AuthorizationID and an optional Note, and Note is left out
        /// of the XML when null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoVoidResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public DoVoidResponseType DoVoid([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] DoVoidReq DoVoidReq) {
            object[] results = this.Invoke("DoVoid", new object[] {
                        DoVoidReq});
            return ((DoVoidResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginDoVoid(DoVoidReq DoVoidReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoVoid", new object[] {
                        DoVoidReq}, callback, asyncState);
        }
        
        public DoVoidResponseType EndDoVoid(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DoVoidResponseType)(results[0]));
        }
        
        /// <summary>
        /// Authorization operation. TransactionEntity in its request is written only when
        /// TransactionEntitySpecified is true.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequesterCredentials", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [return: System.Xml.Serialization.XmlElementAttribute("DoAuthorizationResponse", Namespace="urn:ebay:api:PayPalAPI")]
        public DoAuthorizationResponseType DoAuthorization([System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:api:PayPalAPI")] DoAuthorizationReq DoAuthorizationReq) {
            object[] results = this.Invoke("DoAuthorization", new object[] {
                        DoAuthorizationReq});
            return ((DoAuthorizationResponseType)(results[0]));
        }
        
        public System.IAsyncResult BeginDoAuthorization(DoAuthorizationReq DoAuthorizationReq, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DoAuthorization", new object[] {
                        DoAuthorizationReq}, callback, asyncState);
        }
        
        /// <summary>
        /// Like the other End methods, it casts results[0] without a check, so a mismatched
        /// IAsyncResult fails with an invalid cast.
        /// </summary>
        public DoAuthorizationResponseType EndDoAuthorization(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((DoAuthorizationResponseType)(results[0]));
        }
    }
    
    /// <summary>
    /// Becomes the RequesterCredentials SOAP header element in the PayPalAPI namespace. Its child
    /// elements take the eBLBaseComponents namespace from the type attribute. Because it derives
    /// from SoapHeader, the proxy can attach it to requests and fill it from responses.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("RequesterCredentials", Namespace="urn:ebay:api:PayPalAPI", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class CustomSecurityHeaderType : System.Web.Services.Protocols.SoapHeader {
        
        /// <summary>
        /// Each field becomes a child element in declaration order. Reordering fields changes the
        /// element order that the service receives. Null fields are left out.
        /// </summary>
        public string eBayAuthToken;
        
        public string HardExpirationWarning;
        
        /// <summary>
        /// Nested element carrying the user credentials. When it is null, the header contains only
        /// the token and warning fields.
        /// </summary>
        public UserIdPasswordType Credentials;
    }
    
    /// <summary>
    /// Credential fields serialized as child elements of Credentials, each left out when null. No
    /// field is checked here, so missing values are only detected by the service.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class UserIdPasswordType {
        
        public string AppId;
        
        public string DevId;
        
        public string AuthCert;
        
        public string Username;
        
        public string Password;
        
        public string Subject;
    }
    
    /// <summary>
    /// Body wrapper for the authorization call: with Bare style, the proxy parameter becomes the
    /// outer element, and this field becomes the DoAuthorizationRequest child inside it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoAuthorizationReq {
        
        public DoAuthorizationRequestType DoAuthorizationRequest;
    }
    
    /// <summary>
    /// Base for every request type. Each XmlInclude lets the serializer accept and emit that
    /// derived type where the base is declared. Its fields are serialized in the eBLBaseComponents
    /// namespace even inside a derived type from another namespace, because a member takes the
    /// namespace of the type that declares it.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DoReauthorizationRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DoDirectPaymentRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetExpressCheckoutDetailsRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DoCaptureRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetExpressCheckoutRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionSearchRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DoExpressCheckoutPaymentRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BillUserRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddressVerifyRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTransactionDetailsRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MassPayRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DoAuthorizationRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RefundTransactionRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DoVoidRequestType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BAUpdateRequestType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public abstract class AbstractRequestType {
        
        /// <summary>
        /// An array of this kind is written as repeated DetailLevel elements with no wrapper
        /// element. A null or empty array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DetailLevel")]
        public DetailLevelCodeType[] DetailLevel;
        
        public string ErrorLanguage;
        
        public string MessageID;
        
        public string Version;
        
        /// <summary>
        /// Catches one unexpected child element on deserialization and writes it back out on
        /// serialization. This lets extra XML pass through without a matching field.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Any;
    }
    
    /// <summary>
    /// Authorization request carrying a transaction id, an optional entity and an amount.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoAuthorizationRequestType : AbstractRequestType {
        
        public string TransactionID;
        
        public TransactionEntityType TransactionEntity;
        
        /// <summary>
        /// Value-type fields cannot be null, so XmlSerializer writes TransactionEntity only when
        /// this flag is true. On reading, it sets the flag according to whether the element was
        /// present. Leaving the flag false drops the element even if the enum was assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransactionEntitySpecified;
        
        public BasicAmountType Amount;
    }
    
    /// <summary>
    /// Money value, written as one element: the currency goes in an attribute and the amount in the
    /// element's text. For example, an Amount field becomes an Amount element with a currencyID
    /// attribute and text such as 10.00.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:CoreComponentTypes")]
    public class BasicAmountType {
        
        /// <summary>
        /// Written as an XML attribute rather than a child element. It has no Specified flag, so an
        /// unset field is still sent as the enum's default value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CurrencyCodeType currencyID;
        
        /// <summary>
        /// The amount is kept as a string and sent exactly as given, so its decimal format and
        /// precision are up to the caller.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value;
    }
    
    /// <summary>
    /// Address check request: three optional strings, each left out when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class AddressVerifyRequestType : AbstractRequestType {
        
        public string Email;
        
        public string Street;
        
        public string Zip;
    }
    
    /// <summary>
    /// Capture request. AuthorizationID names the earlier authorization, and Amount is the sum to
    /// collect.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoCaptureRequestType : AbstractRequestType {
        
        public string AuthorizationID;
        
        public BasicAmountType Amount;
        
        /// <summary>
        /// This enum has no Specified companion, so it is always written, holding the enum's
        /// default value when the caller never sets it.
        /// </summary>
        public CompleteCodeType CompleteType;
        
        public string Note;
        
        public string InvoiceID;
    }
    
    /// <summary>
    /// Holds the details object. Its XmlElement namespace places the details element in
    /// eBLBaseComponents, while this type itself sits in PayPalAPI.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class SetExpressCheckoutRequestType : AbstractRequestType {
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
        public SetExpressCheckoutRequestDetailsType SetExpressCheckoutRequestDetails;
    }
    
    /// <summary>
    /// Checkout setup details. Reference and string fields are left out when null, and only the
    /// fields listed in the request type reach the service.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class SetExpressCheckoutRequestDetailsType {
        
        public BasicAmountType OrderTotal;
        
        public string ReturnURL;
        
        public string CancelURL;
        
        public string Token;
        
        public BasicAmountType MaxAmount;
        
        public string OrderDescription;
        
        public string Custom;
        
        public string InvoiceID;
        
        public string ReqConfirmShipping;
        
        public string NoShipping;
        
        public string AddressOverride;
        
        public string LocaleCode;
        
        public string PageStyle;
        
        /// <summary>
        /// C# identifiers cannot contain hyphens, so these four attributes map plain field names
        /// onto the hyphenated element names that the service expects.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("cpp-header-image")]
        public string cppheaderimage;
        
        [System.Xml.Serialization.XmlElementAttribute("cpp-header-border-color")]
        public string cppheaderbordercolor;
        
        [System.Xml.Serialization.XmlElementAttribute("cpp-header-back-color")]
        public string cppheaderbackcolor;
        
        [System.Xml.Serialization.XmlElementAttribute("cpp-payflow-color")]
        public string cpppayflowcolor;
        
        public AddressType Address;
        
        public PaymentActionCodeType PaymentAction;
        
        /// <summary>
        /// PaymentAction is sent only when this flag is true. With it false, the service receives
        /// no PaymentAction element at all.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentActionSpecified;
        
        public string BuyerEmail;
    }
    
    /// <summary>
    /// Postal address shared by checkout, payment and payer types. Three enum fields each have a
    /// Specified flag that controls whether they are written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class AddressType {
        
        public string Name;
        
        public string Street1;
        
        public string Street2;
        
        public string CityName;
        
        public string StateOrProvince;
        
        public CountryCodeType Country;
        
        /// <summary>
        /// Must be set to true together with Country for the country code to be serialized.
        /// Otherwise only CountryName, if non-null, carries the country.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountrySpecified;
        
        public string CountryName;
        
        public string Phone;
        
        public string PostalCode;
        
        public string AddressID;
        
        public AddressOwnerCodeType AddressOwner;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddressOwnerSpecified;
        
        public string ExternalAddressID;
        
        public string InternationalName;
        
        public string InternationalStateAndCity;
        
        public string InternationalStreet;
        
        public AddressStatusCodeType AddressStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddressStatusSpecified;
    }
    
    /// <summary>
    /// Search request. It has both required and optional date and enum filters.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class TransactionSearchRequestType : AbstractRequestType {
        
        /// <summary>
        /// StartDate has no Specified flag, so it is always written. If it is never assigned, it
        /// goes out as DateTime.MinValue.
        /// </summary>
        public System.DateTime StartDate;
        
        public System.DateTime EndDate;
        
        /// <summary>
        /// EndDate, TransactionClass, CurrencyCode and Status each follow the same rule: the value
        /// is written only when its flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified;
        
        public string Payer;
        
        public string Receiver;
        
        public string ReceiptID;
        
        public string TransactionID;
        
        public PersonNameType PayerName;
        
        public string AuctionItemNumber;
        
        public string InvoiceID;
        
        public PaymentTransactionClassCodeType TransactionClass;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransactionClassSpecified;
        
        public BasicAmountType Amount;
        
        public CurrencyCodeType CurrencyCode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CurrencyCodeSpecified;
        
        public PaymentTransactionStatusCodeType Status;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StatusSpecified;
    }
    
    /// <summary>
    /// Name parts, each an optional child element that is left out when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class PersonNameType {
        
        public string Salutation;
        
        public string FirstName;
        
        public string MiddleName;
        
        public string LastName;
        
        public string Suffix;
    }
    
    /// <summary>
    /// Holds the payment details in the eBLBaseComponents namespace, like
    /// SetExpressCheckoutRequestType.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoExpressCheckoutPaymentRequestType : AbstractRequestType {
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
        public DoExpressCheckoutPaymentRequestDetailsType DoExpressCheckoutPaymentRequestDetails;
    }
    
    /// <summary>
    /// Completes a checkout by naming the token and payer from the earlier checkout steps along
    /// with the payment details.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class DoExpressCheckoutPaymentRequestDetailsType {
        
        /// <summary>
        /// Unlike in SetExpressCheckoutRequestDetailsType, PaymentAction here has no Specified
        /// flag, so it is always sent, as the enum default if the caller never sets it.
        /// </summary>
        public PaymentActionCodeType PaymentAction;
        
        public string Token;
        
        public string PayerID;
        
        public PaymentDetailsType PaymentDetails;
    }
    
    /// <summary>
    /// Order amounts and details, shared by the checkout and direct payment details. Each
    /// BasicAmountType is left out when null. No code here checks that the totals add up.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class PaymentDetailsType {
        
        public BasicAmountType OrderTotal;
        
        public BasicAmountType ItemTotal;
        
        public BasicAmountType ShippingTotal;
        
        public BasicAmountType HandlingTotal;
        
        public BasicAmountType TaxTotal;
        
        public string OrderDescription;
        
        public string Custom;
        
        public string InvoiceID;
        
        public string ButtonSource;
        
        public string NotifyURL;
        
        public AddressType ShipToAddress;
        
        /// <summary>
        /// Written as one PaymentDetailsItem element per array entry, in array order, with no
        /// wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PaymentDetailsItem")]
        public PaymentDetailsItemType[] PaymentDetailsItem;
    }
    
    /// <summary>
    /// One line item. Tax and Amount are per-item money values, written in the same way as every
    /// BasicAmountType.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class PaymentDetailsItemType {
        
        public string Name;
        
        public string Number;
        
        /// <summary>
        /// Mapped to xsd:integer but held as a string, so unbounded integer values fit. The string
        /// must still be a valid integer literal for the XML to be schema-valid.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string Quantity;
        
        public BasicAmountType Tax;
        
        public BasicAmountType Amount;
    }
    
    /// <summary>
    /// Request for this billing operation. The details element is placed in the eBLBaseComponents
    /// namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class BillUserRequestType : AbstractRequestType {
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
        public MerchantPullPaymentType MerchantPullPaymentDetails;
    }
    
    /// <summary>
    /// Payment details for a billing agreement. MpID identifies the agreement, and the amounts
    /// follow the BasicAmountType format.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class MerchantPullPaymentType {
        
        public BasicAmountType Amount;
        
        public string MpID;
        
        public MerchantPullPaymentCodeType PaymentType;
        
        /// <summary>
        /// PaymentType is written only when this flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentTypeSpecified;
        
        public string Memo;
        
        public string EmailSubject;
        
        public BasicAmountType Tax;
        
        public BasicAmountType Shipping;
        
        public BasicAmountType Handling;
        
        public string ItemName;
        
        public string ItemNumber;
        
        public string Invoice;
        
        public string Custom;
        
        public string ButtonSource;
    }
    
    /// <summary>
    /// Direct card payment request that wraps the details type below.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoDirectPaymentRequestType : AbstractRequestType {
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
        public DoDirectPaymentRequestDetailsType DoDirectPaymentRequestDetails;
    }
    
    /// <summary>
    /// Combines payment amounts, card data and client context for a card payment.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class DoDirectPaymentRequestDetailsType {
        
        /// <summary>
        /// Always serialized, because this field has no Specified flag.
        /// </summary>
        public PaymentActionCodeType PaymentAction;
        
        public PaymentDetailsType PaymentDetails;
        
        public CreditCardDetailsType CreditCard;
        
        public string IPAddress;
        
        public string MerchantSessionId;
    }
    
    /// <summary>
    /// Card data. CreditCardType, ExpMonth and ExpYear are value types without Specified flags, so
    /// they are always written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class CreditCardDetailsType {
        
        public CreditCardTypeType CreditCardType;
        
        public string CreditCardNumber;
        
        /// <summary>
        /// An unset month or year is sent as 0 rather than being left out.
        /// </summary>
        public int ExpMonth;
        
        public int ExpYear;
        
        public PayerInfoType CardOwner;
        
        public string CVV2;
    }
    
    /// <summary>
    /// Payer details used as the card owner. PayerStatus and PayerCountry are written only when
    /// their flags are true.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:apis:eBLBaseComponents")]
    public class PayerInfoType {
        
        public string Payer;
        
        public string PayerID;
        
        public PayPalUserStatusCodeType PayerStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PayerStatusSpecified;
        
        public PersonNameType PayerName;
        
        public CountryCodeType PayerCountry;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PayerCountrySpecified;
        
        public string PayerBusiness;
        
        public AddressType Address;
    }
    
    /// <summary>
    /// Lookup request by transaction id.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class GetTransactionDetailsRequestType : AbstractRequestType {
        
        public string TransactionID;
    }
    
    /// <summary>
    /// Batch payout request. ReceiverType is written only when ReceiverTypeSpecified is true.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class MassPayRequestType : AbstractRequestType {
        
        public string EmailSubject;
        
        public ReceiverInfoCodeType ReceiverType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReceiverTypeSpecified;
        
        /// <summary>
        /// Each entry becomes its own MassPayItem element, with no wrapper. An empty or null array
        /// sends no items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MassPayItem")]
        public MassPayRequestItemType[] MassPayItem;
    }
    
    /// <summary>
    /// One payout line. It can identify the receiver by email or by id, and each field is left out
    /// when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class MassPayRequestItemType {
        
        public string ReceiverEmail;
        
        public string ReceiverID;
        
        public BasicAmountType Amount;
        
        public string UniqueId;
        
        public string Note;
    }
    
    /// <summary>
    /// Refund request. Amount is optional and left out when null, and RefundType is written only
    /// when its flag is set.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class RefundTransactionRequestType : AbstractRequestType {
        
        public string TransactionID;
        
        public RefundPurposeTypeCodeType RefundType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefundTypeSpecified;
        
        public BasicAmountType Amount;
        
        public string Memo;
    }
    
    /// <summary>
    /// Void request. It needs only the AuthorizationID to cancel and an optional Note.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoVoidRequestType : AbstractRequestType {
        
        public string AuthorizationID;
        
        public string Note;
    }
    
    /// <summary>
    /// Billing agreement update. MpStatus is written only when MpStatusSpecified is true.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class BAUpdateRequestType : AbstractRequestType {
        
        public string MpID;
        
        public string Custom;
        
        public string Desc;
        
        public MerchantPullStatusCodeType MpStatus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MpStatusSpecified;
    }
    
    /// <summary>
    /// Reauthorization request that names an existing authorization and the amount to authorize
    /// again.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoReauthorizationRequestType : AbstractRequestType {
        
        public string AuthorizationID;
        
        public BasicAmountType Amount;
    }
    
    /// <summary>
    /// Token-only request used to read checkout details.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class GetExpressCheckoutDetailsRequestType : AbstractRequestType {
        
        public string Token;
    }
    
    /// <summary>
    /// This and the other Req classes are the outer body elements required by Bare style. Each
    /// holds one request field that becomes the inner element, so the void body becomes DoVoidReq
    /// containing DoVoidRequest. A null inner field sends an empty outer element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoVoidReq {
        
        public DoVoidRequestType DoVoidRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoReauthorizationReq {
        
        public DoReauthorizationRequestType DoReauthorizationRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoCaptureReq {
        
        public DoCaptureRequestType DoCaptureRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoDirectPaymentReq {
        
        public DoDirectPaymentRequestType DoDirectPaymentRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class GetExpressCheckoutDetailsReq {
        
        public GetExpressCheckoutDetailsRequestType GetExpressCheckoutDetailsRequest;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class SetExpressCheckoutReq {
        
        public SetExpressCheckoutRequestType SetExpressCheckoutRequest;
    }
    
    /// <summary>
    /// Body wrapper for DoExpressCheckoutPayment, following the same two-level nesting as the other
    /// Req classes.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ebay:api:PayPalAPI")]
    public class DoExpressCheckoutPaymentReq {
        
        public DoExpressCheckoutPaymentRequestType DoExpressCheckoutPaymentRequest;
    }
}

#pragma warning restore 1591
