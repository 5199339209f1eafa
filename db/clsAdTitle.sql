
DELIMITER //
CREATE OR REPLACE PROCEDURE GetFeaturedAds()
BEGIN
  -- Active featured ads (not dealer inventory) with their default (else first) photo;
  -- the photo lives in AdImages/<intMemberId>/<vcImageName>.
  SELECT a.intAdTitle, a.intMemberId, a.vcTitle, p.vcImageName
    FROM tblAdTitle a
    JOIN tblAdPhoto p ON p.intAdPhotoId = (SELECT p2.intAdPhotoId FROM tblAdPhoto p2
                                            WHERE p2.intAdTitle = a.intAdTitle AND p2.intStatus = 1
                                            ORDER BY p2.intDefault DESC, p2.intAdPhotoId LIMIT 1)
   WHERE a.bFeatured = 1 AND a.intStatus = 2 AND IFNULL(a.bInventory, 0) = 0
   ORDER BY a.dtDate DESC, a.intAdTitle DESC;
END //
DELIMITER ;

-- ---------------------------------------------------------------- ads posted and kept by the admin
-- AdTitleInsertFromAdmin: intSuccess 1 and the new id on success.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleInsertFromAdmin(OUT p_intSuccess INT, OUT p_intAdTitle INT, IN p_intMemberId INT,
  IN p_bInventory TINYINT, IN p_vcTitle VARCHAR(50), IN p_mPrice DECIMAL(18,2), IN p_vcStockNumber VARCHAR(50),
  IN p_bAuction TINYINT, IN p_vcYear VARCHAR(10), IN p_intMake INT, IN p_vcMake VARCHAR(50), IN p_intModel INT,
  IN p_vcModel VARCHAR(50), IN p_intCategoryID INT, IN p_vcEngine VARCHAR(50), IN p_vcTransmission VARCHAR(50),
  IN p_vcInteriorColor VARCHAR(50), IN p_vcExteriorColor VARCHAR(50), IN p_vcMileage VARCHAR(50),
  IN p_vcPartName VARCHAR(50), IN p_vcDescription TEXT, IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50),
  IN p_vcName VARCHAR(50), IN p_vcPhone VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_exDate DATETIME,
  IN p_intAdPlan INT, IN p_intAdType INT, IN p_intStatus INT)
BEGIN
  INSERT INTO tblAdTitle (intMemberId, bInventory, vcTitle, mPrice, vcStockNumber, bAuction, vcYear, intMake, vcMake,
    intModel, vcModel, intCategoryID, vcEngine, vcTransmission, vcInteriorColor, vcExteriorColor, vcMileage,
    vcPartName, vcDescription, vcCity, vcState, vcName, vcPhone, vcEmail, exDate, intAdPlan, mPlanAmount,
    intAdType, intStatus, dtDate)
  VALUES (p_intMemberId, IFNULL(p_bInventory, 0), p_vcTitle, p_mPrice, p_vcStockNumber, IFNULL(p_bAuction, 0), p_vcYear,
    p_intMake, p_vcMake, p_intModel, p_vcModel, p_intCategoryID, p_vcEngine, p_vcTransmission, p_vcInteriorColor,
    p_vcExteriorColor, p_vcMileage, p_vcPartName, p_vcDescription, p_vcCity, p_vcState, p_vcName, p_vcPhone,
    p_vcEmail, p_exDate, p_intAdPlan, (SELECT mPrice FROM tblAdPlan WHERE intAdPlan = p_intAdPlan),
    p_intAdType, IFNULL(p_intStatus, 1), NOW());
  SET p_intAdTitle = LAST_INSERT_ID();
  SET p_intSuccess = 1;
END //
DELIMITER ;

-- AdTitleSelectByAdId: the ad's own columns (the edit pages read them by name).
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleSelectByAdId(IN p_intAdTitle INT)
BEGIN
  SELECT a.* FROM tblAdTitle a WHERE a.intAdTitle = p_intAdTitle;
END //
DELIMITER ;

-- AdTitleSelectDifByAdId: the ad with its names looked up: vcMake1/vcModel1 from tblMake/tblModel,
-- vcMake2/vcModel2 the typed text (NULL when empty), the category, the poster and the dealer's company,
-- vcImageName the ad's default (else first) photo.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleSelectDifByAdId(IN p_intAdTitle INT)
BEGIN
  SELECT a.*, b.vcMake AS vcMake1, NULLIF(TRIM(a.vcMake), '') AS vcMake2,
         (SELECT p.vcImageName FROM tblAdPhoto p WHERE p.intAdTitle = a.intAdTitle AND p.intStatus = 1
           ORDER BY p.intDefault DESC, p.intAdPhotoId LIMIT 1) AS vcImageName,
         c.vcModel AS vcModel1, NULLIF(TRIM(a.vcModel), '') AS vcModel2,
         e.vcCategory, m.vcUsername, m.vcUsername AS vcUserName, m.vcEmail AS vcMEmail,
         TRIM(m.cUserType) AS cUserType, m.intPlanType,
         (SELECT mb.vcCompanyName FROM tblMemberBusiness mb WHERE mb.intMemberId = a.intMemberId
           ORDER BY mb.intMBuisnessid LIMIT 1) AS vcCompanyName
    FROM tblAdTitle a
    LEFT JOIN tblMake b ON b.intMake = a.intMake
    LEFT JOIN tblModel c ON c.intModel = a.intModel
    LEFT JOIN tblCategory e ON e.intCategoryID = a.intCategoryID
    LEFT JOIN tblMember m ON m.intMemberId = a.intMemberId
   WHERE a.intAdTitle = p_intAdTitle;
END //
DELIMITER ;

