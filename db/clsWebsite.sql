-- clsWebsite: the dealers' small web sites (one tblDealerSite row per dealer).

-- InsertDealerSiteDetails: saves the dealer's site title and colour (inserting the row the first
-- time). intSuccess 0 saved, 1 another dealer's site has that title. @intTempId (in/out) is the
-- site's template id; a new site gets its own row id.
DELIMITER //
CREATE OR REPLACE PROCEDURE InsertDealerSiteDetails(INOUT p_intTempId INT, IN p_intDealerId INT, IN p_vcSiteColor VARCHAR(50),
  IN p_vcSiteTitle VARCHAR(100), OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblDealerSite WHERE vcSiteTitle = TRIM(p_vcSiteTitle) AND intDealerId <> p_intDealerId) THEN
    SET p_intSuccess = 1;
  ELSEIF EXISTS (SELECT 1 FROM tblDealerSite WHERE intDealerId = p_intDealerId) THEN
    UPDATE tblDealerSite SET vcSiteColor = p_vcSiteColor, vcSiteTitle = TRIM(p_vcSiteTitle)
     WHERE intDealerId = p_intDealerId;
    SET p_intTempId = (SELECT intTempId FROM tblDealerSite WHERE intDealerId = p_intDealerId LIMIT 1);
    SET p_intSuccess = 0;
  ELSE
    INSERT INTO tblDealerSite (intDealerId, intTempId, vcSiteColor, vcSiteTitle)
    VALUES (p_intDealerId, NULLIF(p_intTempId, 0), p_vcSiteColor, TRIM(p_vcSiteTitle));
    UPDATE tblDealerSite SET intTempId = IFNULL(intTempId, intDealerSiteId) WHERE intDealerSiteId = LAST_INSERT_ID();
    SET p_intTempId = (SELECT intTempId FROM tblDealerSite WHERE intDealerId = p_intDealerId LIMIT 1);
    SET p_intSuccess = 0;
  END IF;
END //
DELIMITER ;

-- SelectDealerSiteDetailsByDealerId: the dealer's site row.
DELIMITER //
CREATE OR REPLACE PROCEDURE SelectDealerSiteDetailsByDealerId(IN p_intDealerId INT)
BEGIN
  SELECT intDealerSiteId, intDealerId, intTempId, vcSiteColor, vcSiteTitle, vcHomeText, vcServicesText, vcLocateText,
         vcContactText
    FROM tblDealerSite WHERE intDealerId = p_intDealerId;
END //
DELIMITER ;

-- UpdateDealerSite{Home,Services,Contact,Locate}Text: one page's text of the dealer's site.
DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateDealerSiteHomeText(IN p_intDealerId INT, IN p_vcHomeText TEXT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblDealerSite WHERE intDealerId = p_intDealerId) THEN
    UPDATE tblDealerSite SET vcHomeText = p_vcHomeText WHERE intDealerId = p_intDealerId;
  ELSE
    INSERT INTO tblDealerSite (intDealerId, vcHomeText) VALUES (p_intDealerId, p_vcHomeText);
  END IF;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateDealerSiteServicesText(IN p_intDealerId INT, IN p_vcServicesText TEXT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblDealerSite WHERE intDealerId = p_intDealerId) THEN
    UPDATE tblDealerSite SET vcServicesText = p_vcServicesText WHERE intDealerId = p_intDealerId;
  ELSE
    INSERT INTO tblDealerSite (intDealerId, vcServicesText) VALUES (p_intDealerId, p_vcServicesText);
  END IF;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateDealerSiteContactText(IN p_intDealerId INT, IN p_vcContactText TEXT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblDealerSite WHERE intDealerId = p_intDealerId) THEN
    UPDATE tblDealerSite SET vcContactText = p_vcContactText WHERE intDealerId = p_intDealerId;
  ELSE
    INSERT INTO tblDealerSite (intDealerId, vcContactText) VALUES (p_intDealerId, p_vcContactText);
  END IF;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE UpdateDealerSiteLocateText(IN p_intDealerId INT, IN p_vcLocateText TEXT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblDealerSite WHERE intDealerId = p_intDealerId) THEN
    UPDATE tblDealerSite SET vcLocateText = p_vcLocateText WHERE intDealerId = p_intDealerId;
  ELSE
    INSERT INTO tblDealerSite (intDealerId, vcLocateText) VALUES (p_intDealerId, p_vcLocateText);
  END IF;
END //
DELIMITER ;
