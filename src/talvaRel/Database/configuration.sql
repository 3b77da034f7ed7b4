-- Schema and rows of dalsafen_configuration.db (context dalsafenConfiguration; mapping Model/Configuration.*).
-- Image columns name resources of talvaRel.Resources.Images. Rows carrying Lang exist for "en" and "de".
CREATE TABLE Command (Type nvarchar, Name nvarchar, Image nvarchar, Lang nvarchar NOT NULL, Id int NOT NULL,
  DisplayOrder int, Items nvarchar, Tag nvarchar, ToolTip nvarchar, PRIMARY KEY (Id, Lang));
CREATE TABLE Context (GroupName nvarchar, Name nvarchar, Image nvarchar, RangeId int, BeginGroup int,
  Lang nvarchar NOT NULL, Id int NOT NULL, DisplayOrder int, Tag nvarchar, PRIMARY KEY (Id, Lang));
CREATE TABLE DrawingPadNode (NodeId int NOT NULL, RowId int, Color nvarchar, Width real, Rounded int,
  ElementType nvarchar, HeightOverride real, ImageName nvarchar, PRIMARY KEY (NodeId));
CREATE TABLE Panel (ToolboxTag nvarchar, Name nvarchar, Image nvarchar, DisplayOrder int, ToolTip nvarchar,
  Tag nvarchar NOT NULL, RichText nvarchar, PanelType nvarchar, Lang nvarchar NOT NULL,
  PRIMARY KEY (Tag, Lang));
CREATE TABLE ToolBox (Name nvarchar, Tooltip nvarchar, Tag nvarchar NOT NULL, Image nvarchar, Type nvarchar,
  DisplayOrder int, Lang nvarchar NOT NULL, PRIMARY KEY (Tag, Lang));
CREATE TABLE TreeView (GroupName nvarchar NOT NULL, MenuNames nvarchar NOT NULL, ImageName nvarchar,
  DisplayOrder int, ToolTip nvarchar, Lang nvarchar NOT NULL, NonDisplayName nvarchar,
  PRIMARY KEY (GroupName, MenuNames, Lang));
CREATE TABLE WelcomeIcon (IconType nvarchar, Name nvarchar NOT NULL, DisplayName nvarchar, Image nvarchar,
  IconText nvarchar, ToolTipCaption nvarchar, ToolTipText nvarchar, Position nvarchar, SystemType nvarchar,
  ElementGuid nvarchar, Lang nvarchar NOT NULL, PRIMARY KEY (Name, Lang));
CREATE TABLE DrawingPadNodeRow (RowId int NOT NULL, RowNumber int NOT NULL, InText nvarchar, OutText nvarchar,
  Lang nvarchar NOT NULL, InternalName nvarchar, PRIMARY KEY (RowId, RowNumber, Lang));
CREATE TABLE Enumeration (Platform nvarchar, Name nvarchar NOT NULL, Value nvarchar NOT NULL,
  EnumType nvarchar, DisplayOrder int, UserValue nvarchar, PRIMARY KEY (Name, Value));
CREATE TABLE IdfTable (Platform nvarchar, CiName nvarchar NOT NULL, ValueType nvarchar,
  DataName nvarchar NOT NULL, DataType nvarchar, DataValue nvarchar, DisplayOrder int NOT NULL,
  PRIMARY KEY (CiName, DataName, DisplayOrder));
CREATE TABLE ReservedWord (Platform nvarchar NOT NULL, Value nvarchar NOT NULL,
  PRIMARY KEY (Platform, Value));
CREATE TABLE UserOption (Category nvarchar, Name nvarchar NOT NULL, DataType nvarchar, Value nvarchar,
  EnumType nvarchar, Icon nvarchar, DisplayOrder int, Lang nvarchar NOT NULL, ToolTip nvarchar,
  DefaultValue nvarchar, DisplayName nvarchar, Platform nvarchar, PRIMARY KEY (Name, Lang));
CREATE TABLE Language (Name nvarchar, Icon nvarchar, DisplayOrder int, Lang nvarchar NOT NULL,
  PRIMARY KEY (Lang));
