-- Banner ads (clsBannerAds)

-- GetFooterBannerAds: two result sets, the left and the right footer banner (one active banner each;
-- footer banners are type 3 on the banner pages FooterAdLeft and FooterAdRight).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetFooterBannerAds()
BEGIN
  SELECT intBannerId, vcFileName, vcWebAddress FROM tblBannerAds
   WHERE intStatus = 1 AND intType = 3 AND vcPage = 'FooterAdLeft' ORDER BY RAND() LIMIT 1;
  SELECT intBannerId, vcFileName, vcWebAddress FROM tblBannerAds
   WHERE intStatus = 1 AND intType = 3 AND vcPage = 'FooterAdRight' ORDER BY RAND() LIMIT 1;
END //
DELIMITER ;

-- GetRightBannerAdByvcPage: an active banner for the page.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetRightBannerAdByvcPage(IN p_vcPage VARCHAR(100))
BEGIN
  SELECT intBannerId, vcFileName, vcWebAddress FROM tblBannerAds
   WHERE intStatus = 1 AND vcPage = p_vcPage ORDER BY RAND() LIMIT 1;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE BannerAdClickIncrement(IN p_intBannerId INT)
BEGIN
  UPDATE tblBannerAds SET intClicks = intClicks + 1 WHERE intBannerId = p_intBannerId;
END //
DELIMITER ;

-- ---------------------------------------------------------------- banner administration
-- Hits as banner_ads_list shows and invoices them are the banner's clicks (BannerAdClickIncrement
-- counts intClicks): SelectAllBannerAds returns intClicks as intHits, and a reassign (status 1 with
-- @intHits) sets the clicks to the hits left over after the invoiced block.
-- Status: 1 active, 2 invoiced (total exceeded), 3 closed, 4 deleted.
DELIMITER //
CREATE OR REPLACE PROCEDURE SelectBannerPagesList()
BEGIN
  SELECT vcPage, vcPageDesc FROM tblBannerPages ORDER BY vcPageDesc;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectBannerMember()
BEGIN
  SELECT DISTINCT vcName FROM tblBannerAds WHERE intStatus <> 4 AND IFNULL(vcName, '') <> '' ORDER BY vcName;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectBannerName()
BEGIN
  SELECT DISTINCT vcBannerName FROM tblBannerAds WHERE intStatus <> 4 AND IFNULL(vcBannerName, '') <> '' ORDER BY vcBannerName;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectAllBannerAds(IN p_vcPage VARCHAR(100), IN p_vcName VARCHAR(50), IN p_vcBannerName VARCHAR(50))
BEGIN
  SELECT a.intBannerId, a.vcBannerName, a.vcName, a.vcEmailAddress, a.vcPage, IFNULL(p.vcPageDesc, a.vcPage) AS vcPageDesc,
         a.intClicks AS intHits, a.intStatus, a.intType, a.vcFileName, a.vcWebAddress, a.dtCreated
    FROM tblBannerAds a
    LEFT JOIN tblBannerPages p ON p.vcPage = a.vcPage
   WHERE a.intStatus <> 4
     AND (p_vcPage IS NULL OR a.vcPage = p_vcPage)
     AND (p_vcName IS NULL OR a.vcName = p_vcName)
     AND (p_vcBannerName IS NULL OR a.vcBannerName = p_vcBannerName)
   ORDER BY a.intBannerId DESC;
END //
DELIMITER ;

-- BannerAdInsert: a new banner is active at once.
DELIMITER //
CREATE OR REPLACE PROCEDURE BannerAdInsert(OUT p_intBannerId INT, IN p_vcName VARCHAR(50), IN p_vcEmailAddress VARCHAR(100),
  IN p_intType INT, IN p_vcFileName VARCHAR(100), IN p_vcWebAddress VARCHAR(100), IN p_vcPage VARCHAR(100),
  IN p_vcBannerName VARCHAR(50))
BEGIN
  INSERT INTO tblBannerAds (vcName, vcEmailAddress, intType, vcFileName, vcWebAddress, vcPage, vcBannerName, intStatus)
  VALUES (p_vcName, p_vcEmailAddress, p_intType, p_vcFileName, p_vcWebAddress, p_vcPage, p_vcBannerName, 1);
  SET p_intBannerId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE BannerAdStatusUpdate(IN p_intBannerId INT, IN p_intStatus INT, IN p_intHits INT)
BEGIN
  UPDATE tblBannerAds SET intStatus = p_intStatus, intClicks = IFNULL(p_intHits, intClicks)
   WHERE intBannerId = p_intBannerId;
END //
DELIMITER ;
