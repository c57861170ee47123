-- 总部服务器的替代品（stand-in）的种子脚本：建表并写入少量演示数据，不是真正的总部数据库。
CREATE TABLE Options(Name TEXT PRIMARY KEY, Value TEXT);
INSERT INTO Options VALUES('CompanyName','示例服饰有限公司'),('UploadCheckDataTime','1'),('LoginIntervalTime','10'),
 ('DownloadGoodsDataTime','2'),('OfflineExcuteProgramInterval','1'),('AutoOfflineTimeoutValue','0'),('DogType','DieCone'),
 ('IsHaveStoreValue','1'),('ShopManagerBoardURL','http://localhost/board'),('MessageInterval','10'),('AutoShowAlert','1'),
 ('PosLoginAutoPopupBusinessCenterForm','0'),('ShutdownWhenCloseApp','0'),('IsSaveToTempTable','0'),('IsCompatibleMode','0'),
 ('CloudSys_CheckInterval','10');

CREATE TABLE WebAddress(Name TEXT, URL TEXT);
INSERT INTO WebAddress VALUES('店长看板','http://localhost/board/auth/logon?u={0}&p={1}'),('公司主页','http://localhost/home');

CREATE TABLE Locks(Name TEXT PRIMARY KEY, Locked INTEGER);
INSERT INTO Locks VALUES('Check',0);

CREATE TABLE Users(UserID TEXT PRIMARY KEY, UserName TEXT, ShopID TEXT, Password TEXT);
INSERT INTO Users VALUES('9001','张三','S001','123'),('9002','李四','S001','456');

CREATE TABLE Rights(UserID TEXT, ModuleID TEXT);
WITH m(id) AS (VALUES('ABuisnessMan'),('BusManFingerprint'),('CBalance'),('CChargesEx'),('CEmulant'),('CMExplain'),('CMOrder'),
 ('CMoveIn'),('CMoveOut'),('CPayment'),('CShopRtn'),('CStockCalc'),('CheckOrder'),('CheckWork'),('Crecive'),
 ('CustomerPerformanceGuide'),('IntegralExchangeTicket'),('IntegralTurnCard'),('KS2_Delivery'),('KS2_RetailOrderSend'),
 ('MarketActivity'),('MergeShopTin'),('MergeShopTinByBox'),('Mod_Option'),('PosQuickSpeakFor'),('PosReNewOrder'),
 ('PosVipReturnCall'),('ReNewOrder'),('RechargeTurnCard'),('Renotice'),('SalesPlan'),('ScBackStore'),('ScBackstoreApply'),
 ('SendMobileMessage'),('SerialCodeAdjustment'),('ServiceCard'),('ShopArrivalBySupply'),('ShopBusinessInformation'),
 ('ShopCheck1'),('ShopCheck2'),('ShopManagerBoard'),('ShopReceiveBySupply'),('ShopRenoticeBySupply'),('ShopReturnBySupply'),
 ('SortToRepair'),('TokenCoil'),('UnPostApply'),('UnPosted'),('UseMessage'),('UseVerification'),('VIP'),('VIPForgetPWD'),
 ('VIPIntegralExchange'),('VIPPasswords'),('VipAddIntegral'),('VipAddValue'),('VipPicture'),('cpos'),('ShopApplyOut'),
 ('CPdStock'),('KS_ReturnByOffLine'))
INSERT INTO Rights SELECT '9001', id FROM m;
INSERT INTO Rights VALUES('9002','cpos'),('9002','UseMessage'),('9002','VIP');

CREATE TABLE UIModule(ID INTEGER PRIMARY KEY, ModuleID TEXT, ModuleName TEXT, FileName TEXT, FullTypeName TEXT, Version TEXT);
INSERT INTO UIModule VALUES(100001,'cpos','前台收银','Spos.Pos.dll','Spos.Pos.PosForm','1.0.0'),
 (100002,'VIP','会员管理','Spos.Vip.dll','Spos.Vip.VipForm','1.0.0'),
 (100003,'UseMessage','消息','Spos.Message.dll','Spos.Message.MessageForm','1.0.0'),
 (100004,'CBalance','日结','Spos.Balance.dll','Spos.Balance.BalanceForm','1.0.0');

CREATE TABLE ShopTin(BillID TEXT, Type TEXT);
CREATE TABLE Dealereturn(BillID TEXT, Type TEXT);

