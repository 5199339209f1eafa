
-- ---------------------------------------------------------------- valuation data (HVT)
-- HVTInsert: @dtEvalDate comes as text (VarChar(50) holding a C# DateTime): US "M/d/yyyy h:mm:ss AM",
-- 24-hour "M/d/yyyy H:mm:ss" or ISO.
DELIMITER //
CREATE OR REPLACE PROCEDURE HVTInsert(IN p_dtEvalDate VARCHAR(50), IN p_vcYear VARCHAR(50), IN p_vcMake VARCHAR(50),
  IN p_vcModel VARCHAR(50), IN p_vcExcellent VARCHAR(50), IN p_vcGood VARCHAR(50), IN p_vcFair VARCHAR(50))
BEGIN
  DECLARE v_date DATETIME DEFAULT COALESCE(STR_TO_DATE(p_dtEvalDate, '%c/%e/%Y %l:%i:%s %p'),
    STR_TO_DATE(p_dtEvalDate, '%c/%e/%Y %H:%i:%s'), STR_TO_DATE(p_dtEvalDate, '%Y-%m-%d %H:%i:%s'),
    STR_TO_DATE(p_dtEvalDate, '%c/%e/%Y'), STR_TO_DATE(p_dtEvalDate, '%Y-%m-%d'));
  IF v_date IS NULL THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Invalid evaluation date';
  END IF;
  INSERT INTO tblHVT (dtEvalDate, vcYear, vcMake, vcModel, vcExcellent, vcGood, vcFair)
  VALUES (v_date, p_vcYear, p_vcMake, p_vcModel, p_vcExcellent, p_vcGood, p_vcFair);
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE AdminHVTManagementDelete(IN p_intID BIGINT)
BEGIN
  DELETE FROM tblHVT WHERE intID = p_intID;
END //
DELIMITER ;

-- AdminHVTManagement: a filter the page leaves out arrives NULL and does not narrow the list.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminHVTManagement(IN p_vcYear VARCHAR(50), IN p_vcMake VARCHAR(50), IN p_vcModel VARCHAR(50))
BEGIN
  SELECT intID, dtEvalDate, vcYear, vcMake, vcModel, vcExcellent, vcGood, vcFair
    FROM tblHVT
   WHERE (p_vcYear IS NULL OR vcYear = p_vcYear)
     AND (p_vcMake IS NULL OR vcMake = p_vcMake)
     AND (p_vcModel IS NULL OR vcModel = p_vcModel)
   ORDER BY dtEvalDate DESC, vcMake, vcModel, vcYear;
END //
DELIMITER ;

-- ---------------------------------------------------------------- dealer referrals
-- Referral counters per referring member: unpaid tblRefferal rows (RefferalPayOut marks them paid);
-- intAmount = 20 per referred ad or sign-up (as dealers_refferal_layout counts it).
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminMembersSearchWithRefferal(IN p_vcKeyWord VARCHAR(25), IN p_cUserType VARCHAR(10))
BEGIN
  SELECT m.intMemberId, m.vcUsername, m.vcFirstName, m.vcLastName, m.vcEmail, TRIM(m.cUserType) AS cUserType,
         CAST(IFNULL(SUM(CASE WHEN r.bPaid = 0 AND r.intAd = 1 THEN 1 ELSE 0 END), 0) AS SIGNED) AS intAd,
         CAST(IFNULL(SUM(CASE WHEN r.bPaid = 0 AND r.intSignUp = 1 THEN 1 ELSE 0 END), 0) AS SIGNED) AS intSignUp,
         CAST(IFNULL(SUM(CASE WHEN r.bPaid = 0 AND r.intHVT = 1 THEN 1 ELSE 0 END), 0) AS SIGNED) AS intHvt,
         CAST(IFNULL(SUM(CASE WHEN r.bPaid = 0 THEN 1 ELSE 0 END), 0) AS SIGNED) AS intTotal,
         CAST(IFNULL(SUM(CASE WHEN r.bPaid = 0 AND (r.intAd = 1 OR r.intSignUp = 1) THEN 20 ELSE 0 END), 0) AS SIGNED) AS intAmount
    FROM tblMember m
    JOIN tblRefferal r ON r.intMemberId = m.intMemberId AND r.intClubId IS NULL AND r.vcCouponCode IS NULL
   WHERE (p_vcKeyWord IS NULL OR m.vcUsername LIKE CONCAT('%', p_vcKeyWord, '%')
          OR m.vcFirstName LIKE CONCAT('%', p_vcKeyWord, '%') OR m.vcLastName LIKE CONCAT('%', p_vcKeyWord, '%')
          OR m.vcEmail LIKE CONCAT('%', p_vcKeyWord, '%'))
     AND (p_cUserType IS NULL OR TRIM(m.cUserType) = TRIM(p_cUserType))
   GROUP BY m.intMemberId, m.vcUsername, m.vcFirstName, m.vcLastName, m.vcEmail, m.cUserType
   ORDER BY MAX(r.dtDate) DESC, m.intMemberId DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetPayoutDate()
BEGIN
  SELECT dtNextPayoutDate FROM tblPayoutDate ORDER BY intPayoutId DESC LIMIT 1;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE InsertUpdatePayoutDate(IN p_dtPayoutDate DATETIME)
BEGIN
  IF EXISTS (SELECT 1 FROM tblPayoutDate) THEN
    UPDATE tblPayoutDate SET dtNextPayoutDate = p_dtPayoutDate;
  ELSE
    INSERT INTO tblPayoutDate (dtNextPayoutDate) VALUES (p_dtPayoutDate);
  END IF;
END //
DELIMITER ;

-- ---------------------------------------------------------------- testimonials
DELIMITER //
CREATE OR REPLACE PROCEDURE TestimonialInsert(IN p_vcDescription VARCHAR(500), IN p_vcName VARCHAR(100),
  IN p_dtPost DATETIME, IN p_vcLocation VARCHAR(50))
BEGIN
  INSERT INTO tblTestimonial (vcDescription, vcName, dtPost, vcLocation)
  VALUES (p_vcDescription, p_vcName, p_dtPost, p_vcLocation);
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetTestimonials()
BEGIN
  SELECT intTestmonialid, vcName, vcLocation, dtPost, vcDescription
    FROM tblTestimonial
   ORDER BY dtPost DESC, intTestmonialid DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetTestimonialDetails(IN p_intTestmonialid INT)
BEGIN
  SELECT intTestmonialid, vcName, vcLocation, dtPost, vcDescription
    FROM tblTestimonial WHERE intTestmonialid = p_intTestmonialid;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateTestimonial(IN p_intTestmonialid INT, IN p_vcDescription VARCHAR(500),
  IN p_vcName VARCHAR(100), IN p_dtPost DATETIME, IN p_vcLocation VARCHAR(50))
BEGIN
  UPDATE tblTestimonial
     SET vcDescription = p_vcDescription, vcName = p_vcName, dtPost = p_dtPost, vcLocation = p_vcLocation
   WHERE intTestmonialid = p_intTestmonialid;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteTestimonial(IN p_intTestmonialid INT)
BEGIN
  DELETE FROM tblTestimonial WHERE intTestmonialid = p_intTestmonialid;
END //
DELIMITER ;

-- ---------------------------------------------------------------- bug reports
-- Status as bugreport_list shows it: 1 = open (listed by default, with the close button),
-- 2 = closed (UpdateBug).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetBugReportDetails(IN p_intBugReport INT)
BEGIN
  SELECT intBugReport, vcName, vcEmail, vcDescription, intStatus, dtDate
    FROM tblBugReport WHERE intBugReport = p_intBugReport;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateBug(IN p_intBugReport INT)
BEGIN
  UPDATE tblBugReport SET intStatus = 2 WHERE intBugReport = p_intBugReport;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteBug(IN p_intBugReport INT)
BEGIN
  DELETE FROM tblBugReport WHERE intBugReport = p_intBugReport;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllBugReports(IN p_intStatus INT)
BEGIN
  SELECT intBugReport, intStatus, vcName, vcEmail, vcDescription, dtDate
    FROM tblBugReport
   WHERE intStatus = p_intStatus
   ORDER BY dtDate DESC, intBugReport DESC;
END //
DELIMITER ;

-- ---------------------------------------------------------------- newsletters
-- NewsSelectAll: the subscribers the home page's sign-up stored (NewsLetterSignUpInsert).
DELIMITER //
CREATE OR REPLACE PROCEDURE NewsSelectAll()
BEGIN
  SELECT MIN(intSignUpId) AS intSignUpId, vcEmail
    FROM tblNewsLetterSignUp
   WHERE intStatus = 1
   GROUP BY vcEmail
   ORDER BY vcEmail;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetNewsletter()
BEGIN
  SELECT vcTitle, vcDescription FROM tblNewsletter ORDER BY intNewsletterId DESC LIMIT 1;
END //
DELIMITER ;

-- ---------------------------------------------------------------- reports
-- ReportGoogleBase: the active (status 2) ads of one type, for a Google Base feed.
DELIMITER //
CREATE OR REPLACE PROCEDURE ReportGoogleBase(IN p_intAdType INT)
BEGIN
  SELECT a.intAdTitle AS id, a.vcTitle AS title, a.vcDescription AS description, a.mPrice AS price,
         a.vcYear AS year, IFNULL(b.vcMake, a.vcMake) AS make, IFNULL(c.vcModel, a.vcModel) AS model,
         a.vcPartName AS part, e.vcCategory AS category,
         CONCAT(IFNULL(a.vcCity, ''), IF(IFNULL(a.vcState, '') = '', '', CONCAT(', ', a.vcState))) AS location,
         a.exDate AS expiration_date
    FROM tblAdTitle a
    LEFT JOIN tblMake b ON b.intMake = a.intMake
    LEFT JOIN tblModel c ON c.intModel = a.intModel
    LEFT JOIN tblCategory e ON e.intCategoryID = a.intCategoryID
   WHERE a.intAdType = p_intAdType AND a.intStatus = 2 AND IFNULL(a.bInventory, 0) = 0
   ORDER BY a.intAdTitle;
END //
DELIMITER ;

-- PasswordHash: what tblAdmin and tblMember keep of a password: the salt, '$' and the SHA-256 of salt and password.
DELIMITER //
CREATE OR REPLACE FUNCTION PasswordHash(p_vcSalt VARCHAR(16), p_vcPassword VARCHAR(12)) RETURNS VARCHAR(81) DETERMINISTIC
  RETURN CONCAT(p_vcSalt, '$', SHA2(CONCAT(p_vcSalt, p_vcPassword), 256));
//
DELIMITER ;

-- AdminLogin: intSuccess 1 and the admin's id when the user name and password match, else 0.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminLogin(IN p_vcUsername VARCHAR(20), IN p_vcPassword VARCHAR(12), OUT p_intAdmin INT, OUT p_intSuccess INT)
BEGIN
  SET p_intAdmin = (SELECT intAdmin FROM tblAdmin WHERE vcUsername = p_vcUsername
                       AND BINARY vcPassword = PasswordHash(SUBSTRING_INDEX(vcPassword, '$', 1), p_vcPassword) AND intStatus = 1 LIMIT 1);
  SET p_intSuccess = IF(p_intAdmin IS NULL, 0, 1);
END //
DELIMITER ;

-- ---------------------------------------------------------------- admins
-- GetAdminList: the admin accounts, newest first (admin_list: Cells[0] = intAdmin).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAdminList()
BEGIN
  SELECT intAdmin, vcUsername, vcEmail FROM tblAdmin WHERE intStatus = 1 ORDER BY intAdmin DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAdminDetails(IN p_intAdmin INT)
BEGIN
  -- the password is kept only as a hash: vcPassword is NULL, and edit_admin then passes '' to keep it
  SELECT intAdmin, vcUsername, NULL AS vcPassword, vcEmail FROM tblAdmin WHERE intAdmin = p_intAdmin;
END //
DELIMITER ;

-- AdminInsert: intSuccess 1 added, 2 user name taken, 3 e-mail taken.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminInsert(IN p_vcUsername VARCHAR(20), IN p_vcPassword VARCHAR(12), IN p_vcEmail VARCHAR(50),
  OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblAdmin WHERE vcUsername = TRIM(p_vcUsername)) THEN
    SET p_intSuccess = 2;
  ELSEIF EXISTS (SELECT 1 FROM tblAdmin WHERE vcEmail = TRIM(p_vcEmail)) THEN
    SET p_intSuccess = 3;
  ELSE
    INSERT INTO tblAdmin (vcUsername, vcPassword, vcEmail, intStatus)
    VALUES (TRIM(p_vcUsername), PasswordHash(HEX(RANDOM_BYTES(8)), p_vcPassword), TRIM(p_vcEmail), 1);
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

-- AdminUpdate: intSuccess 1 saved, 2 user name taken by another admin; an empty password keeps the old one.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminUpdate(IN p_intAdmin INT, IN p_vcUsername VARCHAR(20), IN p_vcPassword VARCHAR(12),
  IN p_vcEmail VARCHAR(50), OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblAdmin WHERE vcUsername = TRIM(p_vcUsername) AND intAdmin <> p_intAdmin) THEN
    SET p_intSuccess = 2;
  ELSE
    UPDATE tblAdmin SET vcUsername = TRIM(p_vcUsername), vcEmail = TRIM(p_vcEmail),
           vcPassword = IF(p_vcPassword = '', vcPassword, PasswordHash(HEX(RANDOM_BYTES(8)), p_vcPassword))
     WHERE intAdmin = p_intAdmin;
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteAdmin(IN p_intAdmin INT)
BEGIN
  DELETE FROM tblAdmin WHERE intAdmin = p_intAdmin;
END //
DELIMITER ;

-- AdminForgotPassword: when user name and e-mail belong to one admin, intSuccess 1 and a new password,
-- which replaces the admin's old one.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminForgotPassword(IN p_vcEmail VARCHAR(50), IN p_vcUserName VARCHAR(20),
  OUT p_vcPassword VARCHAR(12), OUT p_intSuccess INT)
