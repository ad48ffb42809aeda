-- Oracle's dba_source over MariaDB's stored procedures, for the ExportProcedure tool (see README). Load it into a
-- database of its own; it reads every schema's procedures from information_schema. Line 1 of each procedure is
-- "PROCEDURE name(parameters)", as in Oracle; the body follows one line a row (up to 100000 lines, numbered by
-- seq_1_to_100000 of MariaDB's Sequence engine). The GROUP BY keeps r a table of its own, built once.
CREATE OR REPLACE VIEW dba_source AS
SELECT r.OWNER, r.NAME, r.TYPE, s.seq AS LINE,
       TRIM(TRAILING '\r' FROM SUBSTRING_INDEX(SUBSTRING_INDEX(r.SRC, '\n', s.seq), '\n', -1)) AS TEXT
FROM (SELECT r.ROUTINE_SCHEMA AS OWNER, r.ROUTINE_NAME AS NAME, r.ROUTINE_TYPE AS TYPE,
             CONCAT('PROCEDURE ', r.ROUTINE_NAME, '(',
                    IFNULL(GROUP_CONCAT(CONCAT_WS(' ', p.PARAMETER_MODE, p.PARAMETER_NAME, p.DTD_IDENTIFIER)
                                        ORDER BY p.ORDINAL_POSITION SEPARATOR ', '), ''),
                    ')\n', r.ROUTINE_DEFINITION) AS SRC,
             2 + LENGTH(r.ROUTINE_DEFINITION) - LENGTH(REPLACE(r.ROUTINE_DEFINITION, '\n', '')) AS LINE_COUNT
      FROM information_schema.ROUTINES r
      LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA
           AND p.SPECIFIC_NAME = r.ROUTINE_NAME AND p.ROUTINE_TYPE = r.ROUTINE_TYPE
      WHERE r.ROUTINE_TYPE = 'PROCEDURE'
      GROUP BY r.ROUTINE_SCHEMA, r.ROUTINE_NAME, r.ROUTINE_TYPE, r.ROUTINE_DEFINITION) r
JOIN seq_1_to_100000 s ON s.seq <= r.LINE_COUNT;
