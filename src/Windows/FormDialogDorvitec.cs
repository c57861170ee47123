/*
 * Looks up form captions by module and language, and hosts work areas in a console under a shared
 * tool strip. GetCaption uses the module last stored by LoadCaptionsProperty, so that call must
 * come first. Each area keeps a reference to its console so it can clear the shared buttons.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Dorvitec.Generic;

namespace Dorvitec.Windows
{
    /// <summary>
    /// 带多语言标题的窗体基类
    /// </summary>
    public class FormDialogDorvitec : XtraForm
    {
        private string _Module = "";

        public FormDialogDorvitec()
        {
            // Taken from the runtime type, so each subclass gets its own name.
            Name = GetType().Name;
        }

        /// <summary>
        /// 界面语言
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// 读取窗体（模块 formName）在当前语言下的标题文字
        /// </summary>
        public void LoadCaptionsProperty(string formName)
        {
            // Only stores the module; each GetCaption call does its own lookup.
            _Module = formName;
        }

        /// <summary>
        /// 标题文字，没有时返回键本身
        /// </summary>
        public string GetCaption(string key)
        {
            return LanguageManager.GetLanguage(_Module, key, Language);
        }
    }

    /// <summary>
    /// 作业区的控制台窗体：上方为作业工具按钮，其余为作业区
    /// </summary>
    public class MainConsole : XtraForm
    {
        private readonly ToolStrip _WorkTools = new ToolStrip();

        public MainConsole(GlobalDorvitec globalDorvitec, WebServiceDorvitecGeneric dorvitecGeneric)
        {
            Name = "MainConsole";
            // Stays hidden until OpenWork finds items in it.
            _WorkTools.Visible = false;
            Controls.Add(_WorkTools);
        }

        /// <summary>
        /// 当前作业区
        /// </summary>
        public AreaWorkBase GetAreaWork { get; private set; }

        /// <summary>
        /// 工具按钮
        /// </summary>
        public ToolStripItemCollection WorkTools
        {
            get { return _WorkTools.Items; }
        }

        /// <summary>
        /// 打开作业区：填满控制台并显示它的工具按钮
        /// </summary>
        public void OpenWork(AreaWorkBase area)
        {
            GetAreaWork = area;
            area.Dock = DockStyle.Fill;
            Controls.Add(area);
            // At index 0 the area docks last, so Fill takes the room left beside the strip;
            // earlier areas stay in Controls beneath it.
            area.BringToFront();
            // Checked once per open: buttons added after OpenWork leave a hidden strip hidden.
            _WorkTools.Visible = _WorkTools.Items.Count > 0;
        }
    }

    /// <summary>
    /// 作业区基类
    /// </summary>
    public class AreaWorkBase : UserControl
    {
        public AreaWorkBase(MainConsole mainConsole)
        {
            Name = GetType().Name;
            MainConsole = mainConsole;
        }

        public MainConsole MainConsole { get; }

        /// <summary>
        /// 清除控制台的工具按钮
        /// </summary>
        public void ClearWorkToolsEx()
        {
            MainConsole.WorkTools.Clear();
        }

        /// <summary>
        /// 打开后获得焦点的控件
        /// </summary>
        public virtual Control ActiveCtrl()
        {
            return this;
        }
    }
}
