
-- MemberInsert: @intMemberIdUpdate 0 registers a member (status 1 until the page's MemberDelete
-- sets 2 = active; a forum user, cUserType 'forumuser', starts at 2); otherwise it updates that member's account fields and plan.
-- intSuccess: 1 done, 2 user name taken, 3 email taken. On an update an empty password keeps the old one.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberInsert(OUT p_intMemberId INT, OUT p_intSuccess INT, IN p_intMemberIdUpdate INT,
  IN p_vcUsername VARCHAR(20), IN p_vcPassword VARCHAR(10), IN p_vcFirstName VARCHAR(50), IN p_vcLastName VARCHAR(50),
  IN p_vcEmail VARCHAR(50), IN p_vcStreet1 VARCHAR(50), IN p_vcStreet2 VARCHAR(50), IN p_vcCity VARCHAR(50),
  IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20), IN p_intCountry INT, IN p_cUserType CHAR(10), IN p_intPlantype INT)
BEGIN
  DECLARE v_id INT DEFAULT IFNULL(p_intMemberIdUpdate, 0);
  SET p_intMemberId = 0;
  IF EXISTS (SELECT 1 FROM tblMember WHERE vcUsername = TRIM(p_vcUsername) AND intMemberId <> v_id) THEN
    SET p_intSuccess = 2;
  ELSEIF EXISTS (SELECT 1 FROM tblMember WHERE vcEmail = TRIM(p_vcEmail) AND intMemberId <> v_id AND intStatus <> 3) THEN
    SET p_intSuccess = 3;
  ELSEIF v_id = 0 THEN
    INSERT INTO tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, vcStreet1, vcStreet2, vcCity,
                           vcState, vcZip, intCountry, cUserType, intPlanType, intStatus, dtCreated)
    VALUES (TRIM(p_vcUsername), PasswordHash(HEX(RANDOM_BYTES(8)), p_vcPassword), p_vcFirstName, p_vcLastName, TRIM(p_vcEmail), p_vcStreet1, p_vcStreet2,
            p_vcCity, p_vcState, p_vcZip, p_intCountry, TRIM(p_cUserType), IFNULL(p_intPlantype, 0),
            IF(TRIM(p_cUserType) = 'forumuser', 2, 1), NOW());  -- forum_registration has no activation step: forum users are active at once
    SET p_intMemberId = LAST_INSERT_ID();
    SET p_intSuccess = 1;
  ELSE
    UPDATE tblMember
       SET vcUsername = TRIM(p_vcUsername), vcPassword = IF(p_vcPassword = '', vcPassword, PasswordHash(HEX(RANDOM_BYTES(8)), p_vcPassword)),
           vcFirstName = p_vcFirstName,
           vcLastName = p_vcLastName, vcEmail = TRIM(p_vcEmail), vcStreet1 = p_vcStreet1, vcStreet2 = p_vcStreet2,
           vcCity = p_vcCity, vcState = p_vcState, vcZip = p_vcZip, intCountry = p_intCountry,
           intPlanType = IFNULL(p_intPlantype, intPlanType), dtModified = NOW()
     WHERE intMemberId = v_id;
    SET p_intMemberId = v_id;
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

-- MemberDelete: sets the member's status (2 active, 1 inactive, 3 deleted).
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberDelete(IN p_intMemberId INT, IN p_intStatus INT)
BEGIN
  UPDATE tblMember SET intStatus = p_intStatus, dtModified = NOW() WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

-- MemberLogin: intSuccess 1 when the user name and password (case-sensitive) match an active
-- (status 2) member or dealer; else 0.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberLogin(IN p_vcUsername VARCHAR(20), IN p_vcPassword VARCHAR(10), OUT p_intSuccess INT,
  OUT p_intMemberId INT, OUT p_cUserType CHAR(10), OUT p_intPlanType INT)
BEGIN
  DECLARE v_id INT DEFAULT NULL;
  SET v_id = (SELECT intMemberId FROM tblMember
                WHERE vcUsername = TRIM(p_vcUsername) AND intStatus = 2
                  AND BINARY vcPassword = PasswordHash(SUBSTRING_INDEX(vcPassword, '$', 1), p_vcPassword)
                LIMIT 1);
  IF v_id IS NULL THEN
    SET p_intSuccess = 0, p_intMemberId = 0, p_cUserType = '', p_intPlanType = 0;
  ELSE
    UPDATE tblMember SET dtLastLogin = NOW() WHERE intMemberId = v_id;
    SET p_intSuccess = 1, p_intMemberId = v_id,
        p_cUserType = (SELECT TRIM(cUserType) FROM tblMember WHERE intMemberId = v_id),
        p_intPlanType = (SELECT IFNULL(intPlanType, 0) FROM tblMember WHERE intMemberId = v_id);
  END IF;
END //
DELIMITER ;

-- MemberLogInsert: flag 'A' writes a login row; flag 'U' (memberLogUpdate, at logout, which sends
-- no member id) stamps the logout time on the open rows of that session and IP.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberLogInsert(IN p_MemberID INT, IN p_LoginTime DATETIME, IN p_logoutTime DATETIME,
  IN p_LoginIP VARCHAR(50), IN p_sessionID VARCHAR(50), IN p_flag VARCHAR(5))