-- AdTitleUpdateByAdId: intSuccess 1 when the ad was found.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleUpdateByAdId(OUT p_intSuccess INT, IN p_bInventory TINYINT, IN p_vcStockNumber VARCHAR(50),
  IN p_bAuction TINYINT, IN p_intAdTitle INT, IN p_vcTitle VARCHAR(50), IN p_mPrice DECIMAL(18,2), IN p_vcYear VARCHAR(10),
  IN p_intMake INT, IN p_vcMake VARCHAR(50), IN p_intModel INT, IN p_vcModel VARCHAR(50), IN p_intCategoryID INT,
  IN p_vcEngine VARCHAR(50), IN p_vcTransmission VARCHAR(50), IN p_vcInteriorColor VARCHAR(50),
  IN p_vcExteriorColor VARCHAR(50), IN p_vcMileage VARCHAR(50), IN p_vcPartName VARCHAR(50), IN p_vcDescription TEXT,
  IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcName VARCHAR(50), IN p_vcPhone VARCHAR(50),
  IN p_vcEmail VARCHAR(50), IN p_exDate DATETIME)
BEGIN
  UPDATE tblAdTitle
     SET bInventory = IFNULL(p_bInventory, bInventory), vcStockNumber = p_vcStockNumber, bAuction = IFNULL(p_bAuction, bAuction),
         vcTitle = p_vcTitle, mPrice = p_mPrice, vcYear = p_vcYear, intMake = p_intMake, vcMake = p_vcMake,
         intModel = p_intModel, vcModel = p_vcModel, intCategoryID = p_intCategoryID, vcEngine = p_vcEngine,
         vcTransmission = p_vcTransmission, vcInteriorColor = p_vcInteriorColor, vcExteriorColor = p_vcExteriorColor,
         vcMileage = p_vcMileage, vcPartName = p_vcPartName, vcDescription = p_vcDescription, vcCity = p_vcCity,
         vcState = p_vcState, vcName = p_vcName, vcPhone = p_vcPhone, vcEmail = p_vcEmail,
         exDate = IFNULL(p_exDate, exDate), dtModified = NOW()
   WHERE intAdTitle = p_intAdTitle;
  SET p_intSuccess = IF(ROW_COUNT() > 0 OR EXISTS (SELECT 1 FROM tblAdTitle WHERE intAdTitle = p_intAdTitle), 1, 0);
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleFeatured(IN p_intAdTitle INT, IN p_bFeatured TINYINT)
BEGIN
  UPDATE tblAdTitle SET bFeatured = IFNULL(p_bFeatured, 0) WHERE intAdTitle = p_intAdTitle;
END //
DELIMITER ;

-- GetAllAds: one member's ads (not dealer inventory, not deleted), as the admin's ads list shows them.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllAds(IN p_intMemberId INT)
BEGIN
  SELECT a.bFeatured, a.intAdType, a.mPrice, a.vcTitle, a.exDate, a.intAdTitle, a.intAdPlan, a.intMemberId,
         a.intStatus, a.vcYear, IFNULL(b.vcMake, a.vcMake) AS vcMake, IFNULL(c.vcModel, a.vcModel) AS vcModel, a.dtDate
    FROM tblAdTitle a
    LEFT JOIN tblMake b ON b.intMake = a.intMake
    LEFT JOIN tblModel c ON c.intModel = a.intModel
   WHERE a.intMemberId = p_intMemberId AND IFNULL(a.bInventory, 0) = 0 AND a.intStatus <> 3
   ORDER BY a.dtDate DESC, a.intAdTitle DESC;
END //
DELIMITER ;

-- ---------------------------------------------------------------- ad photos
DELIMITER //
CREATE OR REPLACE PROCEDURE AdPhotoInsert(IN p_intAdTitle INT, IN p_vcImageName VARCHAR(50), IN p_vcCaption VARCHAR(50))
BEGIN
  INSERT INTO tblAdPhoto (intAdTitle, vcImageName, vcCaption) VALUES (p_intAdTitle, p_vcImageName, p_vcCaption);
END //
DELIMITER ;

-- AdPhotoSelectAllByIntAdTitle: column order matters (members_edit_ads_photos reads Rows[i][0] id,
-- [2] image name, [3] caption).
DELIMITER //
CREATE OR REPLACE PROCEDURE AdPhotoSelectAllByIntAdTitle(IN p_intAdTitle INT)
BEGIN
  SELECT intAdPhotoId, intAdTitle, vcImageName, vcCaption, intDefault
    FROM tblAdPhoto
   WHERE intAdTitle = p_intAdTitle AND intStatus = 1
   ORDER BY intAdPhotoId;
END //
DELIMITER ;