CREATE TABLE HowTo (Title nvarchar, Tag nvarchar, ToolTip nvarchar, Type nvarchar, Link nvarchar,
  HelpLink nvarchar, DisplayOrder int NOT NULL, Image nvarchar, Lang nvarchar NOT NULL,
  PRIMARY KEY (Lang, DisplayOrder));


-- Menu bar: one group per GroupName, ordered by RangeId; Tag is the command EventsTree.MainIDE_Executed runs.
INSERT INTO Context (GroupName, Name, Image, RangeId, BeginGroup, Lang, Id, DisplayOrder, Tag) VALUES
 ('File', 'New System', 'NEW', 2, 0, 'en', 1, 1, 'file-new'),
 ('File', 'Open System', 'OPEN', 2, 0, 'en', 2, 2, 'file-open'),
 ('File', 'Save', 'SAVE', 2, 0, 'en', 3, 3, 'file-save'),
 ('File', 'Close System', 'CLOSE', 2, 0, 'en', 4, 4, 'file-close'),
 ('File', 'Exit', 'EXIT', 2, 1, 'en', 5, 5, 'file-exit'),
 ('Edit', 'Build Expert Advisor', 'BUILD', 3, 0, 'en', 6, 1, 'button-build'),
 ('Edit', 'Options', 'OPTIONS', 3, 0, 'en', 7, 2, 'button-configure'),
 ('View', 'Welcome', 'WELCOME', 4, 0, 'en', 8, 1, 'view-welcome'),
 ('View', 'Toolbox', 'TOOLBOX', 4, 0, 'en', 9, 2, 'view-toolbox'),
 ('View', 'Properties', 'PROPERTIES', 4, 0, 'en', 10, 3, 'view-properties'),
 ('View', 'Output', 'OUTPUT', 4, 0, 'en', 11, 4, 'view-output'),
 ('Help', 'Contents', 'HELPCONTENTS', 5, 0, 'en', 12, 1, 'help-contents'),
 ('Help', 'Getting Started', 'GETTINGSTARTED', 5, 0, 'en', 13, 2, 'help-getting-started'),
 ('Help', 'Support', 'HELPSUPPORT', 5, 0, 'en', 14, 3, 'help-support'),
 ('Help', 'About', 'HELPABOUT', 5, 1, 'en', 15, 4, 'help-about'),
 ('Datei', 'Neues System', 'NEW', 2, 0, 'de', 1, 1, 'file-new'),
 ('Datei', 'System öffnen', 'OPEN', 2, 0, 'de', 2, 2, 'file-open'),
 ('Datei', 'Speichern', 'SAVE', 2, 0, 'de', 3, 3, 'file-save'),
 ('Datei', 'System schließen', 'CLOSE', 2, 0, 'de', 4, 4, 'file-close'),
 ('Datei', 'Beenden', 'EXIT', 2, 1, 'de', 5, 5, 'file-exit'),
 ('Bearbeiten', 'Expert Advisor erstellen', 'BUILD', 3, 0, 'de', 6, 1, 'button-build'),
 ('Bearbeiten', 'Optionen', 'OPTIONS', 3, 0, 'de', 7, 2, 'button-configure'),
 ('Ansicht', 'Willkommen', 'WELCOME', 4, 0, 'de', 8, 1, 'view-welcome'),
 ('Ansicht', 'Werkzeugkasten', 'TOOLBOX', 4, 0, 'de', 9, 2, 'view-toolbox'),
 ('Ansicht', 'Eigenschaften', 'PROPERTIES', 4, 0, 'de', 10, 3, 'view-properties'),
 ('Ansicht', 'Ausgabe', 'OUTPUT', 4, 0, 'de', 11, 4, 'view-output'),
 ('Hilfe', 'Inhalt', 'HELPCONTENTS', 5, 0, 'de', 12, 1, 'help-contents'),
 ('Hilfe', 'Erste Schritte', 'GETTINGSTARTED', 5, 0, 'de', 13, 2, 'help-getting-started'),
 ('Hilfe', 'Support', 'HELPSUPPORT', 5, 0, 'de', 14, 3, 'help-support'),
 ('Hilfe', 'Info', 'HELPABOUT', 5, 1, 'de', 15, 4, 'help-about');

