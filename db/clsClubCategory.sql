
-- FriendsInsert: adds @intFriendid to @intMyid's friends; intSuccess 1 added, 0 already a friend.
DELIMITER //
CREATE OR REPLACE PROCEDURE FriendsInsert(IN p_intMyid INT, IN p_intFriendid INT, OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblFriends WHERE intMyid = p_intMyid AND intFriendid = p_intFriendid AND intStatus = 1) THEN
    SET p_intSuccess = 0;
  ELSE
    INSERT INTO tblFriends (intMyid, intFriendid, dtDate, intStatus) VALUES (p_intMyid, p_intFriendid, NOW(), 1);
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;

-- GetMembersWithSimilarIntrests: the community search (community.aspx -> members_search_result).
-- Every criterion is optional; make, model, category and club are ids, country an id, state a
-- name; the years are matched against the member's driving-profile year range.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMembersWithSimilarIntrests(IN p_vcMUserName VARCHAR(50), IN p_vcMake VARCHAR(25),
  IN p_vcModel VARCHAR(25), IN p_vcYear1 VARCHAR(10), IN p_vcYear2 VARCHAR(10), IN p_vcCategory VARCHAR(10),
  IN p_vcCountry VARCHAR(10), IN p_vcState VARCHAR(100), IN p_vcKeyWord VARCHAR(25), IN p_vcCarClub VARCHAR(50))
