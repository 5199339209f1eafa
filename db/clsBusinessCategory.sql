
-- ---------------------------------------------------------------- business categories admin
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllBusinessCategories()
BEGIN
  SELECT intBusinessId, vcName FROM tblBusinessCategory WHERE intStatus = 1 ORDER BY intBusinessId DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetBusinessCategoryDetails(IN p_intBusinessId INT)
BEGIN
  SELECT intBusinessId, vcName FROM tblBusinessCategory WHERE intBusinessId = p_intBusinessId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE BusinessCategoryInsert(OUT p_intBusinessId INT, IN p_vcName VARCHAR(50))
BEGIN
  INSERT INTO tblBusinessCategory (vcName, intStatus) VALUES (TRIM(p_vcName), 1);
  SET p_intBusinessId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE BusinessCategoryUpdate(IN p_intBusinessId INT, IN p_vcName VARCHAR(50))
BEGIN
  UPDATE tblBusinessCategory SET vcName = TRIM(p_vcName) WHERE intBusinessId = p_intBusinessId;
END //
DELIMITER ;

-- BusinessCategoryDelete: the page sends status 0 (off the lists).
DELIMITER //
CREATE OR REPLACE PROCEDURE BusinessCategoryDelete(IN p_intBusinessId INT, IN p_intStatus INT)
BEGIN
  UPDATE tblBusinessCategory SET intStatus = p_intStatus WHERE intBusinessId = p_intBusinessId;
END //
DELIMITER ;

-- BusinesCategorySelectAll (clsBusinessCategory.BusinessCategorySelectAll): the dropdown list.
DELIMITER //
CREATE OR REPLACE PROCEDURE BusinesCategorySelectAll()
BEGIN
  SELECT intBusinessId, vcName FROM tblBusinessCategory WHERE intStatus = 1 ORDER BY vcName;
END //
DELIMITER ;

-- ---------------------------------------------------------------- dealer portal
-- The dealers listed are active dealers (status 2) whose business profile is on (bCater).
-- GetDealers / GetFeaturedDealers: @vcDealerName part of the company name, @vcBusinesstype the
-- specialty id, @vcState the state name; NULL or '' leaves a filter out.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetDealers(IN p_vcDealerName VARCHAR(50), IN p_vcBusinesstype VARCHAR(50), IN p_vcState VARCHAR(50))
BEGIN
  SELECT m.intMemberId, TRIM(m.cUserType) AS cUserType, b.vcCompanyName, IFNULL(c.vcName, '') AS vcName,
         b.vcCity, b.vcState, b.vcAboutUs, b.vcImage, b.bFeatured
    FROM tblMemberBusiness b
    JOIN tblMember m ON m.intMemberId = b.intMemberId
    LEFT JOIN tblBusinessCategory c ON c.intBusinessId = b.intBusinessId
   WHERE TRIM(m.cUserType) = 'dealer' AND m.intStatus = 2 AND b.bCater = 1
     AND (IFNULL(p_vcDealerName, '') = '' OR b.vcCompanyName LIKE CONCAT('%', p_vcDealerName, '%'))
     AND (IFNULL(p_vcBusinesstype, '') = '' OR CAST(b.intBusinessId AS CHAR) = p_vcBusinesstype)
     AND (IFNULL(p_vcState, '') = '' OR b.vcState = p_vcState)
   ORDER BY b.vcCompanyName;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetFeaturedDealers(IN p_vcDealerName VARCHAR(50), IN p_vcBusinesstype VARCHAR(50), IN p_vcState VARCHAR(50))
BEGIN
  SELECT m.intMemberId, TRIM(m.cUserType) AS cUserType, b.vcCompanyName, IFNULL(c.vcName, '') AS vcName,
         b.vcCity, b.vcState, b.vcAboutUs, b.vcImage, b.bFeatured
    FROM tblMemberBusiness b
    JOIN tblMember m ON m.intMemberId = b.intMemberId
    LEFT JOIN tblBusinessCategory c ON c.intBusinessId = b.intBusinessId
   WHERE TRIM(m.cUserType) = 'dealer' AND m.intStatus = 2 AND b.bCater = 1 AND b.bFeatured = 1
     AND (IFNULL(p_vcDealerName, '') = '' OR b.vcCompanyName LIKE CONCAT('%', p_vcDealerName, '%'))
     AND (IFNULL(p_vcBusinesstype, '') = '' OR CAST(b.intBusinessId AS CHAR) = p_vcBusinesstype)
     AND (IFNULL(p_vcState, '') = '' OR b.vcState = p_vcState)
   ORDER BY b.vcCompanyName;
END //
DELIMITER ;

-- GetSingleFeaturedDealers: one featured dealer, picked at random, for dealers.aspx.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetSingleFeaturedDealers()
BEGIN
  SELECT m.intMemberId, b.vcCompanyName, b.vcCity, b.vcState, b.vcAboutUs, b.vcImage
    FROM tblMemberBusiness b
    JOIN tblMember m ON m.intMemberId = b.intMemberId
   WHERE TRIM(m.cUserType) = 'dealer' AND m.intStatus = 2 AND b.bCater = 1 AND b.bFeatured = 1
   ORDER BY RAND()
   LIMIT 1;
END //
DELIMITER ;

-- GetMembersBuisnessDetails: a member's business profile with the country name (Cname).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMembersBuisnessDetails(IN p_intMemberid INT)
BEGIN
  SELECT b.intMemberId, b.vcCompanyName, b.intBusinessId, b.vcPhone, b.vcFax, b.vcURL, b.vcBEmail, b.vcSAddress,
         b.vcSAddress2, b.vcCity, b.vcState, b.vcZip, b.intCountry, c.CName AS Cname, b.vcAboutUs, b.vcImage,
         b.bCater, b.bFeatured
    FROM tblMemberBusiness b
    LEFT JOIN tblCountry c ON c.intCountry = b.intCountry
   WHERE b.intMemberId = p_intMemberid;
END //
DELIMITER ;

-- GetInventoryImages: the photos of a dealer's active inventory vehicles.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetInventoryImages(IN p_intMemberId INT)
BEGIN
  SELECT a.intMemberId, p.vcImageName, a.intAdTitle, a.vcTitle, p.vcCaption
    FROM tblAdPhoto p
    JOIN tblAdTitle a ON a.intAdTitle = p.intAdTitle
   WHERE a.intMemberId = p_intMemberId AND IFNULL(a.bInventory, 0) = 1 AND a.intStatus = 2 AND p.intStatus = 1
   ORDER BY a.intAdTitle, p.intDefault DESC, p.intAdPhotoId;
END //
DELIMITER ;