BEGIN
  IF p_flag = 'U' THEN
    UPDATE tblMemberLog SET logoutTime = p_logoutTime, flag = 'U'
     WHERE sessionID = p_sessionID AND LoginIP = p_LoginIP AND logoutTime IS NULL;
  ELSE
    INSERT INTO tblMemberLog (MemberID, LoginTime, logoutTime, LoginIP, sessionID, flag)
    VALUES (p_MemberID, p_LoginTime, p_logoutTime, p_LoginIP, p_sessionID, p_flag);
  END IF;
END //
DELIMITER ;

-- GetSingleMember: one active member, picked at random, for the home page.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetSingleMember()
BEGIN
  SELECT intMemberId, vcUsername AS vcUserName, vcFirstName, vcLastName, vcCity, vcState
    FROM tblMember WHERE intStatus = 2 ORDER BY RAND() LIMIT 1;
END //
DELIMITER ;

-- MemberDetails (clsMember.MemberDeatails): the member's own account row. Only a hash of the password is kept,
-- so vcPassword is '' when one is set.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberDetails(IN p_intMemberId INT)
BEGIN
  SELECT m.intMemberId, m.vcUsername, IF(m.vcPassword IS NULL, NULL, '') AS vcPassword, m.vcFirstName, m.vcLastName, m.vcEmail, m.vcStreet1, m.vcStreet2,
         m.vcCity, m.vcState, m.vcZip, m.intCountry, c.CName, TRIM(m.cUserType) AS cUserType, m.intPlanType,
         m.intPlanType AS intPlantype, m.intStatus, m.vcProfileId, DATE_FORMAT(m.dtLastPayment, '%m/%d/%Y') AS planDate, m.dtExpDate,
         (SELECT b.vcPhone FROM tblMemberBusiness b WHERE b.intMemberId = m.intMemberId LIMIT 1) AS vcPhone
    FROM tblMember m LEFT JOIN tblCountry c ON c.intCountry = m.intCountry
   WHERE m.intMemberId = p_intMemberId;
END //
DELIMITER ;

-- GetMemberDetails: a member's public profile (user name, location, community profile) and email.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberDetails(IN p_intMemberId INT)
BEGIN
  SELECT m.intMemberId, m.vcUsername, m.vcUsername AS vcUserName, DATE_FORMAT(m.dtCreated, '%m/%d/%Y') AS dtMDate,
         m.vcCity, m.vcState, c.CName AS Cname, m.vcEmail AS vcMEmail, TRIM(m.cUserType) AS cUserType,
         cm.intClub, IFNULL(cl.vcClub, cm.vcClub) AS vcClubName, IFNULL(cl.vcClub, cm.vcClub) AS vcClub, cl.vcEmail,
         cat.vcCategory AS vcCategories, cm.vcFDate AS vcFdate, cm.vcTDate AS vcTdate,
         CONCAT_WS(',', (SELECT GROUP_CONCAT(mk.vcMake SEPARATOR ',') FROM tblCommunityMake x JOIN tblMake mk ON mk.intMake = x.intMake
                          WHERE x.intCommunity = cm.intCommunity), NULLIF(cm.vcMake, '')) AS vcMakes,
         CONCAT_WS(',', (SELECT GROUP_CONCAT(md.vcModel SEPARATOR ',') FROM tblCommunityModel y JOIN tblModel md ON md.intModel = y.intModel
                          WHERE y.intCommunity = cm.intCommunity), NULLIF(cm.vcModel, '')) AS vcModels,
         cm.vcInterest, cm.vcImage
    FROM tblMember m
    LEFT JOIN tblCountry c ON c.intCountry = m.intCountry
    LEFT JOIN tblCommunity cm ON cm.intMemberId = m.intMemberId AND cm.bProfile = 1
    LEFT JOIN tblClub cl ON cl.intClub = cm.intClub
    LEFT JOIN tblCategory cat ON cat.intCategoryID = cm.intCategoryID
   WHERE m.intMemberId = p_intMemberId;
END //
DELIMITER ;

-- GetMembersFriendsList: the friends of member @intMyid.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMembersFriendsList(IN p_intMyid INT)
BEGIN
  SELECT m.intMemberId, m.vcUsername, TRIM(m.cUserType) AS cUserType, m.vcFirstName, m.vcLastName, m.vcCity,
         IFNULL(m.vcState, '') AS vcState, IFNULL(IFNULL(cl.vcClub, cm.vcClub), '') AS vcClub, cm.vcImage, f.dtDate
    FROM tblFriends f
    JOIN tblMember m ON m.intMemberId = f.intFriendid
    LEFT JOIN tblCommunity cm ON cm.intMemberId = m.intMemberId
    LEFT JOIN tblClub cl ON cl.intClub = cm.intClub
   WHERE f.intMyid = p_intMyid AND f.intStatus = 1 AND m.intStatus <> 3;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE FriendDelete(IN p_intMyid INT, IN p_intFriendid INT)
BEGIN
  DELETE FROM tblFriends WHERE intMyid = p_intMyid AND intFriendid = p_intFriendid;
END //
DELIMITER ;

