-- 本地脱机数据库结构（首次使用时创建）
CREATE TABLE PosCheck (CheckID TEXT PRIMARY KEY, ShopID TEXT, Manual_ID TEXT, Customer_ID TEXT, CheckDate TEXT, Amount DECIMAL, dealed INTEGER DEFAULT 0);
CREATE TABLE PosCheckDetail (CheckID TEXT, ItemKey TEXT, Quantity DECIMAL, Price DECIMAL, Amount DECIMAL);
CREATE TABLE PosPayment (CheckID TEXT, PayType TEXT, Amount DECIMAL);
CREATE TABLE PosCheckTokenCoil (CheckID TEXT, TokenNo TEXT, Amount DECIMAL);
CREATE TABLE PosCheckVipAmount (CheckID TEXT, VipCode TEXT, Amount DECIMAL);
CREATE TABLE PosCheckScale (CheckID TEXT, ItemKey TEXT, Scale DECIMAL);
CREATE TABLE PosDepositCardUse (CheckID TEXT, CardNo TEXT, Amount DECIMAL);
CREATE TABLE PosCheckSPromoEx (CheckID TEXT, PromoID TEXT, Amount DECIMAL);
CREATE TABLE PosGoodsLabelBill (CheckID TEXT, LabelNo TEXT);
CREATE TABLE PosCheckBankCardTran (CheckID TEXT, CardNo TEXT, Amount DECIMAL);
CREATE TABLE PosDayBalance (ShopID TEXT, BalanceDate TEXT, ReserveMoney DECIMAL, Input_Date TEXT, Dealed INTEGER DEFAULT 0, PRIMARY KEY (ShopID, BalanceDate));
CREATE TABLE SPromoEx (PromoID TEXT PRIMARY KEY, ShopID TEXT, ItemKey TEXT, PromoPrice DECIMAL, BeginDate TEXT, EndDate TEXT, Timestamp INTEGER);
CREATE TABLE ChannelOptions (ShopID TEXT, Name TEXT, Value TEXT, PRIMARY KEY (ShopID, Name));
CREATE TABLE LocalValue (Name TEXT PRIMARY KEY, Value TEXT);
CREATE TABLE "right" (userno TEXT PRIMARY KEY, password TEXT);
