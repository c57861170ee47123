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
        private static readonly object[][] _BillTypes = new object[][]
        {
            new object[] { "渠道收货", "Crecive", typeof(ShopReceiveForm) },
            new object[] { "渠道退货", "CShopRtn", typeof(ShopDealereturnForm) },
            new object[] { "渠道调入", "CMoveIn", typeof(ShopLoadInForm) },
            new object[] { "渠道调出", "CMoveOut", typeof(ShopLoadOutForm) },
            new object[] { "渠道订货", "PosReNewOrder", typeof(OrdersForm) },
            new object[] { "渠道退货通知", "Renotice", typeof(RenoticeForm) },
            new object[] { "渠道采购收货", "ShopReceiveBySupply", typeof(ShopReceiveBySupplyForm) },
            new object[] { "渠道采购退货", "ShopReturnBySupply", typeof(ShopReturnBySupplyForm) }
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
            foreach (object[] billType in _BillTypes)
                if (global.RightListObject.IsHaveModuleRight((string)billType[1]))
                    types.Rows.Add(billType[0]);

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
            foreach (object[] type in _BillTypes)
            {
                if ((string)type[0] == billType)
                    OpenFormByType?.Invoke(this, new OpenFormByTypeEventArgs((Type)type[2], billType));
            }
        }
    }
}