-- GetMemberGarageDetails: the vehicles a member shows in the community (garage rows with
-- intCommunity 1).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberGarageDetails(IN p_intMemberId INT)
BEGIN
  SELECT a.intAdTitle, a.intAdType, a.mPrice, a.vcTitle, a.vcYear, IFNULL(mk.vcMake, a.vcMake) AS vcMake2,
         IFNULL(md.vcModel, a.vcModel) AS vcModel2, a.vcCity, a.vcState, a.dtDate, g.intMemberId
    FROM tblGarage g
    JOIN tblAdTitle a ON a.intAdTitle = g.intAdTitle
    LEFT JOIN tblMake mk ON mk.intMake = a.intMake
    LEFT JOIN tblModel md ON md.intModel = a.intModel
   WHERE g.intMemberId = p_intMemberId AND g.intCommunity = 1 AND a.intStatus <> 3;
END //
DELIMITER ;

-- MembersMessagesInsert: @intAdTitle 0 (a message about no ad) is stored as NULL.
DELIMITER //
CREATE OR REPLACE PROCEDURE MembersMessagesInsert(IN p_intFromId INT, IN p_intToId INT, IN p_vcSubject VARCHAR(100),
  IN p_vcMessage TEXT, IN p_intAdTitle INT)
BEGIN
  INSERT INTO tblMembersMessages (intFromId, intToId, vcSubject, vcMessage, intAdTitle, dtDate, intStatus)
  VALUES (p_intFromId, p_intToId, p_vcSubject, p_vcMessage, NULLIF(p_intAdTitle, 0), NOW(), 1);
END //
DELIMITER ;

-- GetMyMessages: messages to the member; @vcSortOrder is the page's "A.dtDate asc" style sort
-- (A = tblMembersMessages, B = the sender).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMyMessages(IN p_intMemberId INT, IN p_vcSortOrder VARCHAR(50))
BEGIN
  SET @GetMyMessages_sql = CONCAT(
    'SELECT A.intMessageId, A.intFromId, A.intToId, B.vcUsername, A.vcSubject, A.vcMessage, A.dtDate, A.intAdTitle,',
    ' T.vcTitle, A.bRead FROM tblMembersMessages A LEFT JOIN tblMember B ON B.intMemberId = A.intFromId',
    ' LEFT JOIN tblAdTitle T ON T.intAdTitle = A.intAdTitle WHERE A.intToId = ? AND A.intStatus <> 3 ORDER BY ',
    IF(IFNULL(TRIM(p_vcSortOrder), '') = '', 'A.dtDate DESC', p_vcSortOrder));
  SET @GetMyMessages_id = p_intMemberId;
  PREPARE GetMyMessages_stmt FROM @GetMyMessages_sql;
  EXECUTE GetMyMessages_stmt USING @GetMyMessages_id;
  DEALLOCATE PREPARE GetMyMessages_stmt;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE MessageDelete(IN p_intMessageId INT, IN p_intStatus INT)
BEGIN
  UPDATE tblMembersMessages SET intStatus = p_intStatus WHERE intMessageId = p_intMessageId;
END //
DELIMITER ;

-- GetMessageDetails: a message with its sender (user name, email) for the reply page.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMessageDetails(IN p_intMessageId INT)
BEGIN
  SELECT A.intMessageId, A.intFromId, A.intToId, B.vcUsername, B.vcEmail, A.vcSubject, A.vcMessage, IFNULL(A.intAdTitle, 0) AS intAdTitle, A.dtDate
    FROM tblMembersMessages A LEFT JOIN tblMember B ON B.intMemberId = A.intFromId
   WHERE A.intMessageId = p_intMessageId;
END //
DELIMITER ;

-- MemberRefferalAmount: the member's unpaid referrals by kind (the page prices them).
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberRefferalAmount(IN p_intMemberId INT)
BEGIN
  SELECT IFNULL(SUM(intAd), 0) AS intAd, IFNULL(SUM(intSignUp), 0) AS intSignUp, IFNULL(SUM(intHVT), 0) AS intHvt
    FROM tblRefferal WHERE intMemberId = p_intMemberId AND bPaid = 0;
END //
DELIMITER ;

-- ---------------------------------------------------------------- admin lists of members
-- GetAllMembers: the members of one user type (NULL: all), not deleted.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllMembers(IN p_cUserType VARCHAR(10))
BEGIN
  SELECT m.*, TRIM(m.cUserType) AS vcUserType, p.vcPlanName
    FROM tblMember m
    LEFT JOIN tblPlan p ON p.intPlanType = m.intPlanType
   WHERE (p_cUserType IS NULL OR TRIM(m.cUserType) = TRIM(p_cUserType)) AND m.intStatus <> 3
   ORDER BY m.vcUsername;
END //
DELIMITER ;

-- GetAllMembersWithAds: members and dealers that have ads (not inventory, not deleted).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllMembersWithAds()
BEGIN
  SELECT m.intMemberId, m.vcUsername
    FROM tblMember m
   WHERE EXISTS (SELECT 1 FROM tblAdTitle a WHERE a.intMemberId = m.intMemberId
                    AND IFNULL(a.bInventory, 0) = 0 AND a.intStatus <> 3)
   ORDER BY m.vcUsername;
END //
DELIMITER ;

-- GetAllMembersWithRefferal: members who referred others (RefferalInsert rows), with the counters
-- not paid out yet; intAmount = 20 per referred ad or sign-up (as dealers_refferal_layout counts it).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllMembersWithRefferal(IN p_cUserType VARCHAR(10))
BEGIN
  CALL AdminMembersSearchWithRefferal(NULL, p_cUserType);