-- AdPhotoUpdate: an empty image name (the photo's Remove box) removes the photo.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdPhotoUpdate(IN p_intAdPhotoId INT, IN p_vcImageName VARCHAR(50), IN p_vcCaption VARCHAR(50))
BEGIN
  IF IFNULL(p_vcImageName, '') = '' THEN
    DELETE FROM tblAdPhoto WHERE intAdPhotoId = p_intAdPhotoId;
  ELSE
    UPDATE tblAdPhoto SET vcImageName = p_vcImageName, vcCaption = p_vcCaption WHERE intAdPhotoId = p_intAdPhotoId;
  END IF;
END //
DELIMITER ;

-- ---------------------------------------------------------------- ad expiry dates
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAdsExpDate(IN p_intAdId INT)
BEGIN
  SELECT intAdTitle, exDate FROM tblAdTitle WHERE intAdTitle = p_intAdId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateExpDateAd(IN p_intAdid INT, IN p_dtExpDate DATETIME)
BEGIN
  UPDATE tblAdTitle SET exDate = p_dtExpDate, dtModified = NOW() WHERE intAdTitle = p_intAdid;
END //
DELIMITER ;

-- GetAllAdPlans: Rows[0] is plan 3 (1 photo) and Rows[2] plan 1 (24 photos); valbeVo/post_ad_plan.aspx
-- shows lblCost3 (plan 3) beside ibtnType1, which posts plan 3, and lblCost1 (plan 1) beside ibtnType3.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllAdPlans()
BEGIN
  -- DESC: post_ad_select_plan and post_ad_plan read Rows[0] into lblCost3 and Rows[2] into lblCost1.
  SELECT intAdPlan, mPrice, vcName, intPhotos, intDays FROM tblAdPlan WHERE intStatus = 1 ORDER BY intAdPlan DESC;
END //
DELIMITER ;

-- ---------------------------------------------------------------- reports
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAdHitReport()
BEGIN
  SELECT a.intAdTitle, a.vcTitle, m.vcUsername, CAST(COUNT(h.intAdHitId) AS SIGNED) AS intHits,
         MAX(h.dtHitDate) AS dtLastHit, a.exDate
    FROM tblAdTitle a
    LEFT JOIN tblAdHit h ON h.intAdTitle = a.intAdTitle
    LEFT JOIN tblMember m ON m.intMemberId = a.intMemberId
   WHERE a.intStatus <> 3 AND IFNULL(a.bInventory, 0) = 0
   GROUP BY a.intAdTitle, a.vcTitle, m.vcUsername, a.exDate
   ORDER BY intHits DESC, a.intAdTitle DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllClubDetails()
BEGIN
  SELECT intClub, vcClub, vcFirstName, vcLastName, vcEmail, vcPhone, vcStreet1, vcCity, vcState, vcZip,
         vcWebsite, vcReferralCode, intStatus, dtCreated
    FROM tblClub
   ORDER BY vcClub;
END //
DELIMITER ;

-- GetHVTExpire: valuation subscriptions expired or expiring within 30 days.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetHVTExpire()
BEGIN
  SELECT m.vcUsername, s.vcFirstName, s.vcLastName, s.vcEmail, s.dtDate, s.dtExpiresOn
    FROM tblHVTSubscribers s
    LEFT JOIN tblMember m ON m.intMemberId = s.intMemberId
   WHERE s.dtExpiresOn <= DATE_ADD(NOW(), INTERVAL 30 DAY)
   ORDER BY s.dtExpiresOn;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetHVTHitReport()
BEGIN
  SELECT m.vcUsername, h.CountFor, h.intCount, h.LastDt
    FROM tblHVTHit h
    LEFT JOIN tblMember m ON m.intMemberId = h.MemberId
   ORDER BY h.LastDt DESC;
END //
DELIMITER ;

-- GetSavedSearchEmail: saved-search alert mails sent between the two dates.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetSavedSearchEmail(IN p_dtFrmDate DATETIME, IN p_dtToDate DATETIME)
BEGIN
  SELECT m.vcUsername, m.vcEmail, s.vcName AS vcSearchName, s.dtLastAlert
    FROM tblSavedSearch s
    JOIN tblMember m ON m.intMemberId = s.intMemberId
   WHERE s.dtLastAlert BETWEEN p_dtFrmDate AND p_dtToDate
   ORDER BY s.dtLastAlert DESC;
END //
DELIMITER ;

-- GetAllAdsByExpDate: member 0 means every member; the dates are the text typed on the page
-- (M/D/YYYY or YYYY-MM-DD); an empty bound does not narrow the list.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllAdsByExpDate(IN p_intMemberId INT, IN p_dtFrmExpire VARCHAR(10), IN p_dtToExpire VARCHAR(10))
BEGIN
  DECLARE v_from DATE DEFAULT COALESCE(STR_TO_DATE(p_dtFrmExpire, '%c/%e/%Y'), STR_TO_DATE(p_dtFrmExpire, '%Y-%m-%d'));
  DECLARE v_to DATE DEFAULT COALESCE(STR_TO_DATE(p_dtToExpire, '%c/%e/%Y'), STR_TO_DATE(p_dtToExpire, '%Y-%m-%d'));
  SELECT m.vcUsername, a.intAdTitle, a.vcTitle, a.vcYear, IFNULL(b.vcMake, a.vcMake) AS vcMake,
         IFNULL(c.vcModel, a.vcModel) AS vcModel, a.mPrice, a.exDate
    FROM tblAdTitle a
    JOIN tblMember m ON m.intMemberId = a.intMemberId
    LEFT JOIN tblMake b ON b.intMake = a.intMake
    LEFT JOIN tblModel c ON c.intModel = a.intModel
   WHERE (IFNULL(p_intMemberId, 0) = 0 OR a.intMemberId = p_intMemberId)
     AND IFNULL(a.bInventory, 0) = 0 AND a.intStatus <> 3
     AND (v_from IS NULL OR a.exDate >= v_from)
     AND (v_to IS NULL OR a.exDate < DATE_ADD(v_to, INTERVAL 1 DAY))
   ORDER BY a.exDate, a.intAdTitle;
END //
DELIMITER ;

-- ---------------------------------------------------------------- coupon and referral users
-- GetMembersOrAdWithCouponCode / GetMembersOrAdWithRefferal: @vcwhere is the page's own filter text
-- (" intAD=1 ", " intHvt=1 ", " intSignUp=1 ") added to the query as given; NULL adds nothing.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMembersOrAdWithCouponCode(IN p_vcCouponCode VARCHAR(20), IN p_vcwhere VARCHAR(50))
BEGIN
  SET @i6_sql = CONCAT('SELECT m.vcUsername, m.vcFirstName, m.vcLastName, m.vcEmail, r.intAd, r.intHVT, r.intSignUp, r.dtDate ',
    'FROM tblRefferal r JOIN tblMember m ON m.intMemberId = r.intRefUsedMemberId WHERE r.vcCouponCode = ?',
    IF(IFNULL(TRIM(p_vcwhere), '') = '', '', CONCAT(' AND (', p_vcwhere, ')')), ' ORDER BY r.dtDate DESC');
  SET @i6_p1 = p_vcCouponCode;
  PREPARE i6_stmt FROM @i6_sql;
  EXECUTE i6_stmt USING @i6_p1;
  DEALLOCATE PREPARE i6_stmt;
END //
DELIMITER ;

-- GetMembersOrAdWithRefferal: the members one member referred whose referral is not paid out yet;
-- intMemberId is the referring member (the list's payout button clears that member's counters).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMembersOrAdWithRefferal(IN p_intMemberId INT, IN p_vcwhere VARCHAR(500), IN p_vcOrderBy VARCHAR(100))
BEGIN
  SET @i6_sql = CONCAT('SELECT r.intMemberId, u.vcUsername, u.vcFirstName, u.vcLastName, u.vcEmail, ',
    'r.intAd, r.intSignUp, r.intHVT, r.dtDate, ',
    -- members_referral_memberlist also reads these:
    'r.intRefUsedMemberId, u.vcCity, u.vcState, ',
    'CASE WHEN r.intAd = 1 THEN ''Ad'' WHEN r.intSignUp = 1 THEN ''Sign Up'' WHEN r.intHVT = 1 THEN ''Valuation Guide'' ELSE '''' END AS UsedFor, ',
    'IFNULL(r.mAmount, r.intAd * 20 + r.intSignUp * 125 + r.intHVT * 20) AS Amount ',
    'FROM tblRefferal r JOIN tblMember u ON u.intMemberId = r.intRefUsedMemberId ',
    'WHERE r.intMemberId = ? AND r.intClubId IS NULL AND r.vcCouponCode IS NULL AND r.bPaid = 0',
    IF(IFNULL(TRIM(p_vcwhere), '') = '', '', CONCAT(' AND (', p_vcwhere, ')')),
    ' ORDER BY ', IF(IFNULL(TRIM(p_vcOrderBy), '') = '', 'r.dtDate DESC', p_vcOrderBy));
  SET @i6_p1 = p_intMemberId;
  PREPARE i6_stmt FROM @i6_sql;
  EXECUTE i6_stmt USING @i6_p1;
  DEALLOCATE PREPARE i6_stmt;
END //
DELIMITER ;

-- GetMyAds: a member's (or dealer's) placed ads (with a plan: an ad whose charge was declined has
-- none), not deleted; @vcCriteria, when given, is one ad id
-- (dealers_our_ads). Sort columns dtDate2, exDate2, vcMake2, vcModel2, vcYear, mPrice.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMyAds(IN p_intMemberId INT, IN p_vcCriteria VARCHAR(10))
BEGIN
  SELECT a.intAdTitle, a.vcTitle, a.intAdType, a.intAdPlan, a.intStatus AS intAdStatus, a.intStatus, a.mPrice,
         a.vcYear, IFNULL(mk.vcMake, a.vcMake) AS vcMake2, IFNULL(md.vcModel, a.vcModel) AS vcModel2,
         a.dtDate, a.dtDate AS dtDate2, a.exDate, a.exDate AS exDate2, a.vcCity, a.vcState, a.intHits, a.bFeatured
    FROM tblAdTitle a
    LEFT JOIN tblMake mk ON mk.intMake = a.intMake
    LEFT JOIN tblModel md ON md.intModel = a.intModel
   WHERE a.intMemberId = p_intMemberId AND a.intStatus <> 3 AND IFNULL(a.bInventory, 0) = 0 AND a.intAdPlan IS NOT NULL
     AND (IFNULL(p_vcCriteria, '') = '' OR a.intAdTitle = p_vcCriteria);
END //
DELIMITER ;

-- GetMyGarage: the ads a member keeps in the garage, with the garage row's community flag.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMyGarage(IN p_intMemberId INT)
BEGIN
  SELECT g.intAdTitle, g.intCommunity, a.intAdType, a.mPrice, a.vcTitle, a.vcYear,
         IFNULL(mk.vcMake, a.vcMake) AS vcMake2, IFNULL(md.vcModel, a.vcModel) AS vcModel2,
         a.vcCity, a.vcState, g.dtDate, g.intMemberId, a.intStatus
    FROM tblGarage g
    JOIN tblAdTitle a ON a.intAdTitle = g.intAdTitle
    LEFT JOIN tblMake mk ON mk.intMake = a.intMake
    LEFT JOIN tblModel md ON md.intModel = a.intModel
   WHERE g.intMemberId = p_intMemberId AND a.intStatus <> 3;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GarageDelete(IN p_intAdTitle INT, IN p_intMemberId INT)
BEGIN
  DELETE FROM tblGarage WHERE intAdTitle = p_intAdTitle AND intMemberId = p_intMemberId;
END //
DELIMITER ;

-- DisplayCommunity: shows (1) or hides (0) a garage vehicle on the member's community profile.
DELIMITER //
CREATE OR REPLACE PROCEDURE DisplayCommunity(IN p_intAdTitle INT, IN p_intCommunity INT, IN p_intMemberId INT)
BEGIN
  UPDATE tblGarage SET intCommunity = p_intCommunity WHERE intAdTitle = p_intAdTitle AND intMemberId = p_intMemberId;
END //
DELIMITER ;

-- AdRenewUpdate: relists an ad (dated now, so it sorts as new).
DELIMITER //
CREATE OR REPLACE PROCEDURE AdRenewUpdate(OUT p_intSuccess INT, IN p_intAdTitle INT)
BEGIN
  UPDATE tblAdTitle SET dtDate = NOW(), dtRenewed = NOW() WHERE intAdTitle = p_intAdTitle AND intStatus <> 3;
  SET p_intSuccess = IF(ROW_COUNT() > 0, 1, 0);
END //
DELIMITER ;

-- GetSavedSearches: a member's saved searches (vcSearch holds the search details text the
-- page splits on ':').
DELIMITER //
CREATE OR REPLACE PROCEDURE GetSavedSearches(IN p_intMemberId INT)
BEGIN
  SELECT intSavedSearch, vcName, vcSearch, vcCriteria, bAlert, intType, dtDate
    FROM tblSavedSearch WHERE intMemberId = p_intMemberId AND intStatus <> 3
   ORDER BY dtDate DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SearchAlert(IN p_intSavedSearch INT, IN p_bAlert TINYINT)
BEGIN
  UPDATE tblSavedSearch SET bAlert = IFNULL(p_bAlert, 0) WHERE intSavedSearch = p_intSavedSearch;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SearchDelete(IN p_intSavedSearch INT, IN p_intStatus INT)
BEGIN
  UPDATE tblSavedSearch SET intStatus = p_intStatus WHERE intSavedSearch = p_intSavedSearch;
END //
DELIMITER ;


-- ---------------------------------------------------------------- ad plan prices
DELIMITER //
CREATE OR REPLACE PROCEDURE AdPlanPriceDetails(IN p_intAdPlan INT)
BEGIN
  SELECT intAdPlan, vcName, mPrice FROM tblAdPlan WHERE intAdPlan = p_intAdPlan;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE AdPlanPriceUpdate(IN p_intAdPlan INT, IN p_mPrice DECIMAL(18,2))
BEGIN
  UPDATE tblAdPlan SET mPrice = p_mPrice WHERE intAdPlan = p_intAdPlan;
END //
DELIMITER ;

-- ---------------------------------------------------------------- dealers
-- RefferalInsert: member @intMemberId referred @intRefUsedMemberId (for an ad, a sign-up or the
-- valuation guide: the flag that is 1).
DELIMITER //
CREATE OR REPLACE PROCEDURE RefferalInsert(IN p_intMemberId INT, IN p_intRefUsedMemberId INT, IN p_intAd BIGINT,
  IN p_intSignUp BIGINT, IN p_intHVT BIGINT)
BEGIN
  INSERT INTO tblRefferal (intMemberId, intRefUsedMemberId, intAd, intSignUp, intHVT, dtDate)
  VALUES (p_intMemberId, p_intRefUsedMemberId, IFNULL(p_intAd, 0), IFNULL(p_intSignUp, 0), IFNULL(p_intHVT, 0), NOW());
END //
DELIMITER ;

-- RefferalCodeInsert: member @intMemberID used the referral code of club @intClubID.
DELIMITER //
CREATE OR REPLACE PROCEDURE RefferalCodeInsert(IN p_intMemberID INT, IN p_intClubID INT, IN p_intAd BIGINT,
  IN p_intSignUp BIGINT, IN p_intHVT BIGINT)
BEGIN
  INSERT INTO tblRefferal (intMemberId, intClubId, intRefUsedMemberId, intAd, intSignUp, intHVT, dtDate)
  VALUES (p_intMemberID, p_intClubID, p_intMemberID, IFNULL(p_intAd, 0), IFNULL(p_intSignUp, 0), IFNULL(p_intHVT, 0), NOW());
END //
DELIMITER ;

-- RefferalCouponInsert: member @intRefUsedMemberId used coupon @vcCouponCode.
DELIMITER //
CREATE OR REPLACE PROCEDURE RefferalCouponInsert(IN p_vcCouponCode VARCHAR(20), IN p_intRefUsedMemberId INT,
  IN p_intAd BIGINT, IN p_intSignUp BIGINT, IN p_intHVT BIGINT)
BEGIN
  INSERT INTO tblRefferal (vcCouponCode, intRefUsedMemberId, intAd, intSignUp, intHVT, dtDate)
  VALUES (p_vcCouponCode, p_intRefUsedMemberId, IFNULL(p_intAd, 0), IFNULL(p_intSignUp, 0), IFNULL(p_intHVT, 0), NOW());
END //
DELIMITER ;

-- AdTitleDelete: sets an ad's (or inventory vehicle's) status: 2 active, 3 deleted, 4 sold.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleDelete(IN p_intAdTitle INT, IN p_intStatus INT)
BEGIN
  UPDATE tblAdTitle SET intStatus = p_intStatus, dtModified = NOW() WHERE intAdTitle = p_intAdTitle;
END //
DELIMITER ;

-- GetMyInventory: a dealer's inventory vehicles that are neither deleted nor sold; exDate is the
-- auction date (1753-01-01 when none).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMyInventory(IN p_intMemberId INT)
BEGIN
  SELECT a.intAdTitle, a.vcTitle, a.vcYear, IFNULL(mk.vcMake, a.vcMake) AS vcMake2,
         IFNULL(md.vcModel, a.vcModel) AS vcModel2, a.mPrice, a.exDate, a.vcStockNumber, a.bAuction, a.intStatus, a.dtDate
    FROM tblAdTitle a
    LEFT JOIN tblMake mk ON mk.intMake = a.intMake
    LEFT JOIN tblModel md ON md.intModel = a.intModel
   WHERE a.intMemberId = p_intMemberId AND IFNULL(a.bInventory, 0) = 1 AND a.intStatus NOT IN (3, 4)
   ORDER BY a.dtDate DESC;
END //
DELIMITER ;

-- VehicleInsert: adds a vehicle to a dealer's inventory (active at once) while the dealer has
-- fewer than @intNo (the plan's limit) vehicles in it: intSuccess 1 and the new id, else 0.
DELIMITER //
CREATE OR REPLACE PROCEDURE VehicleInsert(OUT p_intAdTitle INT, OUT p_intSuccess INT, IN p_intNo INT, IN p_intMemberId INT,
  IN p_vcTitle VARCHAR(50), IN p_mPrice DECIMAL(18,2), IN p_bInventory TINYINT, IN p_vcStockNumber VARCHAR(50),
  IN p_vcYear VARCHAR(10), IN p_intMake INT, IN p_vcMake VARCHAR(50), IN p_intModel INT, IN p_vcModel VARCHAR(50),
  IN p_intCategoryID INT, IN p_vcEngine VARCHAR(50), IN p_vcTransmission VARCHAR(50), IN p_vcInteriorColor VARCHAR(50),
  IN p_vcExteriorColor VARCHAR(50), IN p_vcMileage VARCHAR(50), IN p_vcPartName VARCHAR(50), IN p_vcDescription TEXT,
  IN p_exDate DATETIME, IN p_bAuction TINYINT, IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcName VARCHAR(50),
  IN p_vcPhone VARCHAR(50), IN p_vcEmail VARCHAR(50))
BEGIN
  SET p_intAdTitle = 0;
  IF (SELECT COUNT(*) FROM tblAdTitle WHERE intMemberId = p_intMemberId AND IFNULL(bInventory, 0) = 1
        AND intStatus NOT IN (3, 4)) >= IFNULL(p_intNo, 0) THEN
    SET p_intSuccess = 0;
  ELSE
    INSERT INTO tblAdTitle (intMemberId, intNo, bInventory, vcTitle, mPrice, vcStockNumber, vcYear, intMake, vcMake,
                            intModel, vcModel, intCategoryID, vcEngine, vcTransmission, vcInteriorColor, vcExteriorColor,
                            vcMileage, vcPartName, vcDescription, exDate, bAuction, vcCity, vcState, vcName, vcPhone,
                            vcEmail, intAdType, intStatus, dtDate)
    VALUES (p_intMemberId, p_intNo, IFNULL(p_bInventory, 1), p_vcTitle, p_mPrice, p_vcStockNumber, p_vcYear,
            NULLIF(p_intMake, 0), p_vcMake, NULLIF(p_intModel, 0), p_vcModel, p_intCategoryID, p_vcEngine,
            p_vcTransmission, p_vcInteriorColor, p_vcExteriorColor, p_vcMileage, p_vcPartName, p_vcDescription, p_exDate,
            IFNULL(p_bAuction, 0), p_vcCity, p_vcState, p_vcName, p_vcPhone, p_vcEmail, 1, 2, NOW());
    SET p_intAdTitle = LAST_INSERT_ID();
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

-- VehicleUpdate: edits one of the dealer's inventory vehicles.
DELIMITER //
CREATE OR REPLACE PROCEDURE VehicleUpdate(IN p_intAdTitle INT, IN p_intMemberId INT, IN p_vcTitle VARCHAR(50),
  IN p_mPrice DECIMAL(18,2), IN p_vcStockNumber VARCHAR(50), IN p_vcYear VARCHAR(10), IN p_intMake INT,
  IN p_vcMake VARCHAR(50), IN p_intModel INT, IN p_vcModel VARCHAR(50), IN p_intCategoryID INT,
  IN p_vcEngine VARCHAR(50), IN p_vcTransmission VARCHAR(50), IN p_vcInteriorColor VARCHAR(50),
  IN p_vcExteriorColor VARCHAR(50), IN p_vcMileage VARCHAR(50), IN p_vcPartName VARCHAR(50), IN p_vcDescription TEXT,
  IN p_exDate DATETIME, IN p_bAuction TINYINT)
BEGIN
  UPDATE tblAdTitle
     SET vcTitle = p_vcTitle, mPrice = p_mPrice, vcStockNumber = p_vcStockNumber, vcYear = p_vcYear,
         intMake = NULLIF(p_intMake, 0), vcMake = p_vcMake, intModel = NULLIF(p_intModel, 0), vcModel = p_vcModel,
         intCategoryID = p_intCategoryID, vcEngine = p_vcEngine, vcTransmission = p_vcTransmission,
         vcInteriorColor = p_vcInteriorColor, vcExteriorColor = p_vcExteriorColor, vcMileage = p_vcMileage,
         vcPartName = p_vcPartName, vcDescription = p_vcDescription, exDate = p_exDate,
         bAuction = IFNULL(p_bAuction, 0), dtModified = NOW()
   WHERE intAdTitle = p_intAdTitle AND intMemberId = p_intMemberId;
END //
DELIMITER ;

-- VehiclePhotoDelete: sets a photo's status (3 = deleted, off the photo lists).
DELIMITER //
CREATE OR REPLACE PROCEDURE VehiclePhotoDelete(IN p_intAdPhotoId INT, IN p_intStatus INT)
BEGIN
  UPDATE tblAdPhoto SET intStatus = p_intStatus WHERE intAdPhotoId = p_intAdPhotoId;
END //
DELIMITER ;

-- VehiclePhotoDefault: marks (1) or unmarks (0) a photo as the vehicle's default photo.
DELIMITER //
CREATE OR REPLACE PROCEDURE VehiclePhotoDefault(IN p_intAdPhotoId INT, IN p_intDefault INT)
BEGIN
  UPDATE tblAdPhoto SET intDefault = IFNULL(p_intDefault, 0) WHERE intAdPhotoId = p_intAdPhotoId;
END //
DELIMITER ;

-- ---------------------------------------------------------------- ads: posting, paying, search
-- AdTitleInsert: a member's new ad, posted unpaid (intStatus 1) until AdTitlePaymentUpdate.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitleInsert(OUT p_intSuccess INT, OUT p_intAdTitle INT, IN p_intMemberId INT,
  IN p_bInventory TINYINT, IN p_vcTitle VARCHAR(50), IN p_mPrice DECIMAL(18,2), IN p_vcStockNumber VARCHAR(50),
  IN p_bAuction TINYINT, IN p_vcYear VARCHAR(10), IN p_intMake INT, IN p_vcMake VARCHAR(50), IN p_intModel INT,
  IN p_vcModel VARCHAR(50), IN p_intCategoryID INT, IN p_vcEngine VARCHAR(50), IN p_vcTransmission VARCHAR(50),
  IN p_vcInteriorColor VARCHAR(50), IN p_vcExteriorColor VARCHAR(50), IN p_vcMileage VARCHAR(50),
  IN p_vcPartName VARCHAR(50), IN p_vcDescription TEXT, IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50),
  IN p_vcName VARCHAR(50), IN p_vcPhone VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_exDate DATETIME)
BEGIN
  INSERT INTO tblAdTitle (intMemberId, bInventory, vcTitle, mPrice, vcStockNumber, bAuction, vcYear, intMake, vcMake,
                          intModel, vcModel, intCategoryID, vcEngine, vcTransmission, vcInteriorColor, vcExteriorColor,
                          vcMileage, vcPartName, vcDescription, vcCity, vcState, vcName, vcPhone, vcEmail, exDate,
                          intStatus, dtDate)
  VALUES (p_intMemberId, IFNULL(p_bInventory, 0), p_vcTitle, p_mPrice, p_vcStockNumber, IFNULL(p_bAuction, 0), p_vcYear,
          NULLIF(p_intMake, 0), p_vcMake, NULLIF(p_intModel, 0), p_vcModel, p_intCategoryID, p_vcEngine, p_vcTransmission,
          p_vcInteriorColor, p_vcExteriorColor, p_vcMileage, p_vcPartName, p_vcDescription, p_vcCity, p_vcState, p_vcName,
          p_vcPhone, p_vcEmail, p_exDate, 1, NOW());
  SET p_intAdTitle = LAST_INSERT_ID();
  SET p_intSuccess = 1;
END //
DELIMITER ;

-- AdTitlePaymentUpdate: the paid (or free dealer) placement or renewal of an ad: plan, type,
-- status and expiry on the ad, and a payment row with the billing details.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdTitlePaymentUpdate(OUT p_intSuccess INT, IN p_intAdTitle INT, IN p_intAdPlan INT,
  IN p_mPlanAmount DECIMAL(18,2), IN p_vcBFirstName VARCHAR(50), IN p_vcBLastName VARCHAR(50), IN p_vcBEmail VARCHAR(50),
  IN p_vcBAddress VARCHAR(50), IN p_vcBCity VARCHAR(50), IN p_vcBState VARCHAR(50), IN p_vcbZip VARCHAR(50),
  IN p_intBCountry INT, IN p_vcTransactionNo VARCHAR(50), IN p_vcSuccess VARCHAR(50), IN p_vcMessage VARCHAR(100),
  IN p_intAdType INT, IN p_intStatus INT, IN p_exDate DATETIME, IN p_vcCouponCode VARCHAR(20))
BEGIN
  UPDATE tblAdTitle
     SET intAdPlan = p_intAdPlan, mPlanAmount = p_mPlanAmount, intAdType = p_intAdType, intStatus = p_intStatus,
         exDate = p_exDate, vcCouponCode = p_vcCouponCode, dtModified = NOW()
   WHERE intAdTitle = p_intAdTitle;
  INSERT INTO tblAdPayment (intAdTitle, intMemberId, intAdPlan, mPlanAmount, vcBFirstName, vcBLastName, vcBEmail,
                            vcBAddress, vcBCity, vcBState, vcbZip, intBCountry, vcTransactionNo, vcSuccess, vcMessage,
                            intAdType, intStatus, exDate, vcCouponCode, dtDate)
  SELECT p_intAdTitle, intMemberId, p_intAdPlan, p_mPlanAmount, p_vcBFirstName, p_vcBLastName, p_vcBEmail, p_vcBAddress,
         p_vcBCity, p_vcBState, p_vcbZip, p_intBCountry, p_vcTransactionNo, p_vcSuccess, p_vcMessage, p_intAdType,
         p_intStatus, p_exDate, p_vcCouponCode, NOW()
    FROM tblAdTitle WHERE intAdTitle = p_intAdTitle;
  SET p_intSuccess = 1;
END //
DELIMITER ;

-- AdHitInsert: one view of an ad (search_results_details.aspx?type=cnt).
DELIMITER //
CREATE OR REPLACE PROCEDURE AdHitInsert(IN p_intAdTitle BIGINT, IN p_dtHitDate DATETIME, IN p_vcIPAddress VARCHAR(50))
BEGIN
  INSERT INTO tblAdHit (intAdTitle, dtHitDate, vcIPAddress) VALUES (p_intAdTitle, IFNULL(p_dtHitDate, NOW()), p_vcIPAddress);
  UPDATE tblAdTitle SET intHits = intHits + 1 WHERE intAdTitle = p_intAdTitle;
END //
DELIMITER ;

-- AddToMyGarage: an error when the ad is already in the member's garage (the page says so).
DELIMITER //
CREATE OR REPLACE PROCEDURE AddToMyGarage(IN p_intMemberId INT, IN p_intAdTitle INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblGarage WHERE intMemberId = p_intMemberId AND intAdTitle = p_intAdTitle) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Already is in your garage';
  END IF;
  INSERT INTO tblGarage (intMemberId, intAdTitle, dtDate) VALUES (p_intMemberId, p_intAdTitle, NOW());
END //
DELIMITER ;

-- Searches run the page-built text (Session["Search"]: " and ...", aliases A/a ad, B/b make,
-- C/c model, e category, possibly ending with "order by ...") after the listed-ads condition:
-- active or sold ads (status 2/4) that have not expired, no dealer inventory vehicles.
-- The text's "cast(x as varchar)" becomes "cast(x as char)". Columns the result pages read:
-- intAdTitle, vcTitle, vcYear, intAdType, mPrice, intStatus, vcMake2, vcModel2, vcState1, dtDate1,
-- vcCategory, vcPartName.
DELIMITER //
CREATE OR REPLACE PROCEDURE SearchAds(IN p_vcSearch TEXT, IN p_vcorderby TEXT)
BEGIN
  CALL SearchMemberAds(p_vcSearch, p_vcorderby, NULL);   -- no member: only the listed ads
END //
DELIMITER ;

-- SearchMemberAds: SearchAds for a trial dealer (plan 5), who also sees his own ads whatever
-- their status or expiry (but deleted ones).
DELIMITER //
CREATE OR REPLACE PROCEDURE SearchMemberAds(IN p_vcSearch TEXT, IN p_vcorderby TEXT, IN p_vcMemberID INT)
BEGIN
  SET @sqlSearch = CONCAT(
    'SELECT A.intAdTitle, A.intMemberId, A.vcTitle, A.vcYear, A.intAdType, A.mPrice, A.intStatus,',
    ' IFNULL(B.vcMake, A.vcMake) AS vcMake2, IFNULL(C.vcModel, A.vcModel) AS vcModel2, A.vcState AS vcState1,',
    ' A.vcCity, A.dtDate AS dtDate1, A.exDate, e.vcCategory, A.vcPartName,',
    ' (SELECT p.vcImageName FROM tblAdPhoto p WHERE p.intAdTitle = A.intAdTitle AND p.intStatus = 1',
    '   ORDER BY p.intDefault DESC, p.intAdPhotoId LIMIT 1) AS vcImageName',
    ' FROM tblAdTitle A LEFT JOIN tblMake B ON B.intMake = A.intMake LEFT JOIN tblModel C ON C.intModel = A.intModel',
    ' LEFT JOIN tblCategory e ON e.intCategoryID = A.intCategoryID',
    ' WHERE IFNULL(A.bInventory, 0) = 0 AND ((A.intStatus IN (2, 4) AND A.exDate >= NOW())',
    '   OR (A.intMemberId = ? AND A.intStatus <> 3)) ',
    -- SQL Server reads "1968order by" as 1968 and then order by: give MariaDB the space
    REGEXP_REPLACE(REPLACE(REPLACE(IFNULL(p_vcSearch, ''), ' as varchar)', ' as char)'), ' AS varchar)', ' as char)'),
                   '(?i)([0-9])(order\\s+by)', '\\1 \\2'),
    IF(IFNULL(p_vcorderby, '') <> '' AND LOCATE('order by', LOWER(IFNULL(p_vcSearch, ''))) = 0,
       CONCAT(' order by ', p_vcorderby), ''));
  SET @searchMember = p_vcMemberID;
  PREPARE stSearch FROM @sqlSearch;
  EXECUTE stSearch USING @searchMember;
  DEALLOCATE PREPARE stSearch;
END //
DELIMITER ;

-- SearchAdsCount: how many listed ads match the text (a trailing "order by ..." is dropped).
DELIMITER //
CREATE OR REPLACE PROCEDURE SearchAdsCount(OUT p_intCount INT, IN p_vcSearch TEXT)
BEGIN
  SET @sqlSearch = CONCAT(
    'SELECT COUNT(*) INTO @searchCount',
    ' FROM tblAdTitle A LEFT JOIN tblMake B ON B.intMake = A.intMake LEFT JOIN tblModel C ON C.intModel = A.intModel',
    ' LEFT JOIN tblCategory e ON e.intCategoryID = A.intCategoryID',
    ' WHERE A.intStatus IN (2, 4) AND IFNULL(A.bInventory, 0) = 0 AND A.exDate >= NOW() ',
    REGEXP_REPLACE(REPLACE(REPLACE(IFNULL(p_vcSearch, ''), ' as varchar)', ' as char)'), ' AS varchar)', ' as char)'),
                   '(?i)order\\s+by\\s+[^)]*$', ''));
  PREPARE stSearch FROM @sqlSearch;
  EXECUTE stSearch;
  DEALLOCATE PREPARE stSearch;
  SET p_intCount = @searchCount;
END //
DELIMITER ;

-- Saved searches: vcSearch holds Session["SearchDetails"] (the form's values), vcCriteria the
-- Session["Search"] text, as the pages pass them.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetSavedSearchDeatils(IN p_intSavedSearch INT)
BEGIN
  SELECT intSavedSearch, intMemberId, vcName, vcSearch, vcCriteria, bAlert, intType
    FROM tblSavedSearch WHERE intSavedSearch = p_intSavedSearch;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SavedSearchInsert(IN p_vcName VARCHAR(50), IN p_vcSearch TEXT, IN p_vcCriteria TEXT,
  IN p_intMemberId INT, IN p_bAlert TINYINT, IN p_intType INT)
BEGIN
  INSERT INTO tblSavedSearch (intMemberId, vcName, vcSearch, vcCriteria, bAlert, intType, intStatus, dtDate)
  VALUES (p_intMemberId, p_vcName, p_vcSearch, p_vcCriteria, IFNULL(p_bAlert, 0), IFNULL(p_intType, 1), 1, NOW());
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SavedSearchUpdate(IN p_intSavedSearch INT, IN p_vcName VARCHAR(50), IN p_vcSearch TEXT,
  IN p_vcCriteria TEXT)
BEGIN
  UPDATE tblSavedSearch SET vcName = p_vcName, vcSearch = p_vcSearch, vcCriteria = p_vcCriteria
   WHERE intSavedSearch = p_intSavedSearch;
END //
DELIMITER ;

-- ---------------------------------------------------------------- traffic statistics
-- AdStatistics: the member's ads of status @intStatus (2 active, 4 sold) with their hits per month: columns
-- Ad, Title, then one column a month ('Dec 2025') from the first to the last date that @vcwhere names.
-- @vcwhere is the page's text "dtHitDate >= '12/1/2025' and dtHitDate <= '12/31/2026'" (US dates), run as
-- the join condition of the hits once its dates are read with STR_TO_DATE.
DELIMITER //
CREATE OR REPLACE PROCEDURE AdStatistics(IN p_intMemberId INT, IN p_vcwhere VARCHAR(500), IN p_intStatus INT)
BEGIN
  DECLARE v_where TEXT;
  DECLARE v_cols TEXT DEFAULT '';
  DECLARE v_month DATE;
  DECLARE v_to DATE;
  DECLARE v_n INT DEFAULT 0;
  SET v_where = REGEXP_REPLACE(IFNULL(NULLIF(TRIM(p_vcwhere), ''), '1=1'), '''(\\d{1,2}/\\d{1,2}/\\d{4})''', 'STR_TO_DATE(''\\1'', ''%c/%e/%Y'')');
  SET v_month = STR_TO_DATE(REGEXP_SUBSTR(p_vcwhere, '\\d{1,2}/\\d{1,2}/\\d{4}'), '%c/%e/%Y');
  SET v_to = STR_TO_DATE(REGEXP_SUBSTR(REGEXP_REPLACE(p_vcwhere, '^.*?\\d{1,2}/\\d{1,2}/\\d{4}', ''), '\\d{1,2}/\\d{1,2}/\\d{4}'), '%c/%e/%Y');
  SET v_month = DATE_FORMAT(v_month, '%Y-%m-01');
  WHILE v_month IS NOT NULL AND v_month <= v_to AND v_n < 240 DO
    SET v_cols = CONCAT(v_cols, ', CAST(SUM(CASE WHEN h.dtHitDate >= ''', v_month, ''' AND h.dtHitDate < ''',
                        v_month + INTERVAL 1 MONTH, ''' THEN 1 ELSE 0 END) AS SIGNED) AS `', DATE_FORMAT(v_month, '%b %Y'), '`');
    SET v_month = v_month + INTERVAL 1 MONTH, v_n = v_n + 1;
  END WHILE;
  SET @adstat_sql = CONCAT('SELECT a.intAdTitle AS Ad, a.vcTitle AS Title', v_cols,
                           ' FROM tblAdTitle a LEFT JOIN tblAdHit h ON h.intAdTitle = a.intAdTitle AND (', v_where, ')',
                           ' WHERE a.intMemberId = ? AND a.intStatus = ? GROUP BY a.intAdTitle, a.vcTitle ORDER BY a.intAdTitle');
  SET @adstat_m = p_intMemberId, @adstat_s = p_intStatus;
  PREPARE adstat_stmt FROM @adstat_sql;
  EXECUTE adstat_stmt USING @adstat_m, @adstat_s;
  DEALLOCATE PREPARE adstat_stmt;
END //
DELIMITER ;