CREATE TABLE Bill(BillID TEXT PRIMARY KEY, BillType TEXT, ShopID TEXT, BillDate TEXT, EffectDate TEXT, Finished INTEGER, Posted INTEGER);
INSERT INTO Bill VALUES
 ('TJ0001','调价单','S001',date('now','localtime'),date('now','localtime','+2 day'),0,1),
 ('QS0001','渠道收货','S001',date('now','localtime'),date('now','localtime'),0,0),
 ('QT0001','渠道退货','S001',date('now','localtime','-1 day'),date('now','localtime','-1 day'),1,1),
 ('PH0001','配货单','S001',date('now','localtime'),date('now','localtime'),0,1);

CREATE TABLE ShopSales(ManualID TEXT, CustomerID TEXT, ShopID TEXT, CheckDate TEXT, Amount REAL, UploadTime TEXT);
CREATE TABLE ShopSalesDetail(ManualID TEXT, CustomerID TEXT, ItemKey TEXT, Quantity REAL, Price REAL, Amount REAL);
CREATE TABLE ShopSalesPayment(ManualID TEXT, CustomerID TEXT, PayType TEXT, Amount REAL);
CREATE TABLE ShopSalesExtra(ManualID TEXT, CustomerID TEXT, TableName TEXT, Data TEXT);
CREATE TABLE ShopSalesTemp(ManualID TEXT, CustomerID TEXT, ShopID TEXT, CheckDate TEXT, Amount REAL, UploadTime TEXT);
CREATE TABLE ShopSalesDetailTemp(ManualID TEXT, CustomerID TEXT, ItemKey TEXT, Quantity REAL, Price REAL, Amount REAL);
CREATE TABLE ShopSalesPaymentTemp(ManualID TEXT, CustomerID TEXT, PayType TEXT, Amount REAL);
CREATE TABLE ShopSalesExtraTemp(ManualID TEXT, CustomerID TEXT, TableName TEXT, Data TEXT);

CREATE TABLE PosDayBalance(ShopID TEXT, BalanceDate TEXT, ReserveMoney REAL, InputDate TEXT, PRIMARY KEY(ShopID, BalanceDate));

CREATE TABLE SPromoEx(PromoID TEXT, ShopID TEXT, ItemKey TEXT, PromoPrice REAL, BeginDate TEXT, EndDate TEXT, Timestamp INTEGER);
CREATE TRIGGER SPromoExIns AFTER INSERT ON SPromoEx BEGIN
 UPDATE SPromoEx SET Timestamp = (SELECT IFNULL(MAX(Timestamp), 0) + 1 FROM SPromoEx) WHERE rowid = NEW.rowid; END;
CREATE TRIGGER SPromoExUpd AFTER UPDATE OF PromoID, ShopID, ItemKey, PromoPrice, BeginDate, EndDate ON SPromoEx BEGIN
 UPDATE SPromoEx SET Timestamp = (SELECT IFNULL(MAX(Timestamp), 0) + 1 FROM SPromoEx) WHERE rowid = NEW.rowid; END;
INSERT INTO SPromoEx(PromoID, ShopID, ItemKey, PromoPrice, BeginDate, EndDate) VALUES
 ('P001','S001','A1001',99.0,date('now','localtime','-1 day'),date('now','localtime','+30 day')),
 ('P002','S001','A1002',59.5,date('now','localtime'),date('now','localtime','+7 day'));

CREATE TABLE CustomerException(ShopID TEXT, CreateDate TEXT, Handled INTEGER);
CREATE TABLE OperateLog(ModuleID TEXT, FileName TEXT, Operation TEXT, Description TEXT, ShopID TEXT, Remark TEXT, UserID TEXT, LogTime TEXT);

CREATE TABLE Message(ID INTEGER PRIMARY KEY, FromUser TEXT, ToUser TEXT, Content TEXT, SendTime TEXT, IsRead INTEGER);
INSERT INTO Message(FromUser, ToUser, Content, SendTime, IsRead) VALUES('9002','9001','今天下午盘点，请做好准备。',datetime('now','localtime'),0);

CREATE TABLE WarningItem(ID INTEGER PRIMARY KEY, ShopID TEXT, ItemKey TEXT, ItemName TEXT, BillCount INTEGER, Quantity REAL, Closed INTEGER);
INSERT INTO WarningItem(ShopID, ItemKey, ItemName, BillCount, Quantity, Closed) VALUES('S001','A1001','负库存商品',1,-2,0);
CREATE TABLE ShopTarget(ShopID TEXT PRIMARY KEY, DayTarget REAL, MonthTarget REAL);
INSERT INTO ShopTarget VALUES('S001',10000,300000);