BEGIN
  DECLARE v_intAdmin INT DEFAULT (SELECT intAdmin FROM tblAdmin
                       WHERE vcUsername = TRIM(p_vcUserName) AND vcEmail = TRIM(p_vcEmail) AND intStatus = 1 LIMIT 1);
  SET p_vcPassword = IF(v_intAdmin IS NULL, NULL, LOWER(HEX(RANDOM_BYTES(6))));
  UPDATE tblAdmin SET vcPassword = PasswordHash(HEX(RANDOM_BYTES(8)), p_vcPassword) WHERE intAdmin = v_intAdmin;
  SET p_intSuccess = IF(v_intAdmin IS NULL, 0, 1);
END //
DELIMITER ;

-- ---------------------------------------------------------------- makes and models
-- GetMakes / GetModels: the admin grids, newest first (Cells[0] = the id).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMakes()
BEGIN
  SELECT intMake, vcMake FROM tblMake WHERE intStatus = 1 ORDER BY intMake DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetMakeDetails(IN p_intMake INT)
BEGIN
  SELECT intMake, vcMake FROM tblMake WHERE intMake = p_intMake;
END //
DELIMITER ;

-- MakeInsert: intSuccess 1 added, 2 a make of that name exists.
DELIMITER //
CREATE OR REPLACE PROCEDURE MakeInsert(IN p_vcMake VARCHAR(50), OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblMake WHERE vcMake = TRIM(p_vcMake) AND intStatus = 1) THEN
    SET p_intSuccess = 2;
  ELSE
    INSERT INTO tblMake (vcMake, intStatus) VALUES (TRIM(p_vcMake), 1);
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateMakeDetails(IN p_intMake INT, IN p_vcMake VARCHAR(50))
BEGIN
  UPDATE tblMake SET vcMake = TRIM(p_vcMake) WHERE intMake = p_intMake;
