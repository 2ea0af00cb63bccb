-- The Unit Master database: loaded by start.sh, and again on every start without loss.
CREATE DATABASE IF NOT EXISTS UnitMaster;
CREATE USER IF NOT EXISTS 'unitmaster'@'localhost' IDENTIFIED BY 'unitmaster';
GRANT ALL ON UnitMaster.* TO 'unitmaster'@'localhost';
USE UnitMaster;

CREATE TABLE IF NOT EXISTS tbUnitMaster (
    UnitId INT AUTO_INCREMENT PRIMARY KEY,
    UnitNm VARCHAR(150) NOT NULL,
    Description VARCHAR(500) NOT NULL DEFAULT ''
);

-- Items are measured in units: a unit that an item refers to is in use, and is not deleted.
CREATE TABLE IF NOT EXISTS tbItemMaster (
    ItemId INT AUTO_INCREMENT PRIMARY KEY,
    ItemNm VARCHAR(150) NOT NULL,
    UnitId INT NOT NULL,
    FOREIGN KEY (UnitId) REFERENCES tbUnitMaster (UnitId)
);

-- flag 1 insert, 2 list, 3 one unit, 4 delete, 5 update. ResultId: '1' saved, '2' the name exists;
-- on delete '0' deleted, '1' in use. Columns are named through an alias, as the parameters share their names.
DROP PROCEDURE IF EXISTS sp_tbUnitMaster;
DELIMITER //
CREATE PROCEDURE sp_tbUnitMaster(
    IN flag INT, IN UnitId INT, IN UnitNm VARCHAR(150), IN Description VARCHAR(500),
    OUT ResultId VARCHAR(150), OUT OutParaID VARCHAR(150), OUT OutParaTable VARCHAR(150))
BEGIN
    IF flag = 1 THEN
        IF EXISTS (SELECT 1 FROM tbUnitMaster u WHERE u.UnitNm = UnitNm) THEN
            SET ResultId = '2';
        ELSE
            INSERT INTO tbUnitMaster (UnitNm, Description) VALUES (UnitNm, Description);
            SET ResultId = '1';
        END IF;
    ELSEIF flag = 2 THEN
        SELECT u.UnitId, u.UnitNm, u.Description FROM tbUnitMaster u ORDER BY u.UnitId;
    ELSEIF flag = 3 THEN
        SELECT u.UnitId, u.UnitNm, u.Description FROM tbUnitMaster u WHERE u.UnitId = UnitId;
    ELSEIF flag = 4 THEN
        IF EXISTS (SELECT 1 FROM tbItemMaster i WHERE i.UnitId = UnitId) THEN
            SET ResultId = '1';
        ELSE
            DELETE u FROM tbUnitMaster u WHERE u.UnitId = UnitId;
            SET ResultId = '0';
        END IF;
    ELSEIF flag = 5 THEN
        IF EXISTS (SELECT 1 FROM tbUnitMaster u WHERE u.UnitNm = UnitNm AND u.UnitId <> UnitId) THEN
            SET ResultId = '2';
        ELSE
            UPDATE tbUnitMaster u SET u.UnitNm = UnitNm, u.Description = Description WHERE u.UnitId = UnitId;
            SET ResultId = '1';
        END IF;
    END IF;
END//
DELIMITER ;