END //
DELIMITER ;

-- RefferalPayOut: marks the member's unpaid referrals paid, which clears the counters above.
DELIMITER //
CREATE OR REPLACE PROCEDURE RefferalPayOut(IN p_intMemberId INT)
BEGIN
  UPDATE tblRefferal SET bPaid = 1, dtPaidOn = NOW()
   WHERE intMemberId = p_intMemberId AND bPaid = 0 AND intClubId IS NULL AND vcCouponCode IS NULL;
END //
DELIMITER ;

-- GetMemberHVTSubsciberDetails: each member's latest valuation subscription; member 0 (or none): all.
-- cUserType: the valuation consoles let a 'member' or a 'dealer' in by it.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberHVTSubsciberDetails(IN p_intMemberId INT)
BEGIN
  SELECT s.intSubscriberId, s.intMemberId, m.vcUsername, TRIM(m.cUserType) AS cUserType, IFNULL(s.vcFirstName, m.vcFirstName) AS vcFirstName,
         IFNULL(s.vcLastName, m.vcLastName) AS vcLastName, IFNULL(s.vcEmail, m.vcEmail) AS vcEmail,
         s.mAmount, s.dtDate, s.dtExpiresOn, s.vcCouponCode
    FROM tblHVTSubscribers s
    LEFT JOIN tblMember m ON m.intMemberId = s.intMemberId
   WHERE s.intSubscriberId = (SELECT MAX(x.intSubscriberId) FROM tblHVTSubscribers x WHERE x.intMemberId = s.intMemberId)
     AND (IFNULL(p_intMemberId, 0) = 0 OR s.intMemberId = p_intMemberId)
   ORDER BY s.intSubscriberId DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberSignUpReport()
BEGIN
  SELECT vcUsername, vcFirstName, vcLastName, vcEmail, TRIM(cUserType) AS cUserType, vcCity, vcState, dtCreated
    FROM tblMember
   WHERE intStatus <> 3
   ORDER BY dtCreated DESC, intMemberId DESC;
END //
DELIMITER ;

-- GetAllCouponCode: each coupon with how often it was used for ads, valuation subscriptions and sign-ups.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllCouponCode()
BEGIN
  SELECT c.vcCouponCode, c.smValue, c.dtExpDate,
         CAST((SELECT COUNT(*) FROM tblRefferal r WHERE r.vcCouponCode = c.vcCouponCode AND r.intAd = 1) AS SIGNED) AS intAd,
         CAST((SELECT COUNT(*) FROM tblRefferal r WHERE r.vcCouponCode = c.vcCouponCode AND r.intHVT = 1) AS SIGNED) AS intHvt,
         CAST((SELECT COUNT(*) FROM tblRefferal r WHERE r.vcCouponCode = c.vcCouponCode AND r.intSignUp = 1) AS SIGNED) AS intSignUp
    FROM tblCouponCode c
   WHERE c.intStatus = 1
   ORDER BY c.intCouponId DESC;
END //
DELIMITER ;

-- CouponCodeInsert (the coupon sheet import, one row a call).
DELIMITER //
CREATE OR REPLACE PROCEDURE CouponCodeInsert(OUT p_intCouponId INT, IN p_vcCouponCode VARCHAR(50), IN p_smValue DECIMAL(18,2),
  IN p_dtExpDate DATETIME)
BEGIN
  INSERT INTO tblCouponCode (vcCouponCode, smValue, dtExpDate) VALUES (p_vcCouponCode, p_smValue, p_dtExpDate);
  SET p_intCouponId = LAST_INSERT_ID();
END //
DELIMITER ;

-- ---------------------------------------------------------------- coupons, dealers from admin, login report
-- GetAllCoupons: the coupons not deleted, newest first (CouponCodes_list).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllCoupons()
BEGIN
  SELECT intCouponId, vcCouponCode, smValue, dtExpDate FROM tblCouponCode WHERE intStatus = 1 ORDER BY intCouponId DESC;
END //
DELIMITER ;

-- CouponDelete: the page sends status 0 (off the list).
DELIMITER //
CREATE OR REPLACE PROCEDURE CouponDelete(IN p_vcCouponCode VARCHAR(50), IN p_intStatus INT)
BEGIN
  UPDATE tblCouponCode SET intStatus = p_intStatus WHERE vcCouponCode = p_vcCouponCode;
END //
DELIMITER ;

-- DealerInsertFromAdmin: a dealer added by an admin (no payment step), active (status 2) on the
-- plan chosen; intSuccess 1 added, 2 user name taken, 3 e-mail taken (as MemberInsert).
DELIMITER //
CREATE OR REPLACE PROCEDURE DealerInsertFromAdmin(OUT p_intMemberId INT, OUT p_intSuccess INT, IN p_intMemberIdUpdate INT,
  IN p_vcUsername VARCHAR(20), IN p_vcPassword VARCHAR(10), IN p_vcFirstName VARCHAR(50), IN p_vcLastName VARCHAR(50),
  IN p_vcEmail VARCHAR(50), IN p_vcStreet1 VARCHAR(50), IN p_vcStreet2 VARCHAR(50), IN p_vcCity VARCHAR(50),
  IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20), IN p_intCountry INT, IN p_cUserType CHAR(10), IN p_intPlantype INT)
