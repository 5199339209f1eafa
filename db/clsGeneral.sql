
DELIMITER //
CREATE OR REPLACE PROCEDURE CountrySelectAll()
BEGIN
  -- Ordered by id: the pages preselect list index 233 (USA, id 233, after their "Select..." row).
  SELECT intCountry, CName FROM tblCountry ORDER BY intCountry;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE StateGet(IN p_vccountryname INT)
BEGIN
  SELECT intStateID, vcStateName FROM tblState WHERE intCountry = p_vccountryname ORDER BY vcStateName;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ForgotPassword(IN p_vcName VARCHAR(50))
BEGIN
  -- @vcName: a user name (forgot_password) or the e-mail address (forum_forgot_password).
  -- Only a hash of a password is kept, so the member found gets a new random password, which the page mails.
  DECLARE v_vcPassword VARCHAR(10) DEFAULT LOWER(HEX(RANDOM_BYTES(5)));
  UPDATE tblMember SET vcPassword = PasswordHash(HEX(RANDOM_BYTES(8)), v_vcPassword)
   WHERE (vcUsername = p_vcName OR vcEmail = p_vcName) AND intStatus <> 3;
  SELECT vcEmail, vcUsername, v_vcPassword AS vcPassword, vcFirstName
    FROM tblMember
   WHERE (vcUsername = p_vcName OR vcEmail = p_vcName) AND intStatus <> 3;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE BugReportInsert(IN p_vcName VARCHAR(50), IN p_vcEmail VARCHAR(50), IN p_vcDescription TEXT)
BEGIN
  INSERT INTO tblBugReport (vcName, vcEmail, vcDescription, intStatus, dtDate)
  VALUES (p_vcName, p_vcEmail, p_vcDescription, 1, NOW());  -- 1 = open: bugreport_list's default view (UpdateBug closes with 2)
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ContactusInsert(IN p_vcName VARCHAR(20), IN p_vcEmail VARCHAR(50), IN p_vcAddress VARCHAR(50),
  IN p_vcJobTitle VARCHAR(50), IN p_vcCompany VARCHAR(50), IN p_vcCity VARCHAR(50), IN p_vcStateName VARCHAR(50),
  IN p_vcZip VARCHAR(10), IN p_vcPhone VARCHAR(20), IN p_vcFax VARCHAR(50), IN p_vcComments TEXT)
BEGIN
  INSERT INTO tblContactUs (vcName, vcEmail, vcAddress, vcJobTitle, vcCompany, vcCity, vcStateName, vcZip, vcPhone, vcFax, vcComments, dtDate)
  VALUES (p_vcName, p_vcEmail, p_vcAddress, p_vcJobTitle, p_vcCompany, p_vcCity, p_vcStateName, p_vcZip, p_vcPhone, p_vcFax, p_vcComments, NOW());
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ContactList()
BEGIN
  SELECT intContactID, vcName, vcEmail, vcAddress, vcJobTitle, vcCompany, vcCity, vcStateName, vcZip, vcPhone, vcFax, vcComments, dtDate
    FROM tblContactUs
   ORDER BY intContactID DESC;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ContactListbyID(IN p_intContactID INT)
BEGIN
  SELECT intContactID, vcName, vcEmail, vcAddress, vcJobTitle, vcCompany, vcCity, vcStateName, vcZip, vcPhone, vcFax, vcComments, dtDate
    FROM tblContactUs
   WHERE intContactID = p_intContactID;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE ContactsDeleteByID(IN p_intContactID INT)
BEGIN
  DELETE FROM tblContactUs WHERE intContactID = p_intContactID;
END //
DELIMITER ;

-- NewsLetterSignUpInsert: intSuccess 2 when the address is already signed up, else 1.
DELIMITER //
CREATE OR REPLACE PROCEDURE NewsLetterSignUpInsert(IN p_vcEmail VARCHAR(50), IN p_vcName VARCHAR(50), OUT p_intSuccess INT)
BEGIN
  IF EXISTS (SELECT 1 FROM tblNewsLetterSignUp WHERE vcEmail = p_vcEmail) THEN
    SET p_intSuccess = 2;
  ELSE
    INSERT INTO tblNewsLetterSignUp (vcEmail, vcName) VALUES (p_vcEmail, p_vcName);
    SET p_intSuccess = 1;
  END IF;
END //
DELIMITER ;
