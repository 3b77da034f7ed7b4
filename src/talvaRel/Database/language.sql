-- Schema and rows of dalsafen_language.db (context dalsafenLanguage; mapping Model/Language.*).
-- Globals.Text pairs each culture's texts with the "en" texts by sorted OriginalText, so every culture
-- holds exactly the same set of original texts as "en".
CREATE TABLE Translation (OriginalText nvarchar NOT NULL, TranslatedText nvarchar, ContextNotes nvarchar,
  Culture nvarchar NOT NULL, PRIMARY KEY (OriginalText, Culture));


CREATE TEMP TABLE t (OriginalText, de);
INSERT INTO t VALUES
 ('Clear', 'Leeren'),
 ('Copy', 'Kopieren'),
 ('Create a new System', 'Ein neues System erstellen'),
 ('Description', 'Beschreibung'),
 ('Drop system file here', 'Systemdatei hier ablegen'),
 ('Element Properties', 'Elementeigenschaften'),
 ('Errors and Warnings', 'Fehler und Warnungen'),
 ('Getting started ...', 'Erste Schritte ...'),
 ('HowTo Guides ...', 'Anleitungen ...'),
 ('Menu Bar', 'Menüleiste'),
 ('Output', 'Ausgabe'),
 ('Properties', 'Eigenschaften'),
 ('Recent systems ...', 'Zuletzt verwendete Systeme ...'),
 ('Save Log', 'Protokoll speichern'),
 ('Save To File', 'In Datei speichern'),
 ('Standard', 'Standard'),
 ('Start a new Wizard', 'Einen neuen Assistenten starten'),
 ('System Managers', 'System-Manager'),
 ('System Properties', 'Systemeigenschaften'),
 ('ToolBox', 'Werkzeugkasten'),
 ('Type', 'Typ'),
 ('Watch a video or read a HowTo manual ...', 'Ein Video ansehen oder eine Anleitung lesen ...'),
 ('Welcome', 'Willkommen');
INSERT INTO Translation (OriginalText, TranslatedText, Culture) SELECT OriginalText, OriginalText, 'en' FROM t;
INSERT INTO Translation (OriginalText, TranslatedText, Culture) SELECT OriginalText, de, 'de' FROM t;
