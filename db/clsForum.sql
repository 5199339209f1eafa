-- Stored procedures of clsForum (src/clsForum.cs): forum categories, forums (tblForumPost), topics and replies.
-- Period filter used by the forum lists (@intYear, @intMonth, @intType):
--   intType 1  = the current forum: topics posted in intYear or later (intMonth ignored);
--   intType -1 = the archive: topics posted in intYear and, when intMonth > 0, in that month.

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumCategoriesSelect()
BEGIN
  -- Newest first (the admin's list).
  SELECT intCatId, vcCatName, dtDate FROM tblForumCategory ORDER BY intCatId DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumCategoriesSelectByForumTopicYear(IN p_intYear INT, IN p_intMonth INT, IN p_intType INT)
BEGIN
  -- The current forum lists every category; the archive only those with topics in the period.
  SELECT c.intCatId, c.vcCatName
    FROM tblForumCategory c
   WHERE c.intStatus = 1
     AND (IFNULL(p_intType, 1) <> -1 OR EXISTS (
          SELECT 1 FROM tblForumPost p JOIN tblForumTopic t ON t.intForumPostId = p.intForumPostId
           WHERE p.intCatId = c.intCatId AND YEAR(t.dtDate) = p_intYear
             AND (p_intMonth <= 0 OR MONTH(t.dtDate) = p_intMonth)))
   ORDER BY c.vcCatName;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForums(IN p_intYear INT, IN p_intMonth INT, IN p_intType INT)
BEGIN
  -- Forums with their topic and post counts in the period; the archive lists only forums with topics in it.
  SELECT * FROM (
    SELECT p.intForumPostId, p.intCatId, p.vcPostTitle, p.vcPostDesc,
           p_intYear AS intYear, p_intMonth AS intMonth,
           (SELECT COUNT(*) FROM tblForumTopic t WHERE t.intForumPostId = p.intForumPostId
             AND IF(IFNULL(p_intType, 1) = -1, YEAR(t.dtDate) = p_intYear AND (p_intMonth <= 0 OR MONTH(t.dtDate) = p_intMonth),
                    YEAR(t.dtDate) >= p_intYear)) AS intTopics,
           (SELECT COUNT(*) FROM tblForumTopic t JOIN tblForumReply r ON r.intForumTopicId = t.intForumTopicId
             WHERE t.intForumPostId = p.intForumPostId
             AND IF(IFNULL(p_intType, 1) = -1, YEAR(t.dtDate) = p_intYear AND (p_intMonth <= 0 OR MONTH(t.dtDate) = p_intMonth),
                    YEAR(t.dtDate) >= p_intYear)) AS intPosts,
           (SELECT MAX(COALESCE(t.dtLastDate, t.dtDate)) FROM tblForumTopic t WHERE t.intForumPostId = p.intForumPostId
             AND IF(IFNULL(p_intType, 1) = -1, YEAR(t.dtDate) = p_intYear AND (p_intMonth <= 0 OR MONTH(t.dtDate) = p_intMonth),
                    YEAR(t.dtDate) >= p_intYear)) AS dtLastPost
      FROM tblForumPost p
     WHERE p.intStatus = 1) f
   WHERE IFNULL(p_intType, 1) <> -1 OR f.intTopics > 0
   ORDER BY f.vcPostTitle;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForumTopicsByForumPostId(IN p_intForumPostId INT, IN p_intYear INT, IN p_intMonth INT, IN p_intType INT)
BEGIN
  SELECT t.intForumTopicId, t.intForumPostId, t.vcName, t.vcTopic, t.intReplies, t.intViews,
         t.dtDate, COALESCE(t.dtLastDate, t.dtDate) AS dtLastDate
    FROM tblForumTopic t
   WHERE t.intForumPostId = p_intForumPostId
     AND IF(IFNULL(p_intType, 1) = -1, YEAR(t.dtDate) = p_intYear AND (p_intMonth <= 0 OR MONTH(t.dtDate) = p_intMonth),
            YEAR(t.dtDate) >= p_intYear)
   ORDER BY COALESCE(t.dtLastDate, t.dtDate) DESC, t.intForumTopicId DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumCategoryList()
BEGIN
  SELECT intCatId, vcCatName FROM tblForumCategory WHERE intStatus = 1 ORDER BY vcCatName;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForumCategory(IN p_intCatId INT)
BEGIN
  SELECT intCatId, vcCatName FROM tblForumCategory WHERE intCatId = p_intCatId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumCategoryInsert(OUT p_intCatId INT, IN p_vcCatName VARCHAR(200))
BEGIN
  INSERT INTO tblForumCategory (vcCatName, intStatus, dtDate) VALUES (p_vcCatName, 1, NOW());
  SET p_intCatId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumCategoryUpdate(IN p_intCatId INT, IN p_vcCatName VARCHAR(200))
BEGIN
  UPDATE tblForumCategory SET vcCatName = p_vcCatName WHERE intCatId = p_intCatId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumPostDeleteByCategoryId(IN p_intCatId INT)
BEGIN
  DELETE r FROM tblForumReply r JOIN tblForumTopic t ON t.intForumTopicId = r.intForumTopicId
    JOIN tblForumPost p ON p.intForumPostId = t.intForumPostId WHERE p.intCatId = p_intCatId;
  DELETE t FROM tblForumTopic t JOIN tblForumPost p ON p.intForumPostId = t.intForumPostId WHERE p.intCatId = p_intCatId;
  DELETE FROM tblForumPost WHERE intCatId = p_intCatId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumCategoryDelete(IN p_intCatId INT)
BEGIN
  -- A category goes with its forums, their topics and replies.
  CALL ForumPostDeleteByCategoryId(p_intCatId);
  DELETE FROM tblForumCategory WHERE intCatId = p_intCatId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumPostsSelectByCategoryId(IN p_intCatId INT)
BEGIN
  -- Category 0 (the moderation page's "Select") lists every forum; newest first.
  SELECT p.intForumPostId, p.intCatId, c.vcCatName, p.vcPostTitle, p.vcPostDesc, p.dtDate
    FROM tblForumPost p LEFT JOIN tblForumCategory c ON c.intCatId = p.intCatId
   WHERE IFNULL(p_intCatId, 0) = 0 OR p.intCatId = p_intCatId
   ORDER BY p.intForumPostId DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForumPostsList(IN p_intCatId INT)
BEGIN
  SELECT intForumPostId, vcPostTitle FROM tblForumPost
   WHERE intCatId = p_intCatId AND intStatus = 1 ORDER BY vcPostTitle;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForumPost(IN p_intForumPostId INT)
BEGIN
  SELECT intForumPostId, intCatId, vcPostTitle, vcPostDesc FROM tblForumPost WHERE intForumPostId = p_intForumPostId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumPostInsert(OUT p_intForumPostId INT, IN p_intCatId INT, IN p_vcPostTitle VARCHAR(50), IN p_vcPostDesc VARCHAR(200))
BEGIN
  INSERT INTO tblForumPost (intCatId, vcPostTitle, vcPostDesc, intStatus, dtDate)
  VALUES (p_intCatId, p_vcPostTitle, p_vcPostDesc, 1, NOW());
  SET p_intForumPostId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumPostUpdate(IN p_intForumPostId INT, IN p_intCatId INT, IN p_vcPostTitle VARCHAR(50), IN p_vcPostDesc VARCHAR(200))
BEGIN
  UPDATE tblForumPost SET intCatId = p_intCatId, vcPostTitle = p_vcPostTitle, vcPostDesc = p_vcPostDesc
   WHERE intForumPostId = p_intForumPostId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumPostDelete(IN p_intForumPostId INT)
BEGIN
  DELETE r FROM tblForumReply r JOIN tblForumTopic t ON t.intForumTopicId = r.intForumTopicId
   WHERE t.intForumPostId = p_intForumPostId;
  DELETE FROM tblForumTopic WHERE intForumPostId = p_intForumPostId;
  DELETE FROM tblForumPost WHERE intForumPostId = p_intForumPostId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumTopicInsert(OUT p_intForumTopicId INT, IN p_intForumPostId INT, IN p_vcName VARCHAR(50), IN p_vcTopic VARCHAR(100))
BEGIN
  INSERT INTO tblForumTopic (intForumPostId, vcName, vcTopic, intReplies, intViews, dtLastDate, dtDate)
  VALUES (p_intForumPostId, p_vcName, p_vcTopic, 0, 0, NOW(), NOW());
  SET p_intForumTopicId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumTopicUpdate(IN p_intForumTopicId INT, IN p_vcTopic VARCHAR(100))
BEGIN
  UPDATE tblForumTopic SET vcTopic = p_vcTopic WHERE intForumTopicId = p_intForumTopicId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumTopicDelete(IN p_intForumTopicId INT)
BEGIN
  DELETE FROM tblForumReply WHERE intForumTopicId = p_intForumTopicId;
  DELETE FROM tblForumTopic WHERE intForumTopicId = p_intForumTopicId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForumTopicById(IN p_intForumTopicId INT)
BEGIN
  -- vcReply: the topic's message, its first reply (car_newtopic writes it with the topic).
  SELECT t.intForumTopicId, t.intForumPostId, t.vcName, t.vcTopic, t.intReplies, t.intViews, t.dtDate, t.dtLastDate,
         (SELECT r.vcReply FROM tblForumReply r WHERE r.intForumTopicId = t.intForumTopicId
           ORDER BY r.intForumReplyId LIMIT 1) AS vcReply
    FROM tblForumTopic t WHERE t.intForumTopicId = p_intForumTopicId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE IncrementForumTopicViewsCount(IN p_intForumTopicId INT)
BEGIN
  UPDATE tblForumTopic SET intViews = intViews + 1 WHERE intForumTopicId = p_intForumTopicId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE IncrementForumTopicRepliesCount(IN p_intForumTopicId INT, IN p_dtLastDate DATETIME)
BEGIN
  UPDATE tblForumTopic SET intReplies = intReplies + 1, dtLastDate = p_dtLastDate WHERE intForumTopicId = p_intForumTopicId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumReplyInsert(OUT p_intForumReplyId INT, IN p_intForumTopicId INT, IN p_vcName VARCHAR(50), IN p_vcReply TEXT)
BEGIN
  INSERT INTO tblForumReply (intForumTopicId, vcName, vcReply, dtDate) VALUES (p_intForumTopicId, p_vcName, p_vcReply, NOW());
  SET p_intForumReplyId = LAST_INSERT_ID();
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumReplyUpdate(IN p_intForumReplyId INT, IN p_vcReply TEXT)
BEGIN
  UPDATE tblForumReply SET vcReply = p_vcReply WHERE intForumReplyId = p_intForumReplyId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumReplyDelete(IN p_intForumReplyId INT)
BEGIN
  DELETE FROM tblForumReply WHERE intForumReplyId = p_intForumReplyId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE SelectForumRepliesByForumTopicId(IN p_intForumTopicId INT)
BEGIN
  SELECT r.intForumReplyId, r.intForumTopicId, t.vcTopic, r.vcName, r.vcReply, r.dtDate
    FROM tblForumReply r JOIN tblForumTopic t ON t.intForumTopicId = r.intForumTopicId
   WHERE r.intForumTopicId = p_intForumTopicId
   ORDER BY r.intForumReplyId;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForumSearch(IN p_vcKeyword VARCHAR(100), IN p_vcName VARCHAR(100), IN p_intForumPostId VARCHAR(10), IN p_intCatId VARCHAR(10))
BEGIN
  -- A filter left out arrives NULL. The keyword matches a topic's title or any of its messages;
  -- the member name matches the topic's poster or any replier.
  SELECT t.intForumTopicId, t.intForumPostId, t.vcTopic, t.vcName, t.intReplies, t.intViews, t.dtDate,
         p.vcPostTitle, c.vcCatName
    FROM tblForumTopic t
    JOIN tblForumPost p ON p.intForumPostId = t.intForumPostId
    JOIN tblForumCategory c ON c.intCatId = p.intCatId
   WHERE (p_intCatId IS NULL OR p.intCatId = CAST(p_intCatId AS SIGNED))
     AND (p_intForumPostId IS NULL OR t.intForumPostId = CAST(p_intForumPostId AS SIGNED))
     AND (p_vcKeyword IS NULL OR t.vcTopic LIKE CONCAT('%', p_vcKeyword, '%')
          OR EXISTS (SELECT 1 FROM tblForumReply r WHERE r.intForumTopicId = t.intForumTopicId
                      AND r.vcReply LIKE CONCAT('%', p_vcKeyword, '%')))
     AND (p_vcName IS NULL OR t.vcName = p_vcName
          OR EXISTS (SELECT 1 FROM tblForumReply r WHERE r.intForumTopicId = t.intForumTopicId AND r.vcName = p_vcName))
   ORDER BY COALESCE(t.dtLastDate, t.dtDate) DESC, t.intForumTopicId DESC;
END //
DELIMITER ;
