
-- ---------------------------------------------------------------- valuation subscription expiry
-- UpdateExpDate: moves the expiry of the member's latest subscription.
DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateExpDate(IN p_intMemberid INT, IN p_dtExpDate DATETIME)
BEGIN
  UPDATE tblHVTSubscribers SET dtExpiresOn = p_dtExpDate
   WHERE intSubscriberId = (SELECT id FROM (SELECT MAX(intSubscriberId) AS id FROM tblHVTSubscribers
                                             WHERE intMemberId = p_intMemberid) t);
END //
DELIMITER ;
