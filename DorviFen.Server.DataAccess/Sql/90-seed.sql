-- Minimum seed data: users ADMIN (password admin, every right) and USER1 (password user1, only
-- reading candidates), the test app, an organisation profile, status definitions, a few system lists
-- and skills, and a user group. DorviFenModule numbers: Candidate 2, Client 3, Position 4,
-- Contract 6, PositionType 7.

-- PASSWORT = upper-case hex MD5 of the password. An admin needs no RI_ lists; RST_ empty = no data restrictions.
INSERT INTO SYSBEARB (BEARBEITER, PASSWORT, ANREDE, NACHNAME, VORNAME, EMAIL, ORGPROFIL, LISTENONLINEUPDATE, R_ADMIN, R_ACTIVE, R_AUFGABEN, R_MITARBEITER, R_KUNDEN, R_ANFRAGEN, R_OFFERTEN, R_PROJEKTE, R_DOKUMENTE, R_BEWERBUNGEN, R_NEWSLETTER, R_ARCHIVE, R_EXPORTIT, R_MGREPORT, R_STELLENMARKT, R_SMS, R_SMARTCV, R_BUSINESSREPORTS, R_SYNC_MA, R_SYNC_KD, R_SYNC_WV, R_TAPI, R_PORTALS, R_REPORTS, RI_AUFGABEN, RI_BEWERBUNGEN, RI_MITARBEITER, RI_SMARTCV, RI_KUNDEN, RI_ANFRAGEN, RI_OFFERTEN, RI_PROJEKTE, RI_NEWSLETTER, RI_DOKUMENTE, RI_REPORTS, RI_PORTALS, RST_AUFGABEN, RST_BEWERBUNGEN, RST_MITARBEITER, RST_SMARTCV, RST_KUNDEN, RST_ANFRAGEN, RST_OFFERTEN, RST_PROJEKTE, RST_NEWSLETTER, RST_DOKUMENTE, RST_REPORTS, RST_PORTALS) VALUES
('ADMIN', UPPER(MD5('admin')), '', 'Administrator', '', 'admin@localhost', 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', ''),
('USER1', UPPER(MD5('user1')), '', 'User One', '', 'user1@localhost', 1, 0, 0, 1, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, '', '', 'READ,ReadAll,ReadSingle', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '');

INSERT INTO SYSGROUPS (GR_ID, GR_NAME, GR_NOTE) VALUES (1, 'Administratoren', 'Administrators');
INSERT INTO SYSGROUPSUSERS (GR_ID, BEARBEITER) VALUES (1, 'ADMIN');

INSERT INTO APPS (APPS_ID, APPS_IDF, APPS_NAME, APPS_MINVERS, APPS_NOTE) VALUES (1, 'DORVIFEN-API-TEST', 'DorviFen API test', '1.0', 'App key for tests');
INSERT INTO APPSUSER (APPS_ID, APPS_USER) VALUES (1, 'ADMIN'), (1, 'USER1');

INSERT INTO SYSORGPROFIL (NR, BEZ, INET_ORT, LZ, DOCDATAMANPATH) VALUES (1, 'DorviFen', 'Berlin', 'DE', 'Data');

-- NAME: 'L1 <German>' CRLF 'L2 <English>' (StatusBLL keeps the line of the language, less its first 3 characters).
-- Module 7 (PositionType): one row per bit of AF.ART, IDs 1..8.
INSERT INTO SYSSTATUSDEF (MODUL, ID, NAME, NO_ASSIGN, S_COLOR, S_STYLE, PRIO) VALUES
(7, 1, CONCAT('L1 Festanstellung', CHAR(13, 10 USING utf8mb4), 'L2 Permanent'), 0, NULL, NULL, 1),
(7, 2, CONCAT('L1 Freiberuflich', CHAR(13, 10 USING utf8mb4), 'L2 Freelance'), 0, NULL, NULL, 2),
(7, 3, CONCAT('L1 Arbeitnehmerüberlassung', CHAR(13, 10 USING utf8mb4), 'L2 Temporary staffing'), 0, NULL, NULL, 3),
(7, 4, CONCAT('L1 Praktikum', CHAR(13, 10 USING utf8mb4), 'L2 Internship'), 0, NULL, NULL, 4),
(7, 5, CONCAT('L1 Teilzeit', CHAR(13, 10 USING utf8mb4), 'L2 Part-time'), 0, NULL, NULL, 5),
(7, 6, CONCAT('L1 Vollzeit', CHAR(13, 10 USING utf8mb4), 'L2 Full-time'), 0, NULL, NULL, 6),
(7, 7, CONCAT('L1 Werkvertrag', CHAR(13, 10 USING utf8mb4), 'L2 Contract for work'), 0, NULL, NULL, 7),
(7, 8, CONCAT('L1 Sonstiges', CHAR(13, 10 USING utf8mb4), 'L2 Other'), 0, NULL, NULL, 8),
(2, 1, CONCAT('L1 Neu', CHAR(13, 10 USING utf8mb4), 'L2 New'), 0, NULL, NULL, 1),
(2, 2, CONCAT('L1 Aktiv', CHAR(13, 10 USING utf8mb4), 'L2 Active'), 0, NULL, NULL, 2),
(2, 3, CONCAT('L1 Vermittelt', CHAR(13, 10 USING utf8mb4), 'L2 Placed'), 0, NULL, NULL, 3),
(2, 4, CONCAT('L1 Gesperrt', CHAR(13, 10 USING utf8mb4), 'L2 Blocked'), 0, NULL, NULL, 4),
(3, 1, CONCAT('L1 Interessent', CHAR(13, 10 USING utf8mb4), 'L2 Prospect'), 0, NULL, NULL, 1),
(3, 2, CONCAT('L1 Kunde', CHAR(13, 10 USING utf8mb4), 'L2 Customer'), 0, NULL, NULL, 2),
(3, 3, CONCAT('L1 Partner', CHAR(13, 10 USING utf8mb4), 'L2 Partner'), 0, NULL, NULL, 3),
(3, 4, CONCAT('L1 Inaktiv', CHAR(13, 10 USING utf8mb4), 'L2 Inactive'), 0, NULL, NULL, 4),
(4, 1, CONCAT('L1 Offen', CHAR(13, 10 USING utf8mb4), 'L2 Open'), 0, NULL, NULL, 1),
(4, 2, CONCAT('L1 Besetzt', CHAR(13, 10 USING utf8mb4), 'L2 Filled'), 0, NULL, NULL, 2),
(4, 3, CONCAT('L1 Storniert', CHAR(13, 10 USING utf8mb4), 'L2 Cancelled'), 0, NULL, NULL, 3),
(4, 4, CONCAT('L1 Pausiert', CHAR(13, 10 USING utf8mb4), 'L2 On hold'), 0, NULL, NULL, 4),
(6, 1, CONCAT('L1 Entwurf', CHAR(13, 10 USING utf8mb4), 'L2 Draft'), 0, NULL, NULL, 1),
(6, 2, CONCAT('L1 Aktiv', CHAR(13, 10 USING utf8mb4), 'L2 Active'), 0, NULL, NULL, 2),
(6, 3, CONCAT('L1 Beendet', CHAR(13, 10 USING utf8mb4), 'L2 Finished'), 0, NULL, NULL, 3);

INSERT INTO SYSLISTS (ID, IDTEXT, TEXT, LZ) VALUES
('ANREDE', '1', 'Herr', 'DE'), ('ANREDE', '2', 'Frau', 'DE'),
('ANREDE', '1', 'Mr.', 'US'), ('ANREDE', '2', 'Ms.', 'US'),
('LAND', 'DE', 'Deutschland', 'DE'), ('LAND', 'US', 'Vereinigte Staaten', 'DE'),
('LAND', 'DE', 'Germany', 'US'), ('LAND', 'US', 'United States', 'US');

INSERT INTO SYSSKILLS (GRSKILL_ID, SKILL, DESCR, LZ, SKILLGROUPIDNAME, SKILLFOLDERNAME) VALUES
('IT-001', 'C#', 'Programmiersprache C#', 'DE', 'Programmiersprachen', 'IT'),
('IT-002', 'SQL', 'Datenbanksprache SQL', 'DE', 'Programmiersprachen', 'IT'),
('LNG-001', 'Englisch', 'Sprachkenntnisse Englisch', 'DE', 'Sprachen', 'Sprachen'),
('IT-001', 'C#', 'Programming language C#', 'US', 'Programming languages', 'IT'),
('IT-002', 'SQL', 'Database language SQL', 'US', 'Programming languages', 'IT'),
('LNG-001', 'German', 'Language skills German', 'US', 'Languages', 'Languages');
