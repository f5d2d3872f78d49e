-- The service's log database (MariaDB). Safe to load again: nothing is dropped.
CREATE DATABASE IF NOT EXISTS ClaimSearchINFO;
CREATE USER IF NOT EXISTS 'claimsearch'@'localhost' IDENTIFIED BY 'claimsearch';
GRANT ALL PRIVILEGES ON ClaimSearchINFO.* TO 'claimsearch'@'localhost';
USE ClaimSearchINFO;

CREATE TABLE IF NOT EXISTS ServiceLog (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    RequestUri TEXT,
    RequestMessage LONGTEXT,
    ResMessage LONGTEXT
);

DELIMITER //
CREATE OR REPLACE PROCEDURE sp_TPA_InsertServiceLog(IN RequestUri TEXT, IN RequestMessage LONGTEXT)
BEGIN
    INSERT INTO ServiceLog (RequestUri, RequestMessage) VALUES (RequestUri, RequestMessage);
    SELECT LAST_INSERT_ID() AS Id;
END //

CREATE OR REPLACE PROCEDURE SP_UpdateLogs(IN Id INT, IN ResMessage LONGTEXT)
BEGIN
    UPDATE ServiceLog s SET s.ResMessage = ResMessage WHERE s.Id = Id;
END //
DELIMITER ;
