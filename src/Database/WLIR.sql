-- WLIR 数据库: schema and first rows, run by NORVAVANGlobal.Initialize on first start.
-- Column names = property names of the database objects. Enums and booleans INTEGER, floats REAL, times DATETIME.
BEGIN TRANSACTION;
CREATE TABLE RP_Admin (ID INTEGER PRIMARY KEY, AlarmMode INTEGER, ModbusIP TEXT, SavePath TEXT, IsPrivacy INTEGER, IsTempVisual INTEGER,
  AlarmSnapshot INTEGER, PreviewSnapshot INTEGER, AutoAlarmEnable INTEGER, VoiceAlarmEnabled INTEGER, VoiceText TEXT,
  BlackCaliEnabled INTEGER, BlackTemperature REAL, TemperatureUnit INTEGER, TemperatureDecimal INTEGER, DistanceUnit INTEGER);
CREATE TABLE RP_Device (DeviceModel TEXT PRIMARY KEY, Type TEXT, IP TEXT);
CREATE TABLE RP_Mail (ID INTEGER PRIMARY KEY, SendMail TEXT, ReceiverMails TEXT, SendSMTP TEXT, SendTitle TEXT, SendMailPass TEXT, SendPort TEXT);
CREATE TABLE RP_IRFont (ID INTEGER PRIMARY KEY, Name TEXT, Size REAL, Style INTEGER);
CREATE TABLE RP_Match (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name TEXT, PInPX REAL, PInPY REAL, PInPWidth REAL, PInPHeight REAL);
CREATE TABLE RP_FaceDetect (ID INTEGER PRIMARY KEY AUTOINCREMENT, FaceID INTEGER, Temperature REAL, CorrectedTemperature REAL,
  AlarmTemperature REAL, IsReminder INTEGER, HappenTime DATETIME, FilePath TEXT);
-- Threshold mode, no Modbus, SavePath set by code, temperatures shown, snapshots and popups on, voice off, blackbody off at 35 (display unit), ℃, 1 decimal, metres.
INSERT INTO RP_Admin VALUES (1, 0, '', '', 0, 1, 1, 1, 1, 0, '', 0, 35, 0, 1, 0);
INSERT INTO RP_Device VALUES ('IR', '1', '127.0.0.1');
INSERT INTO RP_Device VALUES ('DC', '1', '127.0.0.1');
INSERT INTO RP_Mail VALUES (1, '', '', '', '', '', '25');
INSERT INTO RP_IRFont VALUES (1, 'Arial', 14, 0);
-- The centred part of a 1920x1080 DC frame that the IR frame covers, as fractions.
INSERT INTO RP_Match VALUES (1, '2M', 560 / 1920.0, 290 / 1080.0, 800 / 1920.0, 500 / 1080.0);
INSERT INTO RP_Match VALUES (2, '2.5M', 360 / 1920.0, 165 / 1080.0, 1200 / 1920.0, 750 / 1080.0);
INSERT INTO RP_Match VALUES (3, '3M', 160 / 1920.0, 40 / 1080.0, 1600 / 1920.0, 1000 / 1080.0);
COMMIT;