BEGIN
  SET p_intMemberId = 0;
  IF EXISTS (SELECT 1 FROM tblMember WHERE vcUsername = TRIM(p_vcUsername)) THEN
    SET p_intSuccess = 2;
  ELSEIF EXISTS (SELECT 1 FROM tblMember WHERE vcEmail = TRIM(p_vcEmail) AND intStatus <> 3) THEN
    SET p_intSuccess = 3;
  ELSE
    INSERT INTO tblMember (vcUsername, vcPassword, vcFirstName, vcLastName, vcEmail, vcStreet1, vcStreet2, vcCity,
                           vcState, vcZip, intCountry, cUserType, intPlanType, intStatus, dtCreated)
    VALUES (TRIM(p_vcUsername), PasswordHash(HEX(RANDOM_BYTES(8)), p_vcPassword), p_vcFirstName, p_vcLastName, TRIM(p_vcEmail), p_vcStreet1, p_vcStreet2,
            p_vcCity, p_vcState, p_vcZip, p_intCountry, TRIM(p_cUserType), IFNULL(p_intPlantype, 0), 2, NOW());
    SET p_intMemberId = LAST_INSERT_ID();
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

-- getLoginDetailsSummary: one row per member who has logged in (tblMemberLog), with the count and
-- the last login.
DELIMITER //
CREATE OR REPLACE PROCEDURE getLoginDetailsSummary()
BEGIN
  SELECT m.intMemberId, m.vcUsername, TRIM(m.cUserType) AS cUserType, COUNT(*) AS intLogins, MAX(l.LoginTime) AS dtLastLogin
    FROM tblMemberLog l JOIN tblMember m ON m.intMemberId = l.MemberID
   GROUP BY m.intMemberId, m.vcUsername, m.cUserType
   ORDER BY MAX(l.LoginTime) DESC;
END //
DELIMITER ;

-- getLoginDetails: the logins of one member, latest first.
DELIMITER //
CREATE OR REPLACE PROCEDURE getLoginDetails(IN p_intMemberID INT)
BEGIN
  SELECT m.vcUsername, l.LoginTime, l.logoutTime, l.LoginIP
    FROM tblMemberLog l JOIN tblMember m ON m.intMemberId = l.MemberID
   WHERE l.MemberID = p_intMemberID
   ORDER BY l.LoginTime DESC;
END //
DELIMITER ;

-- ---------------------------------------------------------------- dealers' billing and profile
-- MemberBillingInsert: records one approved gateway transaction of a dealer (sign-up or upgrade)
-- and puts the member on the billed plan: plan, recurring profile id (when the reply had one),
-- last payment date and the coupon used.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberBillingInsert(OUT p_intMemberBillId INT, IN p_intMemberId INT,
  IN p_vcFirstName VARCHAR(50), IN p_vcLastName VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_vcAddress VARCHAR(50),
  IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20), IN p_intCountry INT,
  IN p_vcTransactionNo VARCHAR(50), IN p_vcProfileId VARCHAR(50), IN p_vcOptionalTranNo VARCHAR(50),
  IN p_vcSuccess VARCHAR(50), IN p_vcMessage VARCHAR(100), IN p_intPlantype INT, IN p_vcCouponCode VARCHAR(20))
BEGIN
  INSERT INTO tblMemberBilling (intMemberId, vcFirstName, vcLastName, vcEmail, vcAddress, vcCity, vcState, vcZip,
                                intCountry, vcTransactionNo, vcProfileId, vcOptionalTranNo, vcSuccess, vcMessage,
                                intPlanType, vcCouponCode, mAmount, dtDate)
  VALUES (p_intMemberId, p_vcFirstName, p_vcLastName, p_vcEmail, p_vcAddress, p_vcCity, p_vcState, p_vcZip,
          p_intCountry, p_vcTransactionNo, p_vcProfileId, p_vcOptionalTranNo, p_vcSuccess, p_vcMessage,
          p_intPlantype, NULLIF(p_vcCouponCode, ''), (SELECT mPrice FROM tblPlan WHERE intPlanType = p_intPlantype), NOW());
  SET p_intMemberBillId = LAST_INSERT_ID();
  UPDATE tblMember
     SET intPlanType = IF(IFNULL(p_intPlantype, 0) > 0, p_intPlantype, intPlanType),
         vcProfileId = IF(IFNULL(p_vcProfileId, '') <> '', p_vcProfileId, vcProfileId),
         vcCouponCode = IF(IFNULL(p_vcCouponCode, '') <> '', p_vcCouponCode, vcCouponCode),
         dtLastPayment = NOW(), dtModified = NOW()
   WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

-- GetMemberIdFromUserName: the member whose user name was typed as a referral code (column 0).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberIdFromUserName(IN p_vcUserName VARCHAR(20))
BEGIN
  SELECT intMemberId FROM tblMember WHERE vcUsername = TRIM(p_vcUserName) AND intStatus <> 3;
END //
DELIMITER ;

-- GetClubIdFromRefCode: the club whose referral code was typed (column 0).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetClubIdFromRefCode(IN p_vcReferralCode VARCHAR(50))
BEGIN
  SELECT intClub FROM tblClub WHERE vcReferralCode = TRIM(p_vcReferralCode) AND intStatus <> 3;
