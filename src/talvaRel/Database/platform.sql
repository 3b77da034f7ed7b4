-- Schema and rows of dalsafen_platform.db (context dalsafenPlatform; mapping Model/Platform.*).
-- Function and Variable rows extend the Element row of the same ElementGuid. Variable.FunctionParameterGuid
-- names the function of a parameter and has no foreign key, because it also holds "0", "1", "2" and "_666_".
CREATE TABLE Element (ElementGuid nvarchar NOT NULL, bReadOnly int, Comment nvarchar, TimeStamp nvarchar,
  bAllowClone int, Type nvarchar, ToolTip nvarchar, Author nvarchar, Name nvarchar, SystemName nvarchar,
  SystemGuid nvarchar, Version nvarchar, Platform nvarchar, HelpTopic nvarchar, PRIMARY KEY (ElementGuid));
CREATE TABLE Function (ElementGuid nvarchar NOT NULL, FunctionTypeType nvarchar, CodeType nvarchar,
  ReturnType nvarchar, DrawingXml blob, LibraryFunctionName nvarchar, bEntryPoint decimal, Category nvarchar,
  Configured decimal, BuildNumber int, Code nvarchar, PRIMARY KEY (ElementGuid),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE Variable (ElementGuid nvarchar NOT NULL, DataType nvarchar, VarType nvarchar,
  DefaultValue nvarchar, Value nvarchar, bOnOpenTradeList nvarchar, bOnInputList nvarchar, EnumName nvarchar,
  DisplayOrder int, FunctionParameterGuid nvarchar, Category nvarchar, UserControl nvarchar,
  PRIMARY KEY (ElementGuid), FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE Dependency (ElementGuid nvarchar NOT NULL, DependencyGuid nvarchar NOT NULL, Type nvarchar,
  Name nvarchar, Data nvarchar, PRIMARY KEY (ElementGuid, DependencyGuid),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE DisplayInfo (ElementGuid nvarchar NOT NULL, ToolBoxPaneName nvarchar, TreeviewName nvarchar,
  TreeviewMenuPath nvarchar, DisplayOrder int NOT NULL, IconIndexSmall int, IconIndexMedium int,
  IconIndexLarge int, PRIMARY KEY (ElementGuid, DisplayOrder),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE Message (ElementGuid nvarchar NOT NULL, MessageString nvarchar, MessageData nvarchar,
  SoundFile nvarchar, bEnabled int, Type nvarchar, bLastError int, bThisValue int, MessageId int NOT NULL,
  PRIMARY KEY (ElementGuid, MessageId),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE NVP (ElementGuid nvarchar NOT NULL, Name nvarchar NOT NULL, Value nvarchar,
  PRIMARY KEY (ElementGuid, Name),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE "Offset" ("Action" nvarchar, OffsetValue nvarchar, Point nvarchar, bOffsetEnabled int,
  ElementGuid nvarchar NOT NULL, PRIMARY KEY (ElementGuid),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE Tag (ElementGuid nvarchar NOT NULL, Name nvarchar, Value nvarchar, PRIMARY KEY (ElementGuid),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE Manager (ElementGuid nvarchar NOT NULL, ManagerTypeType nvarchar NOT NULL,
  PRIMARY KEY (ElementGuid, ManagerTypeType),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE Condition (ElementGuid nvarchar NOT NULL, LeftOperand nvarchar, RightOperand nvarchar,
  Operator nvarchar, NextOperation nvarchar, NumOpenParenthesis int, NumCloseParenthesis int,
  ConditionOrder int NOT NULL, PRIMARY KEY (ElementGuid, ConditionOrder),
  FOREIGN KEY (ElementGuid) REFERENCES Element (ElementGuid) ON DELETE CASCADE);
CREATE TABLE UserIcon (Guid nvarchar NOT NULL, IconType nvarchar, Filename nvarchar, Name nvarchar,
  DisplayName nvarchar, PRIMARY KEY (Guid));


-- The MQL4 catalogue. Code holds the prototype of a library function (ending in ";") or the whole body;
-- the editors parse it, so the parameters below match it (name, type, order, category "advanced" with the
-- default written in the prototype, else "parameter" with the default of the data type).
-- Path is the tree folder (TreeView.MenuNames of the configuration database).
CREATE TEMP TABLE fn (nr, Name, FunctionTypeType, CodeType, ReturnType, Entry, Configured, Path, SystemName, Comment, Code);
INSERT INTO fn VALUES
 (1, 'OnInit', 'function-platform', 'native-function', 'int', 0, 1, 'Events', '', 'Runs once when the expert advisor starts',
  'int OnInit()
{
   return(INIT_SUCCEEDED);
}'),
 (2, 'OnDeinit', 'function-platform', 'native-function', 'void', 0, 1, 'Events', '', 'Runs once when the expert advisor stops',
  'void OnDeinit(const int reason)
{
}'),
 (3, 'OnTick', 'function-platform', 'native-function', 'void', 1, 1, 'Events', '', 'Runs on every tick; the entry point of a system',
  'void OnTick()
{
}'),
 (4, 'iMA', 'function-platform', 'native-function', 'double', 0, 1, 'Indicators', '', 'Moving average',
  'double iMA(string symbol,int timeframe,int ma_period,int ma_shift,int ma_method,int applied_price,int shift);'),
 (5, 'iClose', 'function-platform', 'native-function', 'double', 0, 1, 'Timeseries', '', 'Close price of a bar',
  'double iClose(string symbol,int timeframe,int shift);'),
 (6, 'MarketInfo', 'function-platform', 'native-function', 'double', 0, 1, 'Market Info', '', 'A property of a symbol',
  'double MarketInfo(string symbol,int type);'),
 (7, 'OrderSend', 'function-platform', 'native-function', 'int', 0, 1, 'Trading', '', 'Opens an order; returns its ticket',
  'int OrderSend(string symbol,int cmd,double volume,double price,int slippage,double stoploss,double takeprofit,string comment=NULL,int magic=0,datetime expiration=0,color arrow_color=clrNONE);'),
 (8, 'OrderSelect', 'function-platform', 'native-function', 'bool', 0, 1, 'Trading', '', 'Selects an order for the Order functions',
  'bool OrderSelect(int index,int select,int pool=MODE_TRADES);'),
 (9, 'OrderClose', 'function-platform', 'native-function', 'bool', 0, 1, 'Trading', '', 'Closes an open order',
  'bool OrderClose(int ticket,double lots,double price,int slippage,color arrow_color=clrNONE);'),
 (10, 'Print', 'function-platform', 'native-function', 'void', 0, 1, 'Common', '', 'Writes a message to the Experts log',
  'void Print(string text);'),
 (11, 'SelectOrder', 'function-mql', 'native-function', 'bool', 0, 1, 'Trading', '', 'Selects the newest open order matching symbol, magic number (-1: any) and type (-1: any), or the order with the ticket',
  'bool SelectOrder(string symbol,int magic,int type,int ticket)
{
   if(ticket>0) return(OrderSelect(ticket,SELECT_BY_TICKET));
   if(symbol==NULL || symbol=="") symbol=Symbol();
   for(int i=OrdersTotal()-1;i>=0;i--)
   {
      if(!OrderSelect(i,SELECT_BY_POS,MODE_TRADES)) continue;
      if(OrderSymbol()==symbol && (magic<0 || OrderMagicNumber()==magic) && (type<0 || OrderType()==type)) return(true);
   }
   return(false);
}'),
 (12, 'Custom Moving Averages', 'function-icustom', NULL, 'double', 0, 0, 'Indicators:Custom Indicators', 'icustom', 'Custom indicator of the terminal', NULL);

INSERT INTO Element (ElementGuid, bReadOnly, Comment, TimeStamp, bAllowClone, Type, ToolTip, Author, Name, SystemName, SystemGuid, Version, Platform, HelpTopic)
 SELECT printf('a0000000-0000-4000-8000-%012d', nr), 1, Comment, '2024-01-01 00:00:00', 1, 'function', Comment, 'MetaQuotes',
  Name, SystemName, '', '1.0', 'mt4', 'function' FROM fn;
INSERT INTO Function (ElementGuid, FunctionTypeType, CodeType, ReturnType, LibraryFunctionName, bEntryPoint, Configured, BuildNumber, Code)
 SELECT printf('a0000000-0000-4000-8000-%012d', nr), FunctionTypeType, CodeType, ReturnType,
  CASE WHEN FunctionTypeType = 'function-icustom' THEN 'icustom' ELSE Name END, Entry, Configured, 0, Code FROM fn;
-- The entry point brings the other event handlers into every build.
INSERT INTO Dependency (ElementGuid, DependencyGuid, Type, Name) VALUES
 ('a0000000-0000-4000-8000-000000000003', 'a0000000-0000-4000-8000-000000000001', 'function', 'OnInit'),
 ('a0000000-0000-4000-8000-000000000003', 'a0000000-0000-4000-8000-000000000002', 'function', 'OnDeinit');
-- One DisplayInfo row per menu path segment.
INSERT INTO DisplayInfo (ElementGuid, ToolBoxPaneName, TreeviewName, TreeviewMenuPath, DisplayOrder, IconIndexMedium)
 SELECT printf('a0000000-0000-4000-8000-%012d', nr), 'toolbox-function', 'treeview-function',
  CASE WHEN instr(Path, ':') > 0 THEN substr(Path, 1, instr(Path, ':') - 1) ELSE Path END, 1, 3 FROM fn UNION ALL
 SELECT printf('a0000000-0000-4000-8000-%012d', nr), 'toolbox-function', 'treeview-function',
  substr(Path, instr(Path, ':') + 1), 2, 3 FROM fn WHERE instr(Path, ':') > 0;

-- Parameters: Variable rows with VarType "parameter" whose FunctionParameterGuid is the function's guid.
-- Names the editors treat specially: "shift" (or EnumName "shifts"); "symbol", "magic", "type" and "ticket"
-- as the first four of one category (order selection); the "icustom" NVP of custom indicator parameters.
CREATE TEMP TABLE prm (fn, nr, Name, DataType, Value, DefaultValue, Category, EnumName, ReadOnly);
INSERT INTO prm VALUES
 (4, 1, 'symbol', 'string', 'CHART', '"strValue"', 'parameter', 'symbol', 0),
 (4, 2, 'timeframe', 'int', 'PERIOD_CURRENT', '0', 'parameter', 'timeframe', 0),
 (4, 3, 'ma_period', 'int', '14', '0', 'parameter', '', 0),
 (4, 4, 'ma_shift', 'int', '0', '0', 'parameter', '', 0),
 (4, 5, 'ma_method', 'int', 'MODE_SMA', '0', 'parameter', 'ma_method', 0),
 (4, 6, 'applied_price', 'int', 'PRICE_CLOSE', '0', 'parameter', 'applied_price', 0),
 (4, 7, 'shift', 'int', '1', '0', 'parameter', 'shifts', 0),
 (5, 1, 'symbol', 'string', 'CHART', '"strValue"', 'parameter', 'symbol', 0),
 (5, 2, 'timeframe', 'int', 'PERIOD_CURRENT', '0', 'parameter', 'timeframe', 0),
 (5, 3, 'shift', 'int', '1', '0', 'parameter', 'shifts', 0),
 (6, 1, 'symbol', 'string', 'CHART', '"strValue"', 'parameter', 'symbol', 0),
 (6, 2, 'type', 'int', 'MODE_BID', '0', 'parameter', 'marketinfo', 0),
 (7, 1, 'symbol', 'string', 'CHART', '"strValue"', 'parameter', 'symbol', 0),
 (7, 2, 'cmd', 'int', 'OP_BUY', '0', 'parameter', 'tradeops', 0),
 (7, 3, 'volume', 'double', '0.1', '0.0', 'parameter', '', 0),
 (7, 4, 'price', 'double', 'Ask', '0.0', 'parameter', 'prices', 0),
 (7, 5, 'slippage', 'int', '3', '0', 'parameter', '', 0),
 (7, 6, 'stoploss', 'double', '0', '0.0', 'parameter', '', 0),
 (7, 7, 'takeprofit', 'double', '0', '0.0', 'parameter', '', 0),
 (7, 8, 'comment', 'string', 'NULL', 'NULL', 'advanced', '', 0),
 (7, 9, 'magic', 'int', '0', '0', 'advanced', '', 0),
 (7, 10, 'expiration', 'datetime', '0', '0', 'advanced', '', 0),
 (7, 11, 'arrow_color', 'color', 'clrNONE', 'clrNONE', 'advanced', 'color', 0),
 (8, 1, 'index', 'int', '0', '0', 'parameter', '', 0),
 (8, 2, 'select', 'int', 'SELECT_BY_POS', '0', 'parameter', 'select', 0),
 (8, 3, 'pool', 'int', 'MODE_TRADES', 'MODE_TRADES', 'advanced', 'pool', 0),
 (9, 1, 'ticket', 'int', '0', '0', 'parameter', '', 0),
 (9, 2, 'lots', 'double', '0.1', '0.0', 'parameter', '', 0),
 (9, 3, 'price', 'double', 'Bid', '0.0', 'parameter', 'prices', 0),
 (9, 4, 'slippage', 'int', '3', '0', 'parameter', '', 0),
 (9, 5, 'arrow_color', 'color', 'clrNONE', 'clrNONE', 'advanced', 'color', 0),
 (10, 1, 'text', 'string', '""', '"strValue"', 'parameter', '', 0),
 (11, 1, 'symbol', 'string', 'CHART', '"strValue"', 'parameter', 'symbol', 0),
 (11, 2, 'magic', 'int', '-1', '0', 'parameter', '', 0),
 (11, 3, 'type', 'int', 'OP_ANY', '0', 'parameter', 'tradeops', 0),
 (11, 4, 'ticket', 'int', '0', '0', 'parameter', '', 0),
 (12, 1, 'symbol', 'string', 'CHART', 'CHART', 'Parameters', 'symbol', 0),
 (12, 2, 'timeframe', 'integer', 'PERIOD_CURRENT', 'PERIOD_CURRENT', 'Parameters', 'timeframe', 0),
 (12, 3, 'name', 'string', '"Custom Moving Averages"', '"Custom Moving Averages"', 'Parameters', '', 1),
 (12, 4, 'ci_add_parameter', 'void', 'Add Parameter', '0', 'Parameters', '', 0),
 (12, 98, 'ci_mode_parameter', 'integer', '0', '0', 'Parameters', '', 0),
 (12, 99, 'shift', 'integer', '1', '1', 'Parameters', 'shifts', 0);

INSERT INTO Element (ElementGuid, bReadOnly, Comment, TimeStamp, bAllowClone, Type, ToolTip, Author, Name, SystemName, SystemGuid, Version, Platform, HelpTopic)
 SELECT printf('b0000000-0000-4000-8000-%06d%06d', prm.fn, prm.nr), ReadOnly, fn.Name || ' ' || prm.Name, '2024-01-01 00:00:00', 1, 'variable',
  prm.Name, 'MetaQuotes', prm.Name, fn.SystemName, '', '1.0', 'mt4', 'variable' FROM prm JOIN fn ON fn.nr = prm.fn;
INSERT INTO Variable (ElementGuid, DataType, VarType, DefaultValue, Value, bOnOpenTradeList, bOnInputList, EnumName, DisplayOrder, FunctionParameterGuid, Category)
 SELECT printf('b0000000-0000-4000-8000-%06d%06d', fn, nr), DataType, 'parameter', DefaultValue, Value, 'False', 'False', EnumName, nr,
  printf('a0000000-0000-4000-8000-%012d', fn), Category FROM prm;
INSERT INTO DisplayInfo (ElementGuid, ToolBoxPaneName, TreeviewName, TreeviewMenuPath, DisplayOrder, IconIndexMedium)
 SELECT printf('b0000000-0000-4000-8000-%06d%06d', fn, nr), 'toolbox-variable', 'treeview-variable', 'System Variables', 1, 4 FROM prm;
INSERT INTO NVP (ElementGuid, Name, Value)
 SELECT printf('b0000000-0000-4000-8000-%06d%06d', fn, nr), 'icustom', Name FROM prm WHERE Name IN ('ci_add_parameter', 'ci_mode_parameter');