END //
DELIMITER ;

-- DeleteMake / DeleteModel: taken off the lists (status 0); ads keep their ids.
DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteMake(IN p_intMake INT)
BEGIN
  UPDATE tblMake SET intStatus = 0 WHERE intMake = p_intMake;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetModels()
BEGIN
  SELECT mo.intModel, mo.intMake, mk.vcMake, mo.vcModel
    FROM tblModel mo LEFT JOIN tblMake mk ON mk.intMake = mo.intMake
   WHERE mo.intStatus = 1 ORDER BY mo.intModel DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetModelDetails(IN p_intModel INT)
BEGIN
  SELECT mo.intModel, mo.intMake, mk.vcMake, mo.vcModel
    FROM tblModel mo LEFT JOIN tblMake mk ON mk.intMake = mo.intMake
   WHERE mo.intModel = p_intModel;
END //
DELIMITER ;

-- ModelInsert: intSuccess 1 added, 2 a model of that name exists (for any make, as add_model says).
DELIMITER //
CREATE OR REPLACE PROCEDURE ModelInsert(IN p_intMake INT, IN p_vcModel VARCHAR(50), OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblModel WHERE vcModel = TRIM(p_vcModel) AND intStatus = 1) THEN
    SET p_intSuccess = 2;
  ELSE
    INSERT INTO tblModel (intMake, vcModel, intStatus) VALUES (p_intMake, TRIM(p_vcModel), 1);
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateModelDetails(IN p_intModel INT, IN p_intMake INT, IN p_vcModel VARCHAR(50))
BEGIN
  UPDATE tblModel SET intMake = p_intMake, vcModel = TRIM(p_vcModel) WHERE intModel = p_intModel;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteModel(IN p_intModel INT)