BEGIN
  SELECT m.intMemberId, m.vcUsername AS vcUserName, TRIM(m.cUserType) AS cUserType, m.vcCity, m.vcState,
         IFNULL(IFNULL(cl.vcClub, c.vcClub), '') AS vcClub, c.vcImage, c.vcFDate, c.vcTDate
    FROM tblMember m
    LEFT JOIN tblCommunity c ON c.intMemberId = m.intMemberId
    LEFT JOIN tblClub cl ON cl.intClub = c.intClub
   WHERE m.intStatus = 2
     AND (IFNULL(p_vcMUserName, '') = '' OR m.vcUsername LIKE CONCAT('%', REPLACE(p_vcMUserName, '''''', ''''), '%'))
     AND (IFNULL(p_vcMake, '') = '' OR c.intMake = p_vcMake
          OR EXISTS (SELECT 1 FROM tblCommunityMake x WHERE x.intCommunity = c.intCommunity AND x.intMake = p_vcMake))
     AND (IFNULL(p_vcModel, '') = '' OR c.intModel = p_vcModel
          OR EXISTS (SELECT 1 FROM tblCommunityModel y WHERE y.intCommunity = c.intCommunity AND y.intModel = p_vcModel))
     AND (IFNULL(p_vcYear1, '') = '' OR IFNULL(c.vcTDate, '') = '' OR CAST(c.vcTDate AS SIGNED) >= CAST(p_vcYear1 AS SIGNED))
     AND (IFNULL(p_vcYear2, '') = '' OR IFNULL(c.vcFDate, '') = '' OR CAST(c.vcFDate AS SIGNED) <= CAST(p_vcYear2 AS SIGNED))
     AND (IFNULL(p_vcCategory, '') = '' OR c.intCategoryID = p_vcCategory)
     AND (IFNULL(p_vcCountry, '') = '' OR m.intCountry = p_vcCountry)
     AND (IFNULL(p_vcState, '') = '' OR m.vcState = p_vcState)
     AND (IFNULL(p_vcKeyWord, '') = '' OR c.vcInterest LIKE CONCAT('%', REPLACE(p_vcKeyWord, '''''', ''''), '%'))
     AND (IFNULL(p_vcCarClub, '') = '' OR c.intClub = p_vcCarClub);
END //
DELIMITER ;

-- ---------------------------------------------------------------- club referral codes
-- GetClubsWithRefferalCode: clubs with a referral code and how often it brought an ad, a valuation
-- subscription or a sign-up (RefferalCodeInsert rows).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetClubsWithRefferalCode()
BEGIN
  SELECT c.intClub, c.vcClub, c.vcReferralCode,
         CAST((SELECT COUNT(*) FROM tblRefferal r WHERE r.intClubId = c.intClub AND r.intAd = 1) AS SIGNED) AS intAd,
         CAST((SELECT COUNT(*) FROM tblRefferal r WHERE r.intClubId = c.intClub AND r.intHVT = 1) AS SIGNED) AS intHVT,
         CAST((SELECT COUNT(*) FROM tblRefferal r WHERE r.intClubId = c.intClub AND r.intSignUp = 1) AS SIGNED) AS intSignUp
    FROM tblClub c
   WHERE IFNULL(c.vcReferralCode, '') <> '' AND c.intStatus <> 3
   ORDER BY c.intClub DESC;
END //
DELIMITER ;

-- GetMembersWithRefferalCode: the members that used the club's code; @vcWhere is the page's filter
-- text (" intAd=1 ", " intHVT=1 ", " intSignUp=1 "), added as given.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMembersWithRefferalCode(IN p_intClubId INT, IN p_vcWhere VARCHAR(500), IN p_vcOrderBy VARCHAR(100))
BEGIN
  SET @i6_sql = CONCAT('SELECT m.vcUsername, m.vcFirstName, m.vcLastName, m.vcEmail, r.intAd, r.intHVT, r.intSignUp, r.dtDate ',
    'FROM tblRefferal r JOIN tblMember m ON m.intMemberId = r.intMemberId WHERE r.intClubId = ?',
    IF(IFNULL(TRIM(p_vcWhere), '') = '', '', CONCAT(' AND (', p_vcWhere, ')')),
    ' ORDER BY ', IF(IFNULL(TRIM(p_vcOrderBy), '') = '', 'r.dtDate DESC', p_vcOrderBy));
  SET @i6_p1 = p_intClubId;
  PREPARE i6_stmt FROM @i6_sql;
  EXECUTE i6_stmt USING @i6_p1;
  DEALLOCATE PREPARE i6_stmt;
END //
DELIMITER ;

-- ---------------------------------------------------------------- club dropdown (community profiles)
DELIMITER //
CREATE OR REPLACE PROCEDURE PresentClubCategorySelectAllByIntCategoryID()
BEGIN
  SELECT intClub, vcClub FROM tblClub WHERE intStatus <> 3 ORDER BY vcClub;
END //
DELIMITER ;

-- ---------------------------------------------------------------- car clubs (find, submit, admin)
-- National clubs (bType = 1) head the affiliate lists (submit/add/edit club, car_clubs' club list).
DELIMITER //
CREATE OR REPLACE PROCEDURE AffiliateSelectAll()
BEGIN
  SELECT intClub, vcClub FROM tblClub WHERE bType = 1 AND intStatus <> 3 ORDER BY vcClub;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectNationalClub()
BEGIN
  SELECT intClub, vcClub FROM tblClub WHERE bType = 1 AND intStatus <> 3 ORDER BY vcClub;
END //
DELIMITER ;

-- SelectClub: the clubs affiliated to the national club @intClubAffliate (car_clubs' affiliate list).
DELIMITER //
CREATE OR REPLACE PROCEDURE SelectClub(IN p_intClubAffliate INT)
BEGIN
  SELECT intClub, vcClub FROM tblClub WHERE intClubAffliateId = p_intClubAffliate AND intStatus <> 3 ORDER BY vcClub;
END //
DELIMITER ;

-- GetReferralCode: intResult 1 when a club already has the code, else 0.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetReferralCode(OUT p_intResult INT, IN p_vcReferralCode VARCHAR(50))
BEGIN
  SET p_intResult = IF(EXISTS (SELECT 1 FROM tblClub WHERE vcReferralCode = p_vcReferralCode), 1, 0);
END //
DELIMITER ;

-- SubmitNewClub: a new club (active); its id comes back in intClub. An affiliate id 0 is "none".
DELIMITER //
CREATE OR REPLACE PROCEDURE SubmitNewClub(OUT p_intClub INT, IN p_vcClub VARCHAR(500), IN p_dtFound VARCHAR(10),
  IN p_intClubAffliateId INT, IN p_vcAffliation VARCHAR(500), IN p_dtFDate VARCHAR(10), IN p_dtTDate VARCHAR(10),
  IN p_vcNoMember VARCHAR(50), IN p_vcRestriction VARCHAR(50), IN p_intNewsLetter INT, IN p_vcDues VARCHAR(50),
  IN p_vcAbout TEXT, IN p_vcImage VARCHAR(50), IN p_vcFirstName VARCHAR(50), IN p_vcLastName VARCHAR(50),
  IN p_vcEmail VARCHAR(50), IN p_vcStreet1 VARCHAR(50), IN p_vcStreet2 VARCHAR(50), IN p_vcCity VARCHAR(50),
  IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20), IN p_intCountry INT, IN p_vcWebsite VARCHAR(100),
  IN p_bType TINYINT, IN p_vcPhone VARCHAR(50), IN p_vcFax VARCHAR(50), IN p_vcReferralCode VARCHAR(50))
BEGIN
  INSERT INTO tblClub (vcClub, dtFound, intClubAffliateId, vcAffliation, dtFDate, dtTDate, vcNoMember, vcRestriction,
                       intNewsLetter, vcDues, vcAbout, vcImage, vcFirstName, vcLastName, vcEmail, vcStreet1, vcStreet2,
                       vcCity, vcState, vcZip, intCountry, vcWebsite, bType, vcPhone, vcFax, vcReferralCode, bFeatured, intStatus)
  VALUES (p_vcClub, p_dtFound, NULLIF(p_intClubAffliateId, 0), p_vcAffliation, p_dtFDate, p_dtTDate, p_vcNoMember, p_vcRestriction,
          p_intNewsLetter, p_vcDues, p_vcAbout, IFNULL(p_vcImage, ''), p_vcFirstName, p_vcLastName, p_vcEmail, p_vcStreet1, p_vcStreet2,
          p_vcCity, p_vcState, p_vcZip, p_intCountry, p_vcWebsite, IFNULL(p_bType, 0), p_vcPhone, p_vcFax, p_vcReferralCode, 0, 1);
  SET p_intClub = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SubmitClubMake(IN p_intMake INT, IN p_intClub INT)
BEGIN
  INSERT INTO tblClubMake (intClub, intMake) VALUES (p_intClub, p_intMake);
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SubmitClubModels(IN p_intClub INT, IN p_intModel INT)
BEGIN
  INSERT INTO tblClubModel (intClub, intModel) VALUES (p_intClub, p_intModel);
END //
DELIMITER ;

-- SubmitClubMakeandModelNotListedAdd: a make and model typed in (not in the lists) for the club.
DELIMITER //
CREATE OR REPLACE PROCEDURE SubmitClubMakeandModelNotListedAdd(IN p_intClub INT, IN p_vcMake VARCHAR(50), IN p_vcModel VARCHAR(50))
BEGIN
  INSERT INTO tblClubMakeModelNotListed (intClub, vcMake, vcModel) VALUES (p_intClub, p_vcMake, p_vcModel);
END //
DELIMITER ;

-- GetClubDetails: one club with its country name (Cname), its categories, listed makes and models
-- (vcCategories, vcMakes, vcModels: comma lists of names) and the typed-in make/model (vcMake, vcModel).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetClubDetails(IN p_intClub INT)
BEGIN
  SELECT c.intClub, c.vcClub, c.dtFound, c.intClubAffliateId, c.vcAffliation, c.dtFDate, c.dtTDate,
         (SELECT GROUP_CONCAT(cat.vcCategory SEPARATOR ',') FROM tblClubCategory x JOIN tblCategory cat ON cat.intCategoryID = x.intCategoryID
           WHERE x.intClub = c.intClub) AS vcCategories,
         (SELECT GROUP_CONCAT(mk.vcMake SEPARATOR ',') FROM tblClubMake x JOIN tblMake mk ON mk.intMake = x.intMake
           WHERE x.intClub = c.intClub) AS vcMakes,
         (SELECT GROUP_CONCAT(md.vcModel SEPARATOR ',') FROM tblClubModel x JOIN tblModel md ON md.intModel = x.intModel
           WHERE x.intClub = c.intClub) AS vcModels,
         COALESCE((SELECT n.vcMake FROM tblClubMakeModelNotListed n WHERE n.intClub = c.intClub ORDER BY n.intId DESC LIMIT 1), c.vcMake) AS vcMake,
         COALESCE((SELECT n.vcModel FROM tblClubMakeModelNotListed n WHERE n.intClub = c.intClub ORDER BY n.intId DESC LIMIT 1), c.vcModel) AS vcModel,
         c.vcNoMember, c.vcRestriction, c.intNewsLetter, c.vcDues, c.vcAbout, c.vcImage, c.vcFirstName, c.vcLastName,
         c.vcEmail, c.vcStreet1, c.vcStreet2, c.vcCity, c.vcState, c.vcZip, c.intCountry, co.CName AS Cname, c.vcWebsite,
         c.bType, c.vcPhone, c.vcFax, c.vcReferralCode, c.bFeatured
    FROM tblClub c
    LEFT JOIN tblCountry co ON co.intCountry = c.intCountry
   WHERE c.intClub = p_intClub AND c.intStatus <> 3;
END //
DELIMITER ;

-- GetCarClubs: the club search (car_clubs -> clubs_search_result). Every criterion is optional:
-- @vcAffliate and @vcCarClub are club names (a club matches by its own name or its affiliation),
-- make and model are ids ("All Makes" clubs match any make), the years overlap the club's years,
-- country an id, state a name, keyword in the name or about text. The page doubles quotes in the
-- keyword and club name (for text SQL): undone here.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetCarClubs(IN p_vcAffliate VARCHAR(500), IN p_vcMake VARCHAR(25), IN p_vcModel VARCHAR(25),
  IN p_vcYear1 VARCHAR(10), IN p_vcYear2 VARCHAR(10), IN p_vcCountry VARCHAR(10), IN p_vcState VARCHAR(100),
  IN p_vcKeyWord VARCHAR(25), IN p_vcCarClub VARCHAR(500))
BEGIN
  DECLARE v_key VARCHAR(25) DEFAULT REPLACE(IFNULL(p_vcKeyWord, ''), '''''', '''');
  DECLARE v_club VARCHAR(500) DEFAULT REPLACE(IFNULL(p_vcCarClub, ''), '''''', '''');
  SELECT c.intClub, c.vcClub, c.vcCity, c.vcState, co.CName AS Cname, c.vcAffliation, c.dtFDate, c.dtTDate, c.vcImage,
         IFNULL((SELECT GROUP_CONCAT(mk.vcMake SEPARATOR ',') FROM tblClubMake x JOIN tblMake mk ON mk.intMake = x.intMake
                  WHERE x.intClub = c.intClub),
                (SELECT n.vcMake FROM tblClubMakeModelNotListed n WHERE n.intClub = c.intClub ORDER BY n.intId DESC LIMIT 1)) AS vcMakes
    FROM tblClub c
    LEFT JOIN tblCountry co ON co.intCountry = c.intCountry
    LEFT JOIN tblClub a ON a.intClub = c.intClubAffliateId
   WHERE c.intStatus <> 3
     AND (IFNULL(p_vcAffliate, '') = '' OR c.vcClub = p_vcAffliate OR c.vcAffliation = p_vcAffliate)
     AND (v_club = '' OR c.vcClub = v_club OR c.vcAffliation = v_club OR a.vcClub = v_club)
     AND (IFNULL(p_vcMake, '') = ''
          OR EXISTS (SELECT 1 FROM tblClubMake x JOIN tblMake mk ON mk.intMake = x.intMake
                      WHERE x.intClub = c.intClub AND (x.intMake = p_vcMake OR mk.vcMake = 'All Makes')))
     AND (IFNULL(p_vcModel, '') = ''
          OR EXISTS (SELECT 1 FROM tblClubModel y WHERE y.intClub = c.intClub AND y.intModel = p_vcModel)
          OR NOT EXISTS (SELECT 1 FROM tblClubModel y WHERE y.intClub = c.intClub))
     AND (IFNULL(p_vcYear1, '') = '' OR IFNULL(c.dtTDate, '') = '' OR CAST(c.dtTDate AS SIGNED) >= CAST(p_vcYear1 AS SIGNED))
     AND (IFNULL(p_vcYear2, '') = '' OR IFNULL(c.dtFDate, '') = '' OR CAST(c.dtFDate AS SIGNED) <= CAST(p_vcYear2 AS SIGNED))
     AND (IFNULL(p_vcCountry, '') = '' OR c.intCountry = p_vcCountry)
     AND (IFNULL(p_vcState, '') = '' OR c.vcState = p_vcState)
     AND (v_key = '' OR c.vcClub LIKE CONCAT('%', v_key, '%') OR c.vcAbout LIKE CONCAT('%', v_key, '%'))
   ORDER BY c.vcClub;
END //
DELIMITER ;

-- GetALLMembersForClub: the active members whose community profile names the club.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetALLMembersForClub(IN p_intClub INT)
BEGIN
  SELECT m.intMemberId, m.vcUsername, TRIM(m.cUserType) AS cUserType, IFNULL(m.vcCity, '') AS vcCity,
         IFNULL(m.vcState, '') AS vcState, cl.vcClub, IFNULL(cm.vcImage, '') AS vcImage
    FROM tblCommunity cm
    JOIN tblMember m ON m.intMemberId = cm.intMemberId
    JOIN tblClub cl ON cl.intClub = cm.intClub
   WHERE cm.intClub = p_intClub AND m.intStatus = 2;
END //
DELIMITER ;

-- The featured clubs, newest first; GetSingleFeaturedClubs picks one of them at random.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetFeaturedClubs()
BEGIN
  SELECT c.intClub, c.vcClub, c.vcCity, c.vcState, c.vcAbout, c.vcImage
    FROM tblClub c WHERE c.bFeatured = 1 AND c.intStatus <> 3 ORDER BY c.intClub DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetSingleFeaturedClubs()
BEGIN
  SELECT c.intClub, c.vcClub, c.vcCity, c.vcState, c.vcAbout, c.vcImage
    FROM tblClub c WHERE c.bFeatured = 1 AND c.intStatus <> 3 ORDER BY RAND() LIMIT 1;
END //
DELIMITER ;

-- GetAllClubs: the admin club list, newest first (Cells[0] intClub, Cells[1] bFeatured).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllClubs()
BEGIN
  SELECT c.intClub, c.bFeatured, c.vcClub, c.vcCity, c.vcState, c.vcEmail, c.vcReferralCode
    FROM tblClub c WHERE c.intStatus <> 3 ORDER BY c.intClub DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateFeaturedClub(IN p_intClub INT, IN p_bFeatured TINYINT)
BEGIN
  UPDATE tblClub SET bFeatured = IFNULL(p_bFeatured, 0) WHERE intClub = p_intClub;
END //
DELIMITER ;

-- DeleteCarClub: marks the club deleted (status 3, as the other club lists read it).
DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteCarClub(IN p_intClub INT)
BEGIN
  UPDATE tblClub SET intStatus = 3, bFeatured = 0 WHERE intClub = p_intClub;
END //
DELIMITER ;

-- DeleteCarClubDetails: the club's makes and models (listed and typed in), before edit_club adds them anew.
DELIMITER //
CREATE OR REPLACE PROCEDURE DeleteCarClubDetails(IN p_intClub INT)
BEGIN
  DELETE FROM tblClubMake WHERE intClub = p_intClub;
  DELETE FROM tblClubModel WHERE intClub = p_intClub;
  DELETE FROM tblClubMakeModelNotListed WHERE intClub = p_intClub;
END //
DELIMITER ;

-- ClubUpdateProfile: edit_club's save. Make and model are kept in tblClubMake/Model/NotListed;
-- the columns here change only when a caller sends them.
DELIMITER //
CREATE OR REPLACE PROCEDURE ClubUpdateProfile(IN p_intClub INT, IN p_vcClub VARCHAR(500), IN p_dtFound VARCHAR(10),
  IN p_intClubAffliateId INT, IN p_vcAffliation VARCHAR(500), IN p_dtFDate VARCHAR(10), IN p_dtTDate VARCHAR(10),
  IN p_vcMake VARCHAR(50), IN p_vcModel VARCHAR(50), IN p_vcNoMember VARCHAR(50), IN p_vcRestriction VARCHAR(50),
  IN p_intNewsLetter INT, IN p_vcDues VARCHAR(50), IN p_vcAbout TEXT, IN p_vcImage VARCHAR(50), IN p_vcFirstName VARCHAR(50),
  IN p_vcLastName VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_vcStreet1 VARCHAR(50), IN p_vcStreet2 VARCHAR(50),
  IN p_vcCity VARCHAR(50), IN p_vcState VARCHAR(50), IN p_vcZip VARCHAR(20), IN p_intCountry INT, IN p_vcWebsite VARCHAR(100),
  IN p_bType TINYINT, IN p_vcPhone VARCHAR(50), IN p_vcFax VARCHAR(50), IN p_vcReferralCode VARCHAR(50))
BEGIN
  UPDATE tblClub
     SET vcClub = p_vcClub, dtFound = p_dtFound, intClubAffliateId = NULLIF(p_intClubAffliateId, 0), vcAffliation = p_vcAffliation,
         dtFDate = p_dtFDate, dtTDate = p_dtTDate, vcMake = IFNULL(p_vcMake, vcMake), vcModel = IFNULL(p_vcModel, vcModel),
         vcNoMember = p_vcNoMember, vcRestriction = p_vcRestriction, intNewsLetter = p_intNewsLetter, vcDues = p_vcDues,
         vcAbout = p_vcAbout, vcImage = IFNULL(p_vcImage, vcImage), vcFirstName = p_vcFirstName, vcLastName = p_vcLastName,
         vcEmail = p_vcEmail, vcStreet1 = p_vcStreet1, vcStreet2 = p_vcStreet2, vcCity = p_vcCity, vcState = p_vcState,
         vcZip = p_vcZip, intCountry = p_intCountry, vcWebsite = p_vcWebsite, bType = IFNULL(p_bType, 0), vcPhone = p_vcPhone,
         vcFax = p_vcFax, vcReferralCode = IFNULL(p_vcReferralCode, vcReferralCode)
   WHERE intClub = p_intClub;
END //
DELIMITER ;