-- Standard toolbar; 110 is the language button.
INSERT INTO Command (Type, Name, Image, Lang, Id, DisplayOrder, Items, Tag, ToolTip) VALUES
 ('button', 'New', 'NEW', 'en', 101, 1, NULL, 'button-new', 'Create a new system'),
 ('button', 'Save', 'SAVE', 'en', 102, 2, NULL, 'button-save', 'Save all open drawings'),
 ('button', 'Build', 'BUILD', 'en', 103, 3, NULL, 'button-build', 'Build the expert advisor'),
 ('button', 'Options', 'OPTIONS', 'en', 104, 4, NULL, 'button-configure', 'Change the options'),
 ('button', 'MetaTrader', 'PLATFORM', 'en', 105, 5, NULL, 'button-platform', 'Start the MetaTrader terminal'),
 ('button', 'MetaEditor', 'EDITOR', 'en', 106, 6, NULL, 'button-editor', 'Open the expert advisor in MetaEditor'),
 ('button', 'Close All', 'CLOSE', 'en', 107, 7, NULL, 'button-close-all', 'Close the system'),
 ('button', 'Language', 'EARTH', 'en', 110, 8, NULL, 'button-language', 'Change the language'),
 ('button', 'Neu', 'NEW', 'de', 101, 1, NULL, 'button-new', 'Ein neues System erstellen'),
 ('button', 'Speichern', 'SAVE', 'de', 102, 2, NULL, 'button-save', 'Alle offenen Zeichnungen speichern'),
 ('button', 'Erstellen', 'BUILD', 'de', 103, 3, NULL, 'button-build', 'Den Expert Advisor erstellen'),
 ('button', 'Optionen', 'OPTIONS', 'de', 104, 4, NULL, 'button-configure', 'Die Optionen ändern'),
 ('button', 'MetaTrader', 'PLATFORM', 'de', 105, 5, NULL, 'button-platform', 'Das MetaTrader-Terminal starten'),
 ('button', 'MetaEditor', 'EDITOR', 'de', 106, 6, NULL, 'button-editor', 'Den Expert Advisor in MetaEditor öffnen'),
 ('button', 'Alle schließen', 'CLOSE', 'de', 107, 7, NULL, 'button-close-all', 'Das System schließen'),
 ('button', 'Sprache', 'EARTH', 'de', 110, 8, NULL, 'button-language', 'Die Sprache ändern');

-- Toolbox bands: a tree per element type (Tag "toolbox-<type>") and the gallery of new elements.
INSERT INTO ToolBox (Name, Tooltip, Tag, Image, Type, DisplayOrder, Lang) VALUES
 ('Functions', 'MQL4 library and system functions', 'toolbox-function', 'function', 'treeview', 1, 'en'),
 ('Variables', 'Variables of the systems', 'toolbox-variable', 'variable', 'treeview', 2, 'en'),
 ('Logics', 'Logic elements of the systems', 'toolbox-logic', 'logic', 'treeview', 3, 'en'),
 ('New', 'Drag a new element onto the drawing', 'toolbox-new', 'NEW_element', 'panel', 4, 'en'),
 ('Funktionen', 'MQL4-Bibliothek und Systemfunktionen', 'toolbox-function', 'function', 'treeview', 1, 'de'),
 ('Variablen', 'Variablen der Systeme', 'toolbox-variable', 'variable', 'treeview', 2, 'de'),
 ('Logiken', 'Logikelemente der Systeme', 'toolbox-logic', 'logic', 'treeview', 3, 'de'),
 ('Neu', 'Ein neues Element auf die Zeichnung ziehen', 'toolbox-new', 'NEW_element', 'panel', 4, 'de');

