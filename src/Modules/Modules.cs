// 大程序的模块窗体：它们的内容不在本代码中，这里只有导航树和按钮所用的构造函数。
// 以作业区（MainConsole）打开的模块直接继承 AreaWorkBase，其余继承 XtraForm。
using System;
using System.Windows.Forms;
using Dorvitec.Generic;
using Dorvitec.Windows;

namespace Torvoza.Eip
{
    public class ShopReceiveForm : Torvoza.Controls.Form { }
    public class ShopDealereturnForm : Torvoza.Controls.Form { }
    public class ShopLoadInForm : Torvoza.Controls.Form { }
    public class ShopLoadOutForm : Torvoza.Controls.Form { }
    public class ShopReceiveBySupplyForm : Torvoza.Controls.Form { }
    public class ShopReturnBySupplyForm : Torvoza.Controls.Form { }
    public class ShopPdStockForm : Torvoza.Controls.Form { }
    public class RenoticeForm : Torvoza.Controls.Form { }
    public class ShopApplyOutForm : Torvoza.Controls.Form { }
    public class ShopBalanceForm : Torvoza.Controls.Form { }
    public class ShopReceiveMergeForm : Torvoza.Controls.Form { }
    public class ShopReceiveMergeBoxForm : Torvoza.Controls.Form { }
    public class PresellDeliveryForm : Torvoza.Controls.Form { }
    public class DeliveryForRetailOrderForm : Torvoza.Controls.Form { }
    public class ShopArrivalForm : Torvoza.Controls.Form { }
    public class ShopPuRenoticeForm : Torvoza.Controls.Form { }
    public class BuisnessManForm : Torvoza.Controls.Form { }
    public class ChargesExForm : Torvoza.Controls.Form { }
    public class PaymentForm : Torvoza.Controls.Form { }
    public class TokenCoilForm : Torvoza.Controls.Form { }
    public class CustomerTargetForm : Torvoza.Controls.Form { }
    public class UseVerificationForm : Torvoza.Controls.Form { }
    public class FormIntegralExchangeTicket : Torvoza.Controls.Form { }

    public class OrdersForm : Torvoza.Controls.Form
    {
        public OrdersForm(string billID, string moduleID) { }
    }

    public class FormSalesPlan : AreaWorkBase
    {
        public FormSalesPlan(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormSalesPlanTemplet : AreaWorkBase
    {
        public FormSalesPlanTemplet(MainConsole mainConsole) : base(mainConsole) { }
    }
}

namespace Torvoza.Pos
{
    public class Check1Form : Torvoza.Controls.Form { }
    public class Check2Form : Torvoza.Controls.Form { }
    public class SerialCodeAdjustmentForm : Torvoza.Controls.Form { }

    public class FormScBackstore : AreaWorkBase
    {
        public FormScBackstore(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormScBackstoreApply : AreaWorkBase
    {
        public FormScBackstoreApply(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormFind : Torvoza.Controls.Form
    {
        public FormFind(string itemKey, GlobalDorvitec globalDorvitec, Form parentForm) { }
    }

    public class PosForm : Torvoza.Controls.Form
    {
        public PosForm(Dorvitec.Main.SposMainForm mainForm, bool isCheckOrder) { }

        /// <summary>
        /// 本地未上传的核销单数量改变时触发
        /// </summary>
        public event EventHandler UpdateNotDealBillCount;

        /// <summary>
        /// 保存收银界面的当前状态
        /// </summary>
        public void SaveXml() { }
    }
}

namespace Torvoza.Vip
{
    public class UserVIPForm : Torvoza.Controls.Form { }
    public class VipIntegralExchangeForm : Torvoza.Controls.Form { }
    public class AddValueForm : Torvoza.Controls.Form { }
    public class RechargeTurnCardForm : Torvoza.Controls.Form { }
    public class IntegralTurnCardForm : Torvoza.Controls.Form { }
    public class UseCardForm : Torvoza.Controls.Form { }
}

namespace Torvoza.Fgs
{
    public class FormUnPostApply : AreaWorkBase
    {
        public FormUnPostApply(MainConsole mainConsole) : base(mainConsole) { }
    }
}

namespace Torvoza.Kingshop.OrdersProcess
{
    public class frmCustomerReceiveReturn : Torvoza.Controls.Form { }
}

namespace Dorvitec.PosOne
{
    public class FormCustomerRecalculation : AreaWorkBase
    {
        public FormCustomerRecalculation(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormDepositList : FormDialogDorvitec
    {
        public FormDepositList(GlobalDorvitec globalDorvitec, bool isCheckOrder) { }
    }

    public class FindOption : FormDialogDorvitec
    {
        public FindOption(string shopID, string userID, GlobalDorvitec globalDorvitec) { }
    }

    public class FormRetailOrder : FormDialogDorvitec
    {
        public FormRetailOrder(GlobalDorvitec globalDorvitec) { }
    }

    public class PosCheckWork : FormDialogDorvitec
    {
        public PosCheckWork(GlobalDorvitec globalDorvitec) { }
    }

    public class FormMessageSend : FormDialogDorvitec
    {
        public FormMessageSend(GlobalDorvitec globalDorvitec) { }
    }
}

namespace Dorvitec.PosQuickSpeakFor
{
    public class PosQuickSpeakFor : AreaWorkBase
    {
        public PosQuickSpeakFor(MainConsole mainConsole, Dorvitec.Main.SposMainForm mainForm) : base(mainConsole) { }
    }
}

namespace Dorvitec.PosTwo
{
    public class FormEmulant : AreaWorkBase
    {
        public FormEmulant(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormMarketPlaceExplain : AreaWorkBase
    {
        public FormMarketPlaceExplain(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormMarketPlaceOrder : AreaWorkBase
    {
        public FormMarketPlaceOrder(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormMarketActivity : AreaWorkBase
    {
        public FormMarketActivity(MainConsole mainConsole) : base(mainConsole) { }
    }
}

namespace Dorvitec.Vip
{
    public class FormRecallbar : AreaWorkBase
    {
        public FormRecallbar(MainConsole mainConsole) : base(mainConsole) { }
    }

    public class FormVipModifyPassword : FormDialogDorvitec
    {
        public FormVipModifyPassword(GlobalDorvitec globalDorvitec) { }
    }

    public class FormForgetPassword : FormDialogDorvitec
    {
        public FormForgetPassword(GlobalDorvitec globalDorvitec) { }
    }

    public class FormVIPAddIntegral : FormDialogDorvitec { }

    public class FormVipPicture : FormDialogDorvitec
    {
        public FormVipPicture(GlobalDorvitec globalDorvitec, VipPictureType pictureType) { }
    }
}

namespace BuisnessManFingerprint
{
    public class FormBusManFingerprint : FormDialogDorvitec
    {
        public FormBusManFingerprint(GlobalDorvitec globalDorvitec) { }
    }
}
