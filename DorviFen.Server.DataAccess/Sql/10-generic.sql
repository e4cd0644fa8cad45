-- Generic procedures: universal paging and counting, functional and data rights, the application
-- source function and the client group hierarchy check.
-- Applied by create-database.sh with sql_mode MSSQL,NO_BACKSLASH_ESCAPES in database dbo.
--
-- Rights rules (not fixed by the code, decided here):
-- * Functional right (user, rights table, right) is granted when the user is active (R_ACTIVE = 1)
--   and either R_ADMIN = 1, or R_<table> = 1 and RI_<table> lists the right (a list separated by
--   commas, semicolons or blanks; names compared without regard to case).
-- * Data rights: RST_<table> lists the DataRightsEnum names a user may not do on records owned by
--   another user. Records the user owns, and records without owner, allow everything. An active
--   admin has no restrictions; an unknown or inactive user has all of them.
-- * Paging with User and Module: a user whose RST_<table> contains View sees only rows whose owner
--   column is the user or empty, when the module's owner table is named (without alias) in Tables.

DELIMITER //

-- Rewrites the T-SQL of a fragment that MariaDB does not take: two-argument ISNULL( becomes
-- IFNULL(, and SELECT TOP n in a sub-select becomes SELECT ... LIMIT n.
CREATE FUNCTION REST_fnUniversalFragment(p_Text LONGTEXT) RETURNS LONGTEXT
DETERMINISTIC
BEGIN
	DECLARE v_Text LONGTEXT DEFAULT IFNULL(p_Text, '');
	DECLARE v_Top VARCHAR(100);
	DECLARE v_Count VARCHAR(20);
	DECLARE v_Char VARCHAR(1);
	DECLARE v_Pos, v_Length, v_Depth INT;
	DECLARE v_Quoted BOOLEAN;

	SET v_Text = REGEXP_REPLACE(v_Text, '(?i)\bISNULL\s*\(', 'IFNULL(');

	WHILE REGEXP_INSTR(v_Text, '(?i)\bSELECT\s+TOP\s*\(?\s*[0-9]+\s*\)?\s') > 0 DO
		SET v_Pos = REGEXP_INSTR(v_Text, '(?i)\bSELECT\s+TOP\s*\(?\s*[0-9]+\s*\)?\s');
		SET v_Top = REGEXP_SUBSTR(v_Text, '(?i)\bSELECT\s+TOP\s*\(?\s*[0-9]+\s*\)?\s');
		SET v_Count = REGEXP_SUBSTR(v_Top, '[0-9]+');
		SET v_Text = CONCAT(LEFT(v_Text, v_Pos - 1), 'SELECT ', SUBSTRING(v_Text, v_Pos + CHAR_LENGTH(v_Top)));
		-- the closing parenthesis of the sub-select (outside string literals)
		SET v_Pos = v_Pos + 7, v_Length = CHAR_LENGTH(v_Text), v_Depth = 0, v_Quoted = FALSE;
		scan: WHILE v_Pos <= v_Length DO
			SET v_Char = SUBSTRING(v_Text, v_Pos, 1);
			IF v_Char = '''' THEN
				SET v_Quoted = NOT v_Quoted;
			ELSEIF NOT v_Quoted AND v_Char = '(' THEN
				SET v_Depth = v_Depth + 1;
			ELSEIF NOT v_Quoted AND v_Char = ')' THEN
				IF v_Depth = 0 THEN
					LEAVE scan;
				END IF;
				SET v_Depth = v_Depth - 1;
			END IF;
			SET v_Pos = v_Pos + 1;
		END WHILE;
		SET v_Text = CONCAT(LEFT(v_Text, v_Pos - 1), ' LIMIT ', v_Count, SUBSTRING(v_Text, v_Pos));
	END WHILE;

	RETURN v_Text;
END //

-- The data rights (DataRightsEnum names) that p_User may not use on records of another owner in
-- rights table p_RightsTable (MITARBEITER, SMARTCV, KUNDEN, ANFRAGEN, BEWERBUNGEN, PROJEKTE).
CREATE FUNCTION REST_fnUniversalDataRestrictions(p_User VARCHAR(255), p_RightsTable VARCHAR(64)) RETURNS VARCHAR(1000)
READS SQL DATA
BEGIN
	DECLARE v_Result VARCHAR(1000);

	SET v_Result = (
		SELECT CASE
			WHEN IFNULL(R_ACTIVE, 0) <> 1 THEN NULL
			WHEN IFNULL(R_ADMIN, 0) = 1 THEN ''
			ELSE IFNULL(CASE UPPER(p_RightsTable)
				WHEN 'MITARBEITER' THEN RST_MITARBEITER
				WHEN 'SMARTCV' THEN RST_SMARTCV
				WHEN 'KUNDEN' THEN RST_KUNDEN
				WHEN 'ANFRAGEN' THEN RST_ANFRAGEN
				WHEN 'BEWERBUNGEN' THEN RST_BEWERBUNGEN
				WHEN 'PROJEKTE' THEN RST_PROJEKTE
			END, '')
		END
		FROM SYSBEARB WHERE BEARBEITER = p_User);

	RETURN IFNULL(v_Result, 'View,Edit,Update,Modify,Delete,Read,ReadOnly,ChangeOwner,OPTION_AEN,OPTION_LOE');
END //

-- The owner column (e.g. MA.BEARBEITER) the paging procedures must restrict for p_User and data
-- rights module p_Module over p_Tables; NULL when no restriction applies.
CREATE FUNCTION REST_fnUniversalDataRightsOwner(p_User VARCHAR(255), p_Module INT, p_Tables LONGTEXT) RETURNS VARCHAR(64)
READS SQL DATA
BEGIN
	DECLARE v_RightsTable, v_Table, v_Column VARCHAR(32);

	IF p_User IS NULL OR IFNULL(p_Module, 0) = 0 THEN
		RETURN NULL;
	END IF;

	CASE p_Module
		WHEN 1 THEN SET v_RightsTable = 'BEWERBUNGEN', v_Table = 'AP', v_Column = 'APUSER';
		WHEN 2 THEN SET v_RightsTable = 'MITARBEITER', v_Table = 'MA', v_Column = 'BEARBEITER';
		WHEN 3 THEN SET v_RightsTable = 'KUNDEN', v_Table = 'KD', v_Column = 'BEARBEITER';
		WHEN 4 THEN SET v_RightsTable = 'ANFRAGEN', v_Table = 'AF', v_Column = 'BEARBEITER';
		WHEN 5 THEN SET v_RightsTable = 'ANFRAGEN', v_Table = 'AF', v_Column = 'BEARBEITER';
		WHEN 6 THEN SET v_RightsTable = 'PROJEKTE', v_Table = 'PRVT', v_Column = 'VTPROVEMPFAENGER';
		WHEN 300 THEN SET v_RightsTable = 'SMARTCV', v_Table = 'SCV_MA', v_Column = 'BEARBEITER';
		-- candidates assigned to a position: the candidate's owner
		WHEN 301 THEN SET v_RightsTable = 'MITARBEITER', v_Table = 'MA', v_Column = 'BEARBEITER';
		-- offers: the owner of the offer's position
		WHEN 302 THEN SET v_RightsTable = 'ANFRAGEN', v_Table = 'AF', v_Column = 'BEARBEITER';
		ELSE RETURN NULL;
	END CASE;

	-- the owner table named as a table (not as part of another name) and not given an alias
	IF NOT IFNULL(p_Tables, '') REGEXP CONCAT('(?-i)(^|[^A-Za-z0-9_$])\[?', v_Table,
		'\]?(\s*(\.|,|\)|$)|\s+(?i:ON|LEFT|RIGHT|INNER|OUTER|JOIN|CROSS|FULL|NATURAL|STRAIGHT_JOIN|WHERE)\b)') THEN
		RETURN NULL;
	END IF;

	IF INSTR(BINARY REST_fnUniversalDataRestrictions(p_User, v_RightsTable), 'View') = 0 THEN
		RETURN NULL;
	END IF;

	RETURN CONCAT(v_Table, '.', v_Column);
END //

-- Runs one page (p_CountOnly = 0) or the count (p_CountOnly = 1) for the three paging procedures.
CREATE PROCEDURE REST_uspUniversalPagingExecute(
	IN p_Tables LONGTEXT, IN p_PrimaryKey VARCHAR(1000), IN p_Sort LONGTEXT, IN p_PageNumber INT, IN p_PageSize INT,
	IN p_Fields LONGTEXT, IN p_Filter LONGTEXT, IN p_Group LONGTEXT, IN p_User VARCHAR(255), IN p_Module INT,
	IN p_CountOnly BOOLEAN)
BEGIN
	DECLARE v_Tables LONGTEXT DEFAULT REST_fnUniversalFragment(p_Tables);
	DECLARE v_Fields LONGTEXT DEFAULT TRIM(REST_fnUniversalFragment(p_Fields));
	DECLARE v_Filter LONGTEXT DEFAULT TRIM(REST_fnUniversalFragment(p_Filter));
	DECLARE v_Group LONGTEXT DEFAULT TRIM(REST_fnUniversalFragment(p_Group));
	DECLARE v_Sort LONGTEXT DEFAULT TRIM(REST_fnUniversalFragment(p_Sort));
	DECLARE v_Owner VARCHAR(64) DEFAULT REST_fnUniversalDataRightsOwner(p_User, p_Module, p_Tables);
	DECLARE v_Where LONGTEXT DEFAULT '';
	DECLARE v_Sql LONGTEXT;
	DECLARE v_Count INT;
	DECLARE v_PageSize BIGINT DEFAULT GREATEST(IFNULL(p_PageSize, 2147483647), 0);
	DECLARE v_Offset BIGINT DEFAULT (GREATEST(IFNULL(p_PageNumber, 1), 1) - 1) * GREATEST(IFNULL(p_PageSize, 2147483647), 0);

	IF v_Fields = '' THEN
		SET v_Fields = '*';
	END IF;
	IF v_Filter <> '' THEN
		SET v_Where = CONCAT('(', v_Filter, ')');
	END IF;
	IF v_Owner IS NOT NULL THEN
		SET v_Where = CONCAT(v_Where, IF(v_Where = '', '', ' AND '),
			'(', v_Owner, ' = ? OR ', v_Owner, ' IS NULL OR ', v_Owner, ' = '''')');
	END IF;
	SET v_Sql = CONCAT(' FROM ', v_Tables,
		IF(v_Where = '', '', CONCAT(' WHERE ', v_Where)),
		IF(v_Group = '', '', CONCAT(' GROUP BY ', v_Group)));

	IF p_CountOnly THEN
		IF v_Group <> '' OR v_Fields REGEXP '^(?i)DISTINCT\s' THEN
			SET v_Sql = CONCAT('SELECT COUNT(*) INTO @REST_uspUniversalPagingCount FROM (SELECT ', v_Fields, v_Sql, ') AS PagingRows');
		ELSE
			SET v_Sql = CONCAT('SELECT COUNT(*) INTO @REST_uspUniversalPagingCount', v_Sql);
		END IF;
		IF v_Owner IS NULL THEN
			EXECUTE IMMEDIATE v_Sql;
		ELSE
			EXECUTE IMMEDIATE v_Sql USING p_User;
		END IF;
		SET v_Count = @REST_uspUniversalPagingCount;
		SELECT v_Count AS TotalRows;
	ELSE
		IF v_Sort = '' THEN
			SET v_Sort = IFNULL(NULLIF(TRIM(p_PrimaryKey), ''), '1');
		END IF;
		SET v_Sql = CONCAT('SELECT ', v_Fields, v_Sql, ' ORDER BY ', v_Sort, ' LIMIT ? OFFSET ?');
		IF v_Owner IS NULL THEN
			EXECUTE IMMEDIATE v_Sql USING v_PageSize, v_Offset;
		ELSE
			EXECUTE IMMEDIATE v_Sql USING p_User, v_PageSize, v_Offset;
		END IF;
	END IF;
END //

CREATE PROCEDURE REST_uspUniversalPagingGet(
	IN Tables LONGTEXT, IN PrimaryKey VARCHAR(1000), IN Sort LONGTEXT, IN PageNumber INT, IN PageSize INT,
	IN Fields LONGTEXT, IN Filter LONGTEXT, IN GroupBy LONGTEXT, IN UserName VARCHAR(255), IN Module INT,
	INOUT TotalRows INT)
BEGIN
	CALL REST_uspUniversalPagingExecute(Tables, PrimaryKey, Sort, PageNumber, PageSize, Fields, Filter, GroupBy, UserName, Module, FALSE);
END //

CREATE PROCEDURE REST_uspUniversalPagingCountGet(
	IN Tables LONGTEXT, IN Fields LONGTEXT, IN Filter LONGTEXT, IN GroupBy LONGTEXT, IN UserName VARCHAR(255), IN Module INT)
BEGIN
	CALL REST_uspUniversalPagingExecute(Tables, NULL, NULL, 1, 0, Fields, Filter, GroupBy, UserName, Module, TRUE);
END //

CREATE PROCEDURE REST_uspUniversalPagingCompositePKGet(
	IN Tables LONGTEXT, IN Sort LONGTEXT, IN PageNumber INT, IN PageSize INT, IN Fields LONGTEXT,
	IN Filter LONGTEXT, IN GroupBy LONGTEXT, IN UserName VARCHAR(255), IN Module INT, INOUT TotalRows INT)
BEGIN
	CALL REST_uspUniversalPagingExecute(Tables, NULL, Sort, PageNumber, PageSize, Fields, Filter, GroupBy, UserName, Module, FALSE);
END //

-- 1 = granted, 0 = denied (never NULL).
CREATE PROCEDURE REST_uspUniversalFunctionalRights(IN UserName VARCHAR(255), IN RightsTable VARCHAR(64), IN RightName VARCHAR(255))
BEGIN
	DECLARE v_Granted INT;

	SET v_Granted = (
		SELECT CASE
			WHEN IFNULL(R_ACTIVE, 0) <> 1 THEN 0
			WHEN IFNULL(R_ADMIN, 0) = 1 THEN 1
			WHEN CASE UPPER(RightsTable)
				WHEN 'MITARBEITER' THEN R_MITARBEITER = 1 AND FIND_IN_SET(RightName, REGEXP_REPLACE(RI_MITARBEITER, '[\s,;]+', ',')) > 0
				WHEN 'SMARTCV' THEN R_SMARTCV = 1 AND FIND_IN_SET(RightName, REGEXP_REPLACE(RI_SMARTCV, '[\s,;]+', ',')) > 0
				WHEN 'KUNDEN' THEN R_KUNDEN = 1 AND FIND_IN_SET(RightName, REGEXP_REPLACE(RI_KUNDEN, '[\s,;]+', ',')) > 0
				WHEN 'ANFRAGEN' THEN R_ANFRAGEN = 1 AND FIND_IN_SET(RightName, REGEXP_REPLACE(RI_ANFRAGEN, '[\s,;]+', ',')) > 0
				WHEN 'BEWERBUNGEN' THEN R_BEWERBUNGEN = 1 AND FIND_IN_SET(RightName, REGEXP_REPLACE(RI_BEWERBUNGEN, '[\s,;]+', ',')) > 0
				WHEN 'PROJEKTE' THEN R_PROJEKTE = 1 AND FIND_IN_SET(RightName, REGEXP_REPLACE(RI_PROJEKTE, '[\s,;]+', ',')) > 0
			END THEN 1
			ELSE 0
		END
		FROM SYSBEARB WHERE BEARBEITER = UserName);

	SET v_Granted = IFNULL(v_Granted, 0);
	SELECT v_Granted AS Granted;
END //

-- The data rights the user may not use on record Id (owned by OwnerUser) of LogicalTable:
-- '' = all allowed. DbTable and PkColumn are accepted as the code passes them.
CREATE PROCEDURE REST_uspUniversalDataRights(IN UserName VARCHAR(255), IN LogicalTable VARCHAR(64), IN DbTable VARCHAR(64),
	IN PkColumn VARCHAR(64), IN OwnerUser VARCHAR(255), IN Id INT)
BEGIN
	DECLARE v_Denied VARCHAR(1000) DEFAULT '';

	IF IFNULL(OwnerUser, '') <> '' AND NOT OwnerUser <=> UserName THEN
		SET v_Denied = REST_fnUniversalDataRestrictions(UserName, LogicalTable);
	END IF;
	SELECT v_Denied AS DataRights;
END //

-- Display text of the source of a position assignment (AFMA.APSOURCE); '' when unknown.
CREATE FUNCTION getPositionCandidateSource(positionAssignedCandidateId INT, byEmail VARCHAR(255), byMail VARCHAR(255),
	consultant VARCHAR(255)) RETURNS VARCHAR(255)
READS SQL DATA
BEGIN
	DECLARE v_Source INT;

	SET v_Source = (SELECT APSOURCE FROM AFMA WHERE LNR = positionAssignedCandidateId);
	RETURN IFNULL(CASE v_Source
		WHEN 0 THEN byEmail
		WHEN 1 THEN byMail
		WHEN 2 THEN 'Fax'
		WHEN 3 THEN 'SmartCV'
		WHEN 4 THEN consultant
		WHEN 5 THEN 'iPhone'
	END, '');
END //

-- A stored function (the code reads a return value, bound by parameter name): each id given must
-- exist, the company must belong to the group, the location to the company, the department to the
-- location (checked through the levels given; NULL ids are not checked).
CREATE FUNCTION REST_uspClientsCheckGroupHierarchy(GroupId INT, CompanyId INT, LocationId INT, DepartmentId INT) RETURNS BOOLEAN
READS SQL DATA
BEGIN
	DECLARE v_Location, v_Company, v_Group INT;

	IF DepartmentId IS NOT NULL THEN
		IF NOT EXISTS (SELECT 1 FROM KD_DEP WHERE DEP_ID = DepartmentId) THEN
			RETURN FALSE;
		END IF;
		SET v_Location = (SELECT LOC_ID FROM KD_DEP WHERE DEP_ID = DepartmentId);
		IF LocationId IS NOT NULL AND NOT v_Location <=> LocationId THEN
			RETURN FALSE;
		END IF;
	END IF;
	SET v_Location = IFNULL(LocationId, v_Location);

	IF v_Location IS NOT NULL THEN
		IF NOT EXISTS (SELECT 1 FROM KD_LOC WHERE LOC_ID = v_Location) THEN
			RETURN FALSE;
		END IF;
		SET v_Company = (SELECT CO_ID FROM KD_LOC WHERE LOC_ID = v_Location);
		IF CompanyId IS NOT NULL AND NOT v_Company <=> CompanyId THEN
			RETURN FALSE;
		END IF;
	END IF;
	SET v_Company = IFNULL(CompanyId, v_Company);

	IF v_Company IS NOT NULL THEN
		IF NOT EXISTS (SELECT 1 FROM KD_COMPANIES WHERE CO_ID = v_Company) THEN
			RETURN FALSE;
		END IF;
		SET v_Group = (SELECT GROUP_ID FROM KD_COMPANIES WHERE CO_ID = v_Company);
		IF GroupId IS NOT NULL AND NOT v_Group <=> GroupId THEN
			RETURN FALSE;
		END IF;
	ELSEIF GroupId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM KD_COMPANIES WHERE CO_ID = GroupId) THEN
		RETURN FALSE;
	END IF;

	RETURN TRUE;
END //

DELIMITER ;
