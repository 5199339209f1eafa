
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

-- ---------------------------------------------------------------- events
DELIMITER //
CREATE OR REPLACE PROCEDURE EventsInsert(IN p_vcTitle VARCHAR(50), IN p_intType INT, IN p_dtStartDate DATETIME,
  IN p_dtEndDate DATETIME, IN p_vcStartTime VARCHAR(20), IN p_vcEndTime VARCHAR(20), IN p_vcVenueName VARCHAR(50),
  IN p_vcVenueAddress VARCHAR(50), IN p_vcVenueCity VARCHAR(50), IN p_intStateID INT, IN p_vcVenueImage VARCHAR(100),
  IN p_vcVenueDescription TEXT, IN p_vcContactPerson VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_vcPhone VARCHAR(50),
  IN p_vcFax VARCHAR(20), IN p_vcWebsite VARCHAR(100), IN p_vcZip VARCHAR(10))
BEGIN
  INSERT INTO tblEvents (vcTitle, intType, dtStartDate, dtEndDate, vcStartTime, vcEndTime, vcVenueName, vcVenueAddress,
                         vcVenueCity, intStateID, vcVenueImage, vcVenueDescription, vcContactPerson, vcEmail, vcPhone,
                         vcFax, vcWebsite, vcZip, intStatus)
  VALUES (p_vcTitle, p_intType, p_dtStartDate, p_dtEndDate, p_vcStartTime, p_vcEndTime, p_vcVenueName, p_vcVenueAddress,
          p_vcVenueCity, p_intStateID, p_vcVenueImage, p_vcVenueDescription, p_vcContactPerson, p_vcEmail, p_vcPhone,
          p_vcFax, p_vcWebsite, p_vcZip, 1);
END //
DELIMITER ;

-- GetEvents: the events calendar. Month (1-12) and Year match the start or end date, Type the
-- event type, intState the state id; @vcWhere is the page's text (" and a.dtEndDate>= getDate()",
-- a = tblEvents), added as given.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetEvents(IN p_Month VARCHAR(10), IN p_Year VARCHAR(10), IN p_Type VARCHAR(10),
  IN p_intState VARCHAR(10), IN p_vcWhere VARCHAR(50))
BEGIN
  SET @i12_sql = CONCAT('SELECT a.intEventId, a.vcTitle, a.intType, a.dtStartDate, a.dtEndDate, ',
    'DATE_FORMAT(a.dtStartDate, ''%m/%d/%Y'') AS vcStartDate, DATE_FORMAT(a.dtEndDate, ''%m/%d/%Y'') AS vcEndDate, ',
    'a.vcVenueName, a.vcVenueCity, a.intStateID, s.vcStateName, a.vcVenueImage ',
    'FROM tblEvents a LEFT JOIN tblState s ON s.intStateID = a.intStateID WHERE a.intStatus = 1 ',
    'AND (IFNULL(?, '''') = '''' OR MONTH(a.dtStartDate) = ? OR MONTH(a.dtEndDate) = ?) ',
    'AND (IFNULL(?, '''') = '''' OR YEAR(a.dtStartDate) = ? OR YEAR(a.dtEndDate) = ?) ',
    'AND (IFNULL(?, '''') = '''' OR a.intType = ?) ',
    'AND (IFNULL(?, '''') = '''' OR a.intStateID = ?) ',
    IFNULL(p_vcWhere, ''));
  SET @i12_m = p_Month, @i12_y = p_Year, @i12_t = p_Type, @i12_s = p_intState;
  PREPARE i12_stmt FROM @i12_sql;
  EXECUTE i12_stmt USING @i12_m, @i12_m, @i12_m, @i12_y, @i12_y, @i12_y, @i12_t, @i12_t, @i12_s, @i12_s;
  DEALLOCATE PREPARE i12_stmt;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetEventsDetails(IN p_intEventId INT)
BEGIN
  SELECT a.intEventId, a.vcTitle, a.intType, a.dtStartDate, a.dtEndDate, a.vcStartTime, a.vcEndTime, a.vcVenueName,
         a.vcVenueAddress, a.vcVenueCity, a.intStateID, s.vcStateName, a.vcZip, a.vcVenueImage, a.vcVenueDescription,
         a.vcContactPerson, a.vcEmail, a.vcPhone, a.vcFax, a.vcWebsite
    FROM tblEvents a LEFT JOIN tblState s ON s.intStateID = a.intStateID
   WHERE a.intEventId = p_intEventId AND a.intStatus = 1;
END //
DELIMITER ;