-- Tree folders: GroupName is the toolbox type, MenuNames the path ("A:B"); the element menu paths
-- (DisplayInfo.TreeviewMenuPath) of the catalogue in the platform database use the same names.
CREATE TEMP TABLE tv (GroupName, MenuNames, ImageName, DisplayOrder, en, de);
INSERT INTO tv VALUES
 ('function', 'System Functions', 'system', 1, 'Functions of the open system', 'Funktionen des offenen Systems'),
 ('function', 'Indicators', 'INDICATOR', 2, 'Technical indicators', 'Technische Indikatoren'),
 ('function', 'Indicators:Custom Indicators', 'CUSTOM', 3, 'Custom indicators of the terminal', 'Eigene Indikatoren des Terminals'),
 ('function', 'Timeseries', 'CANDLE', 4, 'Prices of the bars', 'Preise der Balken'),
 ('function', 'Market Info', 'MARKETINFO', 5, 'Symbol properties', 'Symboleigenschaften'),
 ('function', 'Trading', 'TRADE', 6, 'Orders and trades', 'Aufträge und Positionen'),
 ('function', 'Common', 'COMMON', 7, 'Common functions', 'Allgemeine Funktionen'),
 ('function', 'Events', 'START', 8, 'Event handlers of the expert advisor', 'Ereignisfunktionen des Expert Advisors'),
 ('function', 'Favorites', 'FAVORITE', 9, 'Favorite functions', 'Lieblingsfunktionen'),
 ('variable', 'System Variables', 'system', 1, 'Variables of the open system', 'Variablen des offenen Systems'),
 ('variable', 'Favorites', 'FAVORITE', 2, 'Favorite variables', 'Lieblingsvariablen'),
 ('logic', 'System Logics', 'system', 1, 'Logics of the open system', 'Logiken des offenen Systems'),
 ('logic', 'Favorites', 'FAVORITE', 2, 'Favorite logics', 'Lieblingslogiken');
INSERT INTO TreeView (GroupName, MenuNames, ImageName, DisplayOrder, ToolTip, Lang)
 SELECT GroupName, MenuNames, ImageName, DisplayOrder, en, 'en' FROM tv UNION ALL
 SELECT GroupName, MenuNames, ImageName, DisplayOrder, de, 'de' FROM tv;

-- Gallery items (PanelType "toolbox", Tag "toolbox-new-<node type>") and the system managers.
INSERT INTO Panel (ToolboxTag, Name, Image, DisplayOrder, ToolTip, Tag, RichText, PanelType, Lang) VALUES
 ('toolbox-new', 'variable', 'variable', 1, 'A new variable', 'toolbox-new-variable', 'Variable', 'toolbox', 'en'),
 ('toolbox-new', 'logic', 'logic', 2, 'A new condition with a true and a false branch', 'toolbox-new-logic', 'Logic', 'toolbox', 'en'),
 ('toolbox-new', 'function-drawing', 'DRAWING', 3, 'A new function drawn as a diagram', 'toolbox-new-function-drawing', 'Drawing Function', 'toolbox', 'en'),
 ('toolbox-new', 'function-mql', 'function_mql', 4, 'A new function written in MQL4', 'toolbox-new-function-mql', 'MQL Function', 'toolbox', 'en'),
 ('toolbox-new', 'end', 'end', 5, 'The return value of a function', 'toolbox-new-end', 'End', 'toolbox', 'en'),
 (NULL, 'input', 'INPUT', 1, 'Inputs of the expert advisor', 'manager-input', 'Inputs', 'manager', 'en'),
 (NULL, 'opentrade', 'TRADE', 2, 'Open trades of the expert advisor', 'manager-opentrade', 'Open Trades', 'manager', 'en'),
 ('toolbox-new', 'variable', 'variable', 1, 'Eine neue Variable', 'toolbox-new-variable', 'Variable', 'toolbox', 'de'),
 ('toolbox-new', 'logic', 'logic', 2, 'Eine neue Bedingung mit wahrem und falschem Zweig', 'toolbox-new-logic', 'Logik', 'toolbox', 'de'),
 ('toolbox-new', 'function-drawing', 'DRAWING', 3, 'Eine neue gezeichnete Funktion', 'toolbox-new-function-drawing', 'Gezeichnete Funktion', 'toolbox', 'de'),
 ('toolbox-new', 'function-mql', 'function_mql', 4, 'Eine neue Funktion in MQL4', 'toolbox-new-function-mql', 'MQL-Funktion', 'toolbox', 'de'),
 ('toolbox-new', 'end', 'end', 5, 'Der Rückgabewert einer Funktion', 'toolbox-new-end', 'Ende', 'toolbox', 'de'),
 (NULL, 'input', 'INPUT', 1, 'Eingaben des Expert Advisors', 'manager-input', 'Eingaben', 'manager', 'de'),
 (NULL, 'opentrade', 'TRADE', 2, 'Offene Positionen des Expert Advisors', 'manager-opentrade', 'Offene Positionen', 'manager', 'de');