END //
DELIMITER ;

-- GetCouponDetails: intSuccess 1 with the coupon's value, 2 when there is no such (active)
-- coupon, 3 when it has expired; the value is 0 unless the coupon is good.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetCouponDetails(OUT p_intSuccess INT, OUT p_smValue DECIMAL(18,4), IN p_vcCouponCode VARCHAR(50))
BEGIN
  DECLARE v_value DECIMAL(18,4) DEFAULT NULL;
  DECLARE v_exp DATETIME DEFAULT NULL;
  DECLARE v_found INT DEFAULT 0;
  SELECT 1, smValue, dtExpDate INTO v_found, v_value, v_exp
    FROM tblCouponCode
   WHERE vcCouponCode = TRIM(p_vcCouponCode) AND intStatus = 1
   ORDER BY intCouponId DESC LIMIT 1;
  IF v_found = 0 THEN
    SET p_intSuccess = 2, p_smValue = 0;
  ELSEIF v_exp IS NOT NULL AND v_exp < CURDATE() THEN
    SET p_intSuccess = 3, p_smValue = 0;
  ELSE
    SET p_intSuccess = 1, p_smValue = IFNULL(v_value, 0);
  END IF;
END //
DELIMITER ;

-- GetMemberProfileId: the dealer's recurring billing profile id (column 0); no row without one.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberProfileId(IN p_intMemberId INT)
BEGIN
  SELECT vcProfileId FROM tblMember
   WHERE intMemberId = p_intMemberId AND IFNULL(vcProfileId, '') <> '';
END //
DELIMITER ;

-- GetMemberProfileIdWithLastPayment: column 0 the billing profile id, column 1 the last payment
-- date as text (MM/DD/YYYY, NULL when none).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMemberProfileIdWithLastPayment(IN p_intMemberId INT)
BEGIN
  SELECT vcProfileId, DATE_FORMAT(dtLastPayment, '%m/%d/%Y') AS dtLastPayment FROM tblMember
   WHERE intMemberId = p_intMemberId AND IFNULL(vcProfileId, '') <> '';
END //
DELIMITER ;

-- MemberLastPaymentUpdate: stores the payment date the gateway reported.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberLastPaymentUpdate(IN p_intMemberId BIGINT, IN p_dtLastPayment DATETIME)
BEGIN
  UPDATE tblMember SET dtLastPayment = p_dtLastPayment WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

-- GetGarageDetails: a dealer's listed vehicles (active ads and inventory) for dealer_details.aspx.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetGarageDetails(IN p_intMemberId INT)
BEGIN
  SELECT a.intAdTitle, a.intMemberId, a.intAdType, a.mPrice, a.vcTitle, a.vcYear,
         IFNULL(mk.vcMake, a.vcMake) AS vcMake2, IFNULL(md.vcModel, a.vcModel) AS vcModel2,
         a.vcCity, a.vcState, a.dtDate
    FROM tblAdTitle a
    LEFT JOIN tblMake mk ON mk.intMake = a.intMake
    LEFT JOIN tblModel md ON md.intModel = a.intModel
   WHERE a.intMemberId = p_intMemberId AND a.intStatus = 2;
END //
DELIMITER ;

-- GetAdsStatusForDealer: the dealer's plan and how many active ads he has (post_ad limits 12/24/48).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAdsStatusForDealer(IN p_intMemberId INT)
BEGIN
  SELECT m.intPlanType AS intPlantype,
         (SELECT COUNT(*) FROM tblAdTitle a WHERE a.intMemberId = m.intMemberId AND a.intStatus = 2
             AND IFNULL(a.bInventory, 0) = 0) AS intActiveCount
    FROM tblMember m WHERE m.intMemberId = p_intMemberId;
END //
DELIMITER ;

-- HvtSubScribersInsert: a historical valuation (HVT) subscription, paid or taken with an ad.
DELIMITER //
CREATE OR REPLACE PROCEDURE HvtSubScribersInsert(OUT p_intSuccess INT, IN p_intMemberId INT, IN p_mAmount DECIMAL(18,2),
  IN p_vcFirstName VARCHAR(50), IN p_vcLastName VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_vcAddress VARCHAR(50),
  IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(50), IN p_intCountry INT,
  IN p_vcTransactionNo VARCHAR(50), IN p_vcSuccess VARCHAR(50), IN p_vcMessage VARCHAR(100), IN p_dtExpiresOn DATETIME,
  IN p_vcCouponCode VARCHAR(20))
BEGIN
  INSERT INTO tblHVTSubscribers (intMemberId, mAmount, vcFirstName, vcLastName, vcEmail, vcAddress, vcCity, vcState, vcZip,
                                 intCountry, vcTransactionNo, vcSuccess, vcMessage, dtExpiresOn, vcCouponCode, dtDate)
  VALUES (p_intMemberId, p_mAmount, p_vcFirstName, p_vcLastName, p_vcEmail, p_vcAddress, p_vcCity, p_vcState, p_vcZip,
          p_intCountry, p_vcTransactionNo, p_vcSuccess, p_vcMessage, p_dtExpiresOn, p_vcCouponCode, NOW());
  SET p_intSuccess = LAST_INSERT_ID();
END //
DELIMITER ;

