
-- ---------------------------------------------------------------- models of one make
DELIMITER //
CREATE OR REPLACE PROCEDURE ModelGet(IN p_intmake INT)
BEGIN
  SELECT intModel, vcModel FROM tblModel WHERE intMake = p_intmake AND intStatus = 1 ORDER BY vcModel;
END //
DELIMITER ;

-- PresentModelsByMake: the models of a make (the add-vehicle page's model list).
DELIMITER //
CREATE OR REPLACE PROCEDURE PresentModelsByMake(IN p_intmake INT)
BEGIN
  CALL ModelGet(p_intmake);
END //
DELIMITER ;

-- ---------------------------------------------------------------- every model (the search-link pages before a make is chosen)
DELIMITER //
CREATE OR REPLACE PROCEDURE ModelSelectAll()
BEGIN
  SELECT intModel, vcModel FROM tblModel WHERE intStatus = 1 ORDER BY vcModel, intModel;
END //
DELIMITER ;

-- MakeModelsGet: the models of the makes the page names in its text "and intMake in (1,2)".
DELIMITER //
CREATE OR REPLACE PROCEDURE MakeModelsGet(IN p_vcMake VARCHAR(400))
BEGIN
  SET @sqlModels = CONCAT('SELECT intModel, vcModel, intMake FROM tblModel WHERE intStatus = 1 ', IFNULL(p_vcMake, ''),
                          ' ORDER BY vcModel');
  PREPARE stModels FROM @sqlModels;
  EXECUTE stModels;
  DEALLOCATE PREPARE stModels;
END //
DELIMITER ;
