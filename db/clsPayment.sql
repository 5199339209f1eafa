-- clsPayment: the payment gateway settings (one row; the seed points vcPfurl at the stand-in).

-- GetPayflowProDetails: the gateway row the payment pages read (vcPartner, vcVendor, vcLogin,
-- vcPassword, vcPfurl), first row only.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetPayflowProDetails()
BEGIN
  SELECT vcPartner, vcVendor, vcLogin, vcPassword, vcPfurl
    FROM tblPayflowPro
   ORDER BY intPayflowId
   LIMIT 1;
END //
DELIMITER ;
