
-- ---------------------------------------------------------------- issue 6: valuation (tblHVT) lookups
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVYears()
BEGIN
  SELECT DISTINCT vcYear FROM tblHVT WHERE IFNULL(vcYear, '') <> '' ORDER BY vcYear;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVMakes()
BEGIN
  SELECT DISTINCT vcMake FROM tblHVT WHERE IFNULL(vcMake, '') <> '' ORDER BY vcMake;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVModelsforMake(IN p_vcMake VARCHAR(50))
BEGIN
  SELECT DISTINCT vcModel FROM tblHVT WHERE vcMake = p_vcMake AND IFNULL(vcModel, '') <> '' ORDER BY vcModel;
END //
DELIMITER ;

-- GetMaxEvalDate: the latest evaluation date; no row while tblHVT is empty (the callers read
-- GetDateTime(0) whenever a row comes back).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetMaxEvalDate()
BEGIN
  SELECT MAX(dtEvalDate) AS dtEvalDate FROM tblHVT HAVING MAX(dtEvalDate) IS NOT NULL;
END //
DELIMITER ;

-- ---------------------------------------------------------------- issue 5: make list for the dropdowns
DELIMITER //
CREATE OR REPLACE PROCEDURE MakeSelectAll()
BEGIN
  SELECT intMake, vcMake FROM tblMake WHERE intStatus = 1 ORDER BY vcMake;
END //
DELIMITER ;