-- ---------------------------------------------------------------- historical valuation guide
-- GetHVTMonths: the months (MONTHNAME 'January', YEAR 2008) that have valuations, oldest first, for the
-- console's choice: @vcYear alone is that year, with @vcToYear the years between (either end open);
-- make, model and the evaluation dates (@dtFrom .. @dtTo, whole days) narrow it when sent.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetHVTMonths(IN p_vcYear VARCHAR(50), IN p_vcToYear VARCHAR(50), IN p_vcMake VARCHAR(50),
  IN p_vcModel VARCHAR(50), IN p_dtFrom DATETIME, IN p_dtTo DATETIME)
BEGIN
  SELECT MONTHNAME(m.dtMonth) AS MONTHNAME, YEAR(m.dtMonth) AS YEAR
    FROM (SELECT DISTINCT CAST(DATE_FORMAT(dtEvalDate, '%Y-%m-01') AS DATE) AS dtMonth
            FROM tblHVT
           WHERE dtEvalDate IS NOT NULL
             AND (p_vcToYear IS NULL AND (p_vcYear IS NULL OR vcYear = p_vcYear)
                  OR p_vcToYear IS NOT NULL AND (p_vcYear IS NULL OR vcYear >= p_vcYear) AND vcYear <= p_vcToYear)
             AND (p_vcMake IS NULL OR vcMake = p_vcMake)
             AND (p_vcModel IS NULL OR vcModel = p_vcModel)
             AND (p_dtFrom IS NULL OR CAST(dtEvalDate AS DATE) >= CAST(p_dtFrom AS DATE))
             AND (p_dtTo IS NULL OR CAST(dtEvalDate AS DATE) <= CAST(p_dtTo AS DATE))) m
   ORDER BY m.dtMonth;
END //
DELIMITER ;

-- GetMonthsForHVT: the months with valuations for historical_valuation.aspx (filters left NULL do not narrow).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMonthsForHVT(IN p_vcYear VARCHAR(50), IN p_vcMake VARCHAR(50), IN p_vcModel VARCHAR(50))
BEGIN
  SELECT MONTHNAME(m.dtMonth) AS MONTHNAME, YEAR(m.dtMonth) AS YEAR
    FROM (SELECT DISTINCT CAST(DATE_FORMAT(dtEvalDate, '%Y-%m-01') AS DATE) AS dtMonth
            FROM tblHVT
           WHERE dtEvalDate IS NOT NULL
             AND (p_vcYear IS NULL OR vcYear = p_vcYear)
             AND (p_vcMake IS NULL OR vcMake = p_vcMake)
             AND (p_vcModel IS NULL OR vcModel = p_vcModel)) m
   ORDER BY m.dtMonth;
END //
DELIMITER ;

-- GetVPHVTMonths: the months with valuations of the vehicles in the member's saved portfolio.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetVPHVTMonths(IN p_intMemberId VARCHAR(50), IN p_vcModel VARCHAR(50), IN p_dtFrom DATETIME, IN p_dtTo DATETIME)
BEGIN
  SELECT MONTHNAME(m.dtMonth) AS MONTHNAME, YEAR(m.dtMonth) AS YEAR
    FROM (SELECT DISTINCT CAST(DATE_FORMAT(dtEvalDate, '%Y-%m-01') AS DATE) AS dtMonth
            FROM ViewtblHVTPorfolio
           WHERE intMemberId = CAST(p_intMemberId AS SIGNED) AND dtEvalDate IS NOT NULL
             AND (p_vcModel IS NULL OR vcModel = p_vcModel)
             AND (p_dtFrom IS NULL OR dtEdate >= CAST(p_dtFrom AS DATE))
             AND (p_dtTo IS NULL OR dtEdate <= CAST(p_dtTo AS DATE))) m
   ORDER BY m.dtMonth;
END //
DELIMITER ;

