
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

-- ---------------------------------------------------------------- issue 6: club referral codes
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

-- ---------------------------------------------------------------- issue 5: club dropdown (community profiles)
DELIMITER //
CREATE OR REPLACE PROCEDURE PresentClubCategorySelectAllByIntCategoryID()
BEGIN
  SELECT intClub, vcClub FROM tblClub WHERE intStatus <> 3 ORDER BY vcClub;
END //
DELIMITER ;
