
-- ---------------------------------------------------------------- categories admin
-- GetAllCategories / GetSearchedCategories: the admin grid (newest first); the search runs the
-- page's text " and vcCategory like '%x%' order by intType" after the fixed condition.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllCategories()
BEGIN
  SELECT intCategoryID AS intCategoryId, vcCategory, intType, vcImage
    FROM tblCategory WHERE intStatus = 1 ORDER BY intCategoryID DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetSearchedCategories(IN p_vcSearch VARCHAR(50))
BEGIN
  SET @sql = CONCAT('SELECT intCategoryID AS intCategoryId, vcCategory, intType, vcImage FROM tblCategory WHERE intStatus = 1 ',
                    IFNULL(p_vcSearch, ''));
  PREPARE st FROM @sql;
  EXECUTE st;
  DEALLOCATE PREPARE st;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetCategoryDetails(IN p_intCategoryId INT)
BEGIN
  SELECT intCategoryID, vcCategory, intType, vcImage FROM tblCategory WHERE intCategoryID = p_intCategoryId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CategoryInsert(OUT p_intCategoryId INT, IN p_vcCategory VARCHAR(50), IN p_intType INT,
  IN p_vcImage VARCHAR(50))
BEGIN
  INSERT INTO tblCategory (vcCategory, intType, vcImage, intStatus) VALUES (TRIM(p_vcCategory), p_intType, p_vcImage, 1);
  SET p_intCategoryId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE CategoryUpdate(IN p_intCategoryId INT, IN p_vcCategory VARCHAR(50), IN p_intType INT,
  IN p_vcImage VARCHAR(50))
BEGIN
  UPDATE tblCategory SET vcCategory = TRIM(p_vcCategory), intType = p_intType, vcImage = p_vcImage
   WHERE intCategoryID = p_intCategoryId;
END //
DELIMITER ;

-- CategoryDelete: the page sends status 0 (off the lists).
DELIMITER //
CREATE OR REPLACE PROCEDURE CategoryDelete(IN p_intCategoryId INT, IN p_intStatus INT)
BEGIN
  UPDATE tblCategory SET intStatus = p_intStatus WHERE intCategoryID = p_intCategoryId;
END //
DELIMITER ;

-- CategoryGet (CategorySelectAll, VehicleCategories): the categories of one type for the dropdowns.
DELIMITER //
CREATE OR REPLACE PROCEDURE CategoryGet(IN p_intType INT)
BEGIN
  SELECT intCategoryID, vcCategory, intType FROM tblCategory
   WHERE intStatus = 1 AND (p_intType IS NULL OR intType = p_intType) ORDER BY vcCategory;
END //
DELIMITER ;

-- PresentCategories: the active categories of a type (1 vehicles, 2 parts).
DELIMITER //
CREATE OR REPLACE PROCEDURE PresentCategories(IN p_intType INT)
BEGIN
  CALL CategoryGet(p_intType);
END //
DELIMITER ;

-- PresentPartTypeOfCategory: the part types of a category.
DELIMITER //
CREATE OR REPLACE PROCEDURE PresentPartTypeOfCategory(IN p_intCategoryId INT)
BEGIN
  SELECT intPartTypeID, vcPartType FROM tblPartType
   WHERE intCategoryID = p_intCategoryId AND intStatus = 1 ORDER BY vcPartType;
END //
DELIMITER ;

-- CategoryPartTypesGet: the part types of the categories the page names in its text
-- "and intCategoryId in (1,2)" (parts.aspx).
DELIMITER //
CREATE OR REPLACE PROCEDURE CategoryPartTypesGet(IN p_vcCategory VARCHAR(400))
BEGIN
  SET @sqlParts = CONCAT('SELECT intPartTypeID, vcPartType, intCategoryID FROM tblPartType WHERE intStatus = 1 ',
                         IFNULL(p_vcCategory, ''), ' ORDER BY vcPartType');
  PREPARE stParts FROM @sqlParts;
  EXECUTE stParts;
  DEALLOCATE PREPARE stParts;
END //
DELIMITER ;
