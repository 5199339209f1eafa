
-- MemberCommunityInsert: one community (driving) profile per member: inserts it or updates the
-- member's row. @intMake/@intModel come back as sent.
DELIMITER //
CREATE OR REPLACE PROCEDURE MemberCommunityInsert(OUT p_intSuccess INT, OUT p_intCommunity INT, IN p_intMemberId INT,
  IN p_bProfile TINYINT, IN p_intCategoryID INT, IN p_vcFDate VARCHAR(10), IN p_vcTDate VARCHAR(10),
  IN p_vcMake VARCHAR(50), IN p_vcModel VARCHAR(50), IN p_intClub INT, IN p_vcClub VARCHAR(50),
  IN p_vcInterest TEXT, IN p_vcImage VARCHAR(50), INOUT p_intMake INT, INOUT p_intModel INT)
BEGIN
  SET p_intCommunity = (SELECT MAX(intCommunity) FROM tblCommunity WHERE intMemberId = p_intMemberId);
  IF p_intCommunity IS NULL THEN
    INSERT INTO tblCommunity (intMemberId, bProfile, intCategoryID, vcFDate, vcTDate, intMake, vcMake, intModel, vcModel,
                              intClub, vcClub, vcInterest, vcImage, dtDate)
    VALUES (p_intMemberId, p_bProfile, NULLIF(p_intCategoryID, 0), p_vcFDate, p_vcTDate, p_intMake, p_vcMake, p_intModel,
            p_vcModel, NULLIF(p_intClub, 0), p_vcClub, p_vcInterest, p_vcImage, NOW());
    SET p_intCommunity = LAST_INSERT_ID();
  ELSE
    UPDATE tblCommunity
       SET bProfile = p_bProfile, intCategoryID = NULLIF(p_intCategoryID, 0), vcFDate = p_vcFDate, vcTDate = p_vcTDate,
           intMake = p_intMake, vcMake = p_vcMake, intModel = p_intModel, vcModel = p_vcModel,
           intClub = NULLIF(p_intClub, 0), vcClub = p_vcClub, vcInterest = p_vcInterest, vcImage = p_vcImage
     WHERE intCommunity = p_intCommunity;
  END IF;
  SET p_intSuccess = 1;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityMakeInsert(IN p_intCommunity INT, IN p_intMake INT)
BEGIN
  INSERT INTO tblCommunityMake (intCommunity, intMake) VALUES (p_intCommunity, IFNULL(p_intMake, 0));
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityModelInsert(IN p_intCommunity INT, IN p_intModel INT)
BEGIN
  INSERT INTO tblCommunityModel (intCommunity, intModel) VALUES (p_intCommunity, IFNULL(p_intModel, 0));
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityMakeDelete(IN p_intCommunity INT)
BEGIN
  DELETE FROM tblCommunityMake WHERE intCommunity = p_intCommunity;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityModelDelete(IN p_intCommunity INT)
BEGIN
  DELETE FROM tblCommunityModel WHERE intCommunity = p_intCommunity;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunitySelectByIntMemberId(IN p_intMemberId INT)
BEGIN
  SELECT intCommunity, intMemberId, bProfile, intCategoryID, vcFDate, vcTDate, intMake, vcMake, intModel, vcModel,
         intClub, vcClub, vcInterest, vcImage, dtDate
    FROM tblCommunity WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityUpdateByIntMemberId(IN p_intMemberId INT, IN p_bProfile TINYINT)
BEGIN
  UPDATE tblCommunity SET bProfile = p_bProfile WHERE intMemberId = p_intMemberId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityMakeSelectAllByIntCommunity(IN p_intCommunity INT)
BEGIN
  SELECT intCommunityMakeId, intCommunity, intMake FROM tblCommunityMake WHERE intCommunity = p_intCommunity;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CommunityModelSelectAllByIntCommunity(IN p_intCommunity INT)
BEGIN
  SELECT intCommunityModelId, intCommunity, intModel FROM tblCommunityModel WHERE intCommunity = p_intCommunity;
END //
DELIMITER ;

-- GetFewCommunityMembersList: active members who show a driving profile with a photo (community
-- page's scrolling strip).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetFewCommunityMembersList()
BEGIN
  SELECT c.intMemberId, c.vcImage, m.vcUsername
    FROM tblCommunity c JOIN tblMember m ON m.intMemberId = c.intMemberId
   WHERE c.bProfile = 1 AND IFNULL(c.vcImage, '') <> '' AND m.intStatus = 2
   ORDER BY c.dtDate DESC
   LIMIT 20;
END //
DELIMITER ;
