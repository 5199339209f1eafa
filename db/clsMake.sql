
-- ---------------------------------------------------------------- valuation (tblHVT) lookups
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

-- ---------------------------------------------------------------- make list for the dropdowns
DELIMITER //
CREATE OR REPLACE PROCEDURE MakeSelectAll()
BEGIN
  SELECT intMake, vcMake FROM tblMake WHERE intStatus = 1 ORDER BY vcMake;
END //
DELIMITER ;

-- ---------------------------------------------------------------- valuation guide lookups (tblHVT)
-- The fastest-appreciating lookups take a year range: @vcFromYear .. @vcToYear, either end left NULL is open.
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVMakesforFastAppCarYear(IN p_vcFromYear VARCHAR(50), IN p_vcToYear VARCHAR(50))
BEGIN
  SELECT DISTINCT vcMake FROM tblHVT
   WHERE IFNULL(vcMake, '') <> ''
     AND (NULLIF(p_vcFromYear, '') IS NULL OR vcYear >= p_vcFromYear)
     AND (NULLIF(p_vcToYear, '') IS NULL OR vcYear <= p_vcToYear)
   ORDER BY vcMake;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVModelsforFastAppCarMakeAndYear(IN p_vcFromYear VARCHAR(50), IN p_vcToYear VARCHAR(50), IN p_vcMake VARCHAR(50))
BEGIN
  SELECT DISTINCT vcModel FROM tblHVT
   WHERE IFNULL(vcModel, '') <> ''
     AND (NULLIF(p_vcFromYear, '') IS NULL OR vcYear >= p_vcFromYear)
     AND (NULLIF(p_vcToYear, '') IS NULL OR vcYear <= p_vcToYear)
     AND (NULLIF(p_vcMake, '') IS NULL OR vcMake = p_vcMake)
   ORDER BY vcModel;
END //
DELIMITER ;

-- The quick valuation lookups: the makes of a year, the models of a year and make (a filter left NULL does not narrow).
DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVMakesforYear(IN p_vcYear VARCHAR(50))
BEGIN
  SELECT DISTINCT vcMake FROM tblHVT
   WHERE IFNULL(vcMake, '') <> '' AND (p_vcYear IS NULL OR vcYear = p_vcYear)
   ORDER BY vcMake;
END //
DELIMITER ;

DELIMITER //
CREATE OR REPLACE PROCEDURE GetAllIVModelsforMakeAndYear(IN p_vcYear VARCHAR(50), IN p_vcMake VARCHAR(50))
BEGIN
  SELECT DISTINCT vcModel FROM tblHVT
   WHERE IFNULL(vcModel, '') <> '' AND (p_vcYear IS NULL OR vcYear = p_vcYear)
     AND (p_vcMake IS NULL OR vcMake = p_vcMake)
   ORDER BY vcModel;
END //
DELIMITER ;
