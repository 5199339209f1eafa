<%@ Page Language="C#" AutoEventWireup="false" Inherits="Classic.valbeVo.index" %>
<html>
<head><title>index</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h1>index</h1>
<a href="admin_list.aspx?nav=ADL">Admins</a><br>
<a href="makes_list.aspx?nav=MAM">Makes</a><br>
<a href="models_list.aspx?nav=MOM">Models</a><br>
<a href="categories_list.aspx?nav=CAM">Categories</a><br>
<a href="businesscategories_list.aspx?nav=BCM">Business categories</a><br>
<a href="plans_list.aspx?nav=PPM">Plan prices</a><br>
<a href="CouponCodes_list.aspx?nav=CCM">Coupon codes</a><br>
<a href="members.aspx?nav=UML">Members</a><br>
<a href="dealers.aspx?nav=UDL">Dealers</a><br>
<a href="forgot_password.aspx">Member password</a><br>
<a href="testimonials_list.aspx?nav=TSM">Testimonials</a><br>
<a href="ads_list.aspx?nav=ADM">Ads</a><br>
<a href="post_ad_plan.aspx?nav=ADM">Post an ad</a><br>
<a href="hvtSubscribers.aspx?nav=HVTS">HVT subscribers</a><br>
<a href="clubs_list.aspx?nav=CLM">Clubs</a><br>
<a href="banner_ads_list.aspx?nav=BNM">Banner ads</a><br>
<a href="forum_category.aspx?nav=CAT">Forum categories</a><br>
<a href="forum_moderation.aspx?nav=FMS">Forum moderation</a><br>
<a href="bugreport_list.aspx">Bug reports</a><br>
<a href="Contactus.aspx">Contact messages</a><br>
<a href="news_letters.aspx">Newsletters</a><br>
Valuation data: <a href="FileRead.aspx">Upload</a> <a href="hvtmanagement.aspx">Manage</a><br>
Reports: <a href="Report_AdHits.aspx">Ad hits</a> <a href="Report_Clublist.aspx">Club list</a> <a href="Report_EmailSent.aspx">Saved search e-mails</a> <a href="Report_ExpireAds.aspx">Expiring ads</a>
<a href="report_HVTHits.aspx">HVT hits</a> <a href="report_Hvt.aspx">HVT expiry</a> <a href="report_couponcode.aspx">Coupon codes</a> <a href="report_googlebase.aspx">Google Base</a>
<a href="report_member.aspx">Member sign ups</a> <a href="memberReport.aspx">Logins</a><br>
Referrals: <a href="dealers_refferal.aspx">Dealers</a> <a href="clubs_referral.aspx">Clubs</a><br>
Search links: <a href="ad_link.aspx">With image</a> <a href="add_link.aspx">Text</a><br>
<a href="../logout.aspx">Log out</a>
</form>
</body>
</html>
