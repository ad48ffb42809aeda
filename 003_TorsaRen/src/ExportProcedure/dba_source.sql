-- Oracle's dba_source over MariaDB's stored procedures, for the ExportProcedure tool (see README). Load it into a
-- database of its own; it reads every schema's procedures from information_schema. Line 1 of each procedure is
-- "PROCEDURE name(parameters)", as in Oracle; the body follows one line a row (up to 100000 lines, seq_1_to_100000
-- of MariaDB's Sequence engine numbers them).
CREATE OR REPLACE VIEW dba_source AS
SELECT r.OWNER, r.NAME, r.TYPE, s.seq AS LINE,
       TRIM(TRAILING '\r' FROM SUBSTRING_INDEX(SUBSTRING_INDEX(r.SRC, '\n', s.seq), '\n', -1)) AS TEXT
FROM (SELECT ROUTINE_SCHEMA AS OWNER, ROUTINE_NAME AS NAME, ROUTINE_TYPE AS TYPE,
             CONCAT('PROCEDURE ', ROUTINE_NAME, '(',
                    IFNULL((SELECT GROUP_CONCAT(CONCAT_WS(' ', p.PARAMETER_MODE, p.PARAMETER_NAME, p.DTD_IDENTIFIER)
                                                ORDER BY p.ORDINAL_POSITION SEPARATOR ', ')
                            FROM information_schema.PARAMETERS p
                            WHERE p.SPECIFIC_SCHEMA = ROUTINE_SCHEMA AND p.SPECIFIC_NAME = ROUTINE_NAME
                              AND p.ROUTINE_TYPE = 'PROCEDURE'), ''),
                    ')\n', ROUTINE_DEFINITION) AS SRC
      FROM information_schema.ROUTINES
      WHERE ROUTINE_TYPE = 'PROCEDURE') r
JOIN seq_1_to_100000 s ON s.seq <= 1 + LENGTH(r.SRC) - LENGTH(REPLACE(r.SRC, '\n', ''));