-- Drawing-pad node per element type (NodeFactory takes the first ElementType the type starts with, so
-- "function" precedes its subtypes) and its rows: InText gives an incoming anchor, OutText an outgoing one.
INSERT INTO DrawingPadNode (NodeId, RowId, Color, Width, Rounded, ElementType, HeightOverride, ImageName) VALUES
 (1, 1, 'Green', 40, 1, 'start', 0, 'START'),
 (2, 2, 'Firebrick', 40, 1, 'end', 0, 'end'),
 (3, 3, 'SteelBlue', 45, 0, 'variable', 0, 'variable'),
 (4, 4, 'DarkOrange', 45, 0, 'logic', 0, 'logic'),
 (5, 5, 'SlateBlue', 50, 0, 'function', 0, 'function'),
 (6, 5, 'Teal', 50, 0, 'function-drawing', 0, 'DRAWING'),
 (7, 5, 'DarkCyan', 50, 0, 'function-mql', 0, 'function_mql'),
 (8, 5, 'Navy', 50, 0, 'function-platform', 0, 'mql'),
 (9, 5, 'Purple', 50, 0, 'function-icustom', 0, 'INDICATOR');
INSERT INTO DrawingPadNodeRow (RowId, RowNumber, InText, OutText, Lang, InternalName) VALUES
 (1, 1, '', 'out', 'en', 'out'), (2, 1, 'in', '', 'en', 'in'), (3, 1, 'in', 'out', 'en', 'in-out'),
 (4, 1, 'in', 'true', 'en', 'true'), (4, 2, '', 'false', 'en', 'false'), (5, 1, 'in', 'out', 'en', 'in-out'),
 (1, 1, '', 'aus', 'de', 'out'), (2, 1, 'ein', '', 'de', 'in'), (3, 1, 'ein', 'aus', 'de', 'in-out'),
 (4, 1, 'ein', 'true', 'de', 'true'), (4, 2, '', 'false', 'de', 'false'), (5, 1, 'ein', 'aus', 'de', 'in-out');

INSERT INTO Language (Name, Icon, DisplayOrder, Lang) VALUES ('English', 'en', 1, 'en'), ('Deutsch', 'de', 2, 'de');

-- Welcome page: the start icons (Name is the action, Position "column,row") and the HowTo guides.
INSERT INTO WelcomeIcon (IconType, Name, DisplayName, Image, IconText, ToolTipCaption, ToolTipText, Position, SystemType, ElementGuid, Lang) VALUES
 ('start', 'eabuilder', 'New System', 'NEW', 'New System', 'New System', 'Create a new expert advisor system', '1,6', 'none', '', 'en'),
 ('start', 'newea', 'Import System', 'IMPORT', 'Import System', 'Import System', 'Create a system from an exported file', '1,7', 'none', '', 'en'),
 ('start', 'newwizard', 'Wizard', 'WIZARD', 'Wizard', 'Wizard', 'Start a new system with a wizard', '1,8', 'none', '', 'en'),
 ('start', 'eabuilder', 'Neues System', 'NEW', 'Neues System', 'Neues System', 'Ein neues Expert-Advisor-System erstellen', '1,6', 'none', '', 'de'),
 ('start', 'newea', 'System importieren', 'IMPORT', 'System importieren', 'System importieren', 'Ein System aus einer exportierten Datei erstellen', '1,7', 'none', '', 'de'),
 ('start', 'newwizard', 'Assistent', 'WIZARD', 'Assistent', 'Assistent', 'Ein neues System mit einem Assistenten beginnen', '1,8', 'none', '', 'de');
