using System;
using System.Data;
using System.Windows.Forms;
using Dorvitec.Generic;

namespace Torvoza.Eip
{
    /// <summary>
    /// 渠道驾驶舱：列出用户有权限的未过账单据，双击打开单据所属的模块
    /// </summary>
    public class BusinessCenterForm : Torvoza.Controls.Form
    {
        // 单据类型、权限模块、模块窗体（与主窗体的导航树一致）
        private static readonly (string BillType, string ModuleID, Type FormType)[] _BillTypes =
        {
            ("渠道收货", "Crecive", typeof(ShopReceiveForm)),
            ("渠道退货", "CShopRtn", typeof(ShopDealereturnForm)),
            ("渠道调入", "CMoveIn", typeof(ShopLoadInForm)),
            ("渠道调出", "CMoveOut", typeof(ShopLoadOutForm)),
            ("渠道订货", "PosReNewOrder", typeof(OrdersForm)),
            ("渠道退货通知", "Renotice", typeof(RenoticeForm)),
            ("渠道采购收货", "ShopReceiveBySupply", typeof(ShopReceiveBySupplyForm)),
            ("渠道采购退货", "ShopReturnBySupply", typeof(ShopReturnBySupplyForm))
        };

        private readonly ListView _ListView = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };

        /// <summary>
        /// 双击单据时触发，参数为单据所属的模块窗体类型
        /// </summary>
        public event EventHandler<OpenFormByTypeEventArgs> OpenFormByType;

        public BusinessCenterForm()
        {
            _ListView.Columns.Add("单据号", 120);
            _ListView.Columns.Add("单据类型", 120);
            _ListView.Columns.Add("单据日期", 120);
            Controls.Add(_ListView);
            _ListView.DoubleClick += ListView_DoubleClick;
            LoadBills();
        }

        private void LoadBills()
        {
            GlobalDorvitec global = GlobalDorvitec.GlobalDorvitecObject;
            DataTable types = new DataTable();
            types.Columns.Add("type", typeof(string));
            DataSet ds = new DataSet();
            ds.Tables.Add(types);
            foreach (var billType in _BillTypes)
                if (global.RightListObject.IsHaveModuleRight(billType.ModuleID))
                    types.Rows.Add(billType.BillType);

            Dorvitec.Generic.WsDorvitecModule.BillFilter filter = new Dorvitec.Generic.WsDorvitecModule.BillFilter() { UnPosted = true, Posted = false };
            DataSet bills = new WebServiceDorvitecModule().GetBillList(global.UserID, ds, null, null, null, filter);
            foreach (DataRow dr in bills.Tables[0].Rows)
            {
                _ListView.Items.Add(new ListViewItem(new string[] { GenericObject.ConvertToString(dr["BillID"]),
                    GenericObject.ConvertToString(dr["BillType"]), GenericObject.ConvertToString(dr["BillDate"]) }));
            }
        }

        private void ListView_DoubleClick(object sender, EventArgs e)
        {
            if (_ListView.SelectedItems.Count == 0)
                return;
            string billType = _ListView.SelectedItems[0].SubItems[1].Text;
            foreach (var type in _BillTypes)
            {
                if (type.BillType == billType)
                    OpenFormByType?.Invoke(this, new OpenFormByTypeEventArgs(type.FormType, billType));
            }
        }
    }
}