-- GetHVTDetails: runs the valuation pivot that a page built in SQL Server's dialect, adapted for MariaDB:
--   datename(mm, d)+datename(yy, d)         -> CONCAT(MONTHNAME(d), YEAR(d))   ('January2008', as GetHVTMonths gives)
--   [Good] / [Per]                           -> `Good` / `Per`
--   'Jan2008' = expr  (a select-list alias)  -> expr AS `Jan2008`
--   (SELECT top n ...) / SELECT top n ...    -> (SELECT ... LIMIT n) / SELECT ... LIMIT n
--   '1/31/2008 12:00:00 AM' (C# DateTime)    -> the date itself (STR_TO_DATE), so CAST(dtEdate AS DATETIME) compares with it
DELIMITER //
CREATE OR REPLACE PROCEDURE GetHVTDetails(IN p_strQuery LONGTEXT)
BEGIN
  DECLARE v_sql LONGTEXT DEFAULT p_strQuery;
  SET v_sql = REGEXP_REPLACE(v_sql,
    '(?i)datename\\s*\\(\\s*mm\\s*,\\s*([\\w.]+)\\s*\\)\\s*\\+\\s*datename\\s*\\(\\s*yy\\s*,\\s*([\\w.]+)\\s*\\)',
    'CONCAT(MONTHNAME(\\1),YEAR(\\2))');
  SET v_sql = REGEXP_REPLACE(v_sql, '\\[((?:[^\\]]|\\]\\])*)\\]', '`\\1`');
  SET v_sql = REGEXP_REPLACE(v_sql,
    '(?i)(?<=,|select)(\\s*)''([^'']*)''\\s*=\\s*((?:(?!\\s+from\\b)[^,()'']|''[^'']*''|(\\((?:[^()'']++|''[^'']*''|(?-1))*\\)))+)',
    '\\1\\3 AS `\\2`');
  SET v_sql = REGEXP_REPLACE(v_sql,
    '(?i)\\(\\s*select\\s+top\\s+(\\d+)\\s+((?:[^()'']++|''[^'']*''|(\\((?:[^()'']++|''[^'']*''|(?-1))*\\)))*)\\)',
    '(SELECT \\2 LIMIT \\1)');
  SET v_sql = REGEXP_REPLACE(v_sql, '(?is)^\\s*select\\s+top\\s+(\\d+)\\s+(.*)$', 'SELECT \\2 LIMIT \\1');
  SET v_sql = REGEXP_REPLACE(v_sql, '''(\\d{1,2}/\\d{1,2}/\\d{4} \\d{1,2}:\\d{2}:\\d{2} [AaPp][Mm])''', 'STR_TO_DATE(''\\1'', ''%c/%e/%Y %r'')');
  SET v_sql = REGEXP_REPLACE(v_sql, '''(\\d{1,2}/\\d{1,2}/\\d{4} \\d{1,2}:\\d{2}:\\d{2})''', 'STR_TO_DATE(''\\1'', ''%c/%e/%Y %H:%i:%s'')');
  SET v_sql = REGEXP_REPLACE(v_sql, '''(\\d{1,2}/\\d{1,2}/\\d{4})''', 'STR_TO_DATE(''\\1'', ''%c/%e/%Y'')');
  SET @hvt_sql = v_sql;
  PREPARE hvt_stmt FROM @hvt_sql;
  EXECUTE hvt_stmt;
  DEALLOCATE PREPARE hvt_stmt;
END //
DELIMITER ;

-- HVTPorfolioInsert: saves a vehicle (year, make, model, condition) to the member's valuation portfolio
-- (1 row added); a vehicle already there is not added twice (0). At most 10: the 11th is an error with the
-- pages' own text (through the stand-in every CALL reports a row count, so ExecuteNonQuery never gives the
-- -1 the pages also test for).
DELIMITER //
CREATE OR REPLACE PROCEDURE HVTPorfolioInsert(IN p_intMemberId BIGINT, IN p_vcYear VARCHAR(50), IN p_vcMake VARCHAR(50),
  IN p_vcModel VARCHAR(50), IN p_vcCondition VARCHAR(50), IN p_dtFrom DATETIME, IN p_dtTo DATETIME)
BEGIN
  IF (SELECT COUNT(*) FROM tblHVTPorfolio WHERE intMemberId = p_intMemberId) >= 10 THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'You can add only 10 Vehicles information to your valuation portfolio.';
  ELSE
    INSERT INTO tblHVTPorfolio (intMemberId, vcYear, vcMake, vcModel, vcCondition, dtFrom, dtTo)
    SELECT p_intMemberId, p_vcYear, p_vcMake, p_vcModel, p_vcCondition, p_dtFrom, p_dtTo FROM DUAL
     WHERE NOT EXISTS (SELECT 1 FROM tblHVTPorfolio WHERE intMemberId = p_intMemberId AND vcYear = p_vcYear
                          AND vcMake = p_vcMake AND vcModel = p_vcModel AND vcCondition <=> p_vcCondition);
  END IF;
END //
DELIMITER ;

-- HVTPorfolioDelete: removes the member's saved vehicle (year, make, model, condition); the dates the
-- page sends are the ones it shows, not the ones saved, so they do not narrow it; the _old consoles send
-- no condition (any).
DELIMITER //
CREATE OR REPLACE PROCEDURE HVTPorfolioDelete(IN p_intMemberId BIGINT, IN p_vcYear VARCHAR(50), IN p_vcMake VARCHAR(50),
  IN p_vcModel VARCHAR(50), IN p_vcCondition VARCHAR(50), IN p_dtFrom DATETIME, IN p_dtTo DATETIME)
BEGIN
  DELETE FROM tblHVTPorfolio
   WHERE intMemberId = p_intMemberId AND vcYear = p_vcYear AND vcMake = p_vcMake AND vcModel = p_vcModel
     AND (p_vcCondition IS NULL OR vcCondition = p_vcCondition);
END //
DELIMITER ;

-- HVTHitInsert: counts a member's visit to a valuation page (one row per member and page).
DELIMITER //
CREATE OR REPLACE PROCEDURE HVTHitInsert(IN p_MemberId INT, IN p_CountFor VARCHAR(50), IN p_LastDt DATETIME)
BEGIN
  UPDATE tblHVTHit SET intCount = intCount + 1, LastDt = IFNULL(p_LastDt, NOW())
   WHERE MemberId = p_MemberId AND CountFor = p_CountFor;
  IF ROW_COUNT() = 0 THEN
    INSERT INTO tblHVTHit (MemberId, CountFor, LastDt, intCount) VALUES (p_MemberId, p_CountFor, IFNULL(p_LastDt, NOW()), 1);
  END IF;
END //
DELIMITER ;