INSERT INTO HowTo (Title, Tag, ToolTip, Type, Link, HelpLink, DisplayOrder, Image, Lang) VALUES
 ('MQL4 Reference', 'howto-mql4', 'The MQL4 language reference', 'web', 'https://docs.mql4.com/', NULL, 1, 'HELPCONTENTS', 'en'),
 ('MQL4-Referenz', 'howto-mql4', 'Die Referenz der Sprache MQL4', 'web', 'https://docs.mql4.com/', NULL, 1, 'HELPCONTENTS', 'de');

-- Options per culture (Options.SetValue only updates rows that exist). DisplayOrder > 0 lists an option
-- in the options dialog; category "Expert Advisor" feeds the start node and "O:<name>" values.
CREATE TEMP TABLE opt (Category, Name, DataType, Value, Icon, DisplayOrder, ToolTip, DisplayName);
INSERT INTO opt VALUES
 ('Tools', 'Compiler', 'full-path-filename', '', 'TOOLS', 100, 'The MQL4 compiler (mql.exe)', 'Compiler'),
 ('Tools', 'Include Folder', 'folder', '', 'TOOLS', 99, 'The folder of the MQL4 include files', 'Include folder'),
 ('Tools', 'Compiler Flags', 'string', '', 'TOOLS', 98, 'Extra arguments for the compiler', 'Compiler flags'),
 ('Tools', 'platform', 'full-path-filename', '', 'TOOLS', 97, 'The MetaTrader terminal; the expert advisor is written beside it', 'MetaTrader terminal'),
 ('Tools', 'editor', 'full-path-filename', '', 'TOOLS', 96, 'MetaEditor', 'MetaEditor'),
 ('Tools', 'EAOutput', 'folder', '', 'TOOLS', 95, 'The folder the built expert advisor is copied to', 'Output folder'),
 ('Tools', 'AllPlatforms', 'bool', 'false', 'TOOLS', 94, 'Copy the expert advisor to every terminal', 'All terminals'),
 ('Tools', 'JsonFolder', 'folder', '', 'TOOLS', 93, 'The folder for saved functions and variables', 'JSON folder'),
 ('Tools', 'Custom Indicator', 'folder', '', 'TOOLS', 92, 'The folder of the custom indicators (*.ex4)', 'Custom indicators'),
 ('Editor', 'AutoDrawLinks', 'bool', 'true', 'DRAWING', 80, 'Link a node dropped onto a link', 'Draw links automatically'),
 ('Editor', 'AskBeforeClosingTab', 'bool', 'true', 'DRAWING', 79, 'Ask before a drawing is closed', 'Ask before closing'),
 ('Editor', 'AskToSaveBeforeClosing', 'bool', 'true', 'DRAWING', 78, 'Ask to save a drawing that is closed', 'Ask to save'),
 ('Expert Advisor', 'MagicNumber', 'string', '12345', 'iExpert', 60, 'Magic number of the orders', 'Magic number'),
 ('Expert Advisor', 'Slippage', 'string', '3', 'iExpert', 59, 'Allowed slippage in points', 'Slippage'),
 ('Expert Advisor', 'Lots', 'string', '0.1', 'iExpert', 58, 'Order size in lots', 'Lots');
INSERT INTO UserOption (Category, Name, DataType, Value, Icon, DisplayOrder, Lang, ToolTip, DefaultValue, DisplayName, Platform)
 SELECT Category, Name, DataType, Value, Icon, DisplayOrder, 'en', ToolTip, Value, DisplayName, 'mt4' FROM opt UNION ALL
 SELECT Category, Name, DataType, Value, Icon, DisplayOrder, 'de', ToolTip, Value, DisplayName, 'mt4' FROM opt;