BEGIN
  UPDATE tblModel SET intStatus = 0 WHERE intModel = p_intModel;
END //
DELIMITER ;

-- ---------------------------------------------------------------- members and dealers admin
-- AdminMembersSearch: members (cUserType 'member') or dealers ('dealer') not deleted whose user
-- name, names or e-mail hold the keyword (all of them when it is NULL); the columns of GetAllMembers.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdminMembersSearch(IN p_vcKeyWord VARCHAR(25), IN p_cUserType VARCHAR(10))
BEGIN
  SELECT m.*, TRIM(m.cUserType) AS vcUserType, p.vcPlanName
    FROM tblMember m
    LEFT JOIN tblPlan p ON p.intPlanType = m.intPlanType
   WHERE (p_cUserType IS NULL OR TRIM(m.cUserType) = TRIM(p_cUserType)) AND m.intStatus <> 3
     AND (p_vcKeyWord IS NULL OR m.vcUsername LIKE CONCAT('%', p_vcKeyWord, '%')
          OR m.vcFirstName LIKE CONCAT('%', p_vcKeyWord, '%') OR m.vcLastName LIKE CONCAT('%', p_vcKeyWord, '%')
          OR m.vcEmail LIKE CONCAT('%', p_vcKeyWord, '%'))
   ORDER BY m.vcUsername;
END //
DELIMITER ;
