
-- MemberBuisnessInsert (clsMemberBusiness.MemberBusinessInsert): one business profile per member:
-- inserts it or updates the member's row.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberBuisnessInsert(OUT p_intMBuisnessid INT, OUT p_intSuccess INT, IN p_bCater TINYINT,
  IN p_intMemberId INT, IN p_vcCompanyName VARCHAR(50), IN p_intBusinessId INT, IN p_vcPhone VARCHAR(20),
  IN p_vcFax VARCHAR(50), IN p_vcURL VARCHAR(100), IN p_vcBEmail VARCHAR(50), IN p_vcSAddress VARCHAR(50),
  IN p_vcSAddress2 VARCHAR(50), IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20),
  IN p_intCountry INT, IN p_vcAboutUs TEXT, IN p_vcImage VARCHAR(50), IN p_vcMiniSiteName VARCHAR(50))
BEGIN
  SET p_intMBuisnessid = (SELECT MAX(intMBuisnessid) FROM tblMemberBusiness WHERE intMemberId = p_intMemberId);
  IF p_intMBuisnessid IS NULL THEN
    INSERT INTO tblMemberBusiness (intMemberId, bCater, vcCompanyName, intBusinessId, vcPhone, vcFax, vcURL, vcBEmail,
                                   vcSAddress, vcSAddress2, vcCity, vcState, vcZip, intCountry, vcAboutUs, vcImage, vcMiniSiteName)
    VALUES (p_intMemberId, p_bCater, p_vcCompanyName, NULLIF(p_intBusinessId, 0), p_vcPhone, p_vcFax, p_vcURL, p_vcBEmail,
            p_vcSAddress, p_vcSAddress2, p_vcCity, p_vcState, p_vcZip, p_intCountry, p_vcAboutUs, p_vcImage, p_vcMiniSiteName);
    SET p_intMBuisnessid = LAST_INSERT_ID();
  ELSE
    UPDATE tblMemberBusiness
       SET bCater = p_bCater, vcCompanyName = p_vcCompanyName, intBusinessId = NULLIF(p_intBusinessId, 0),
           vcPhone = p_vcPhone, vcFax = p_vcFax, vcURL = p_vcURL, vcBEmail = p_vcBEmail, vcSAddress = p_vcSAddress,
           vcSAddress2 = p_vcSAddress2, vcCity = p_vcCity, vcState = p_vcState, vcZip = p_vcZip,
           intCountry = p_intCountry, vcAboutUs = p_vcAboutUs, vcImage = p_vcImage,
           vcMiniSiteName = IF(IFNULL(p_vcMiniSiteName, '') = '', vcMiniSiteName, p_vcMiniSiteName)
     WHERE intMBuisnessid = p_intMBuisnessid;
  END IF;
  SET p_intSuccess = 1;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE MemberBuisnessSelectByIntMemberId(IN p_intMemberId INT)
BEGIN
  SELECT intMBuisnessid, intMemberId, bCater, vcCompanyName, intBusinessId, vcPhone, vcFax, vcURL, vcBEmail,
         vcSAddress, vcSAddress2, vcCity, vcState, vcZip, intCountry, vcAboutUs, vcImage, vcMiniSiteName, bFeatured
    FROM tblMemberBusiness WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE MemberBuisnessUpadteByIntMemberId(IN p_intMemberId INT, IN p_bCater TINYINT)
BEGIN
  UPDATE tblMemberBusiness SET bCater = p_bCater WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

-- ---------------------------------------------------------------- business profile saved from the admin
-- MemberBuisnessInsertWithFeatured: as MemberBuisnessInsert, with the featured flag.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberBuisnessInsertWithFeatured(OUT p_intMBuisnessid INT, OUT p_intSuccess INT, IN p_bCater TINYINT,
  IN p_intMemberId INT, IN p_vcCompanyName VARCHAR(50), IN p_intBusinessId INT, IN p_vcPhone VARCHAR(20),
  IN p_vcFax VARCHAR(50), IN p_vcURL VARCHAR(100), IN p_vcBEmail VARCHAR(50), IN p_vcSAddress VARCHAR(50),
  IN p_vcSAddress2 VARCHAR(50), IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20),
  IN p_intCountry INT, IN p_vcAboutUs TEXT, IN p_vcImage VARCHAR(50), IN p_vcMiniSiteName VARCHAR(50), IN p_bFeatured TINYINT)
BEGIN
  CALL MemberBuisnessInsert(p_intMBuisnessid, p_intSuccess, p_bCater, p_intMemberId, p_vcCompanyName, p_intBusinessId,
                            p_vcPhone, p_vcFax, p_vcURL, p_vcBEmail, p_vcSAddress, p_vcSAddress2, p_vcCity, p_vcState,
                            p_vcZip, p_intCountry, p_vcAboutUs, p_vcImage, p_vcMiniSiteName);
  UPDATE tblMemberBusiness SET bFeatured = IFNULL(p_bFeatured, 0) WHERE intMBuisnessid = p_intMBuisnessid;
END //
DELIMITER ;

-- ---------------------------------------------------------------- dealers
-- MemberBuisnessFeatured: a paid dealer's business is featured; a dealer who has no business
-- profile yet gets an empty one in the dealer's country (the pages bind the State list from it),
-- filled in later by MemberBuisnessInsert.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberBuisnessFeatured(IN p_intMemberId INT, IN p_bFeatured TINYINT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblMemberBusiness WHERE intMemberId = p_intMemberId) THEN
    UPDATE tblMemberBusiness SET bFeatured = IFNULL(p_bFeatured, 0) WHERE intMemberId = p_intMemberId;
  ELSE
    INSERT INTO tblMemberBusiness (intMemberId, bCater, bFeatured, intCountry)
      VALUES (p_intMemberId, 0, IFNULL(p_bFeatured, 0),
              IFNULL((SELECT intCountry FROM tblMember WHERE intMemberId = p_intMemberId), 233));
  END IF;
END //
DELIMITER ;