-- The start creates NumStarts with Lang "en"; under "de" it must already exist.
INSERT INTO UserOption (Category, Name, DataType, Value, DisplayOrder, Lang, DefaultValue, DisplayName)
 VALUES ('system', 'NumStarts', 'string', '0', -1, 'de', '0', 'Starts');

-- Lists offered for parameters (by EnumName, "<function>.<parameter>", function or parameter name).
-- EnumType "metaquotes": MQL4 names, no #define; "user": editable; other lists are written as
-- "#define Value UserValue" when a parameter of the system uses them.
CREATE TEMP TABLE en (Name, EnumType, Vals);
INSERT INTO en VALUES
 ('timeframe', 'metaquotes', 'PERIOD_CURRENT PERIOD_M1 PERIOD_M5 PERIOD_M15 PERIOD_M30 PERIOD_H1 PERIOD_H4 PERIOD_D1'),
 ('ma_method', 'metaquotes', 'MODE_SMA MODE_EMA MODE_SMMA MODE_LWMA'),
 ('applied_price', 'metaquotes', 'PRICE_CLOSE PRICE_OPEN PRICE_HIGH PRICE_LOW PRICE_MEDIAN PRICE_TYPICAL PRICE_WEIGHTED'),
 ('marketinfo', 'metaquotes', 'MODE_BID MODE_ASK MODE_POINT MODE_DIGITS MODE_SPREAD'),
 ('tradeops', 'metaquotes', 'OP_BUY OP_SELL OP_BUYLIMIT OP_SELLLIMIT OP_BUYSTOP OP_SELLSTOP'),
 ('select', 'metaquotes', 'SELECT_BY_POS SELECT_BY_TICKET'),
 ('pool', 'metaquotes', 'MODE_TRADES MODE_HISTORY'),
 ('color', 'metaquotes', 'clrNONE clrRed clrGreen clrBlue'),
 ('prices', 'metaquotes', 'Ask Bid'),
 ('bar', 'metaquotes', 'Open[1] High[1] Low[1] Close[1]'),
 ('shifts', 'metaquotes', '0 1 2 3');
WITH RECURSIVE split (Name, EnumType, n, Value, rest) AS (
  SELECT Name, EnumType, 0, '', Vals || ' ' FROM en
  UNION ALL SELECT Name, EnumType, n + 1, substr(rest, 1, instr(rest, ' ') - 1), substr(rest, instr(rest, ' ') + 1)
  FROM split WHERE rest <> '')
INSERT INTO Enumeration (Platform, Name, Value, EnumType, DisplayOrder, UserValue)
 SELECT 'mt4', Name, Value, EnumType, n, Value FROM split WHERE n > 0;
INSERT INTO Enumeration (Platform, Name, Value, EnumType, DisplayOrder, UserValue) VALUES
 ('mt4', 'symbol', 'CHART', 'metaquotes', 1, 'NULL'),
 ('mt4', 'symbol', 'EURUSD', 'system', 2, '"EURUSD"'),
 ('mt4', 'symbol', 'GBPUSD', 'system', 3, '"GBPUSD"'),
 ('mt4', 'symbol', 'USDJPY', 'system', 4, '"USDJPY"'),
 ('mt4', 'tradeops_user', 'OP_ANY', 'user', 1, '-1');

-- MQL4 keywords, which element names must not take.
INSERT INTO ReservedWord (Platform, Value) SELECT 'mt4', value FROM json_each('["bool","break","case","char",
 "class","color","const","continue","datetime","default","delete","double","else","enum","extern","false","float",
 "for","if","input","int","long","new","NULL","operator","private","protected","public","return","short","sinput",
 "sizeof","static","string","struct","switch","template","this","true","typename","uchar","uint","ulong","union",
 "ushort","virtual","void","while"]');
