/*
 * Lets any module ask the main form to update its status bar, open a module form by the text of
 * its tree node, or react to the day-end balance closing. Each On... method builds the argument
 * object and raises the matching static event only when a handler is attached. CreateObjectInfo
 * holds what is needed to create a module form: its type, its constructor parameter types and
 * values, and flags for guide display, dialog mode and launching an external executable.
 */
using System;

namespace Dorvitec.Generic
{
    /// <summary>
    /// Carries no data; it only signals that something changed.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
    }

    public class UpdateStatusBarEventArgs : EventArgs
    {
        public UpdateStatusBarEventArgs(string statusText, bool isShowImage)
        {
            StatusText = statusText;
            IsShowImage = isShowImage;
        }

        public string StatusText { get; }
        public bool IsShowImage { get; }
    }

    public class OpenFormByTreeNodeTextEventArgs : EventArgs
    {
        public OpenFormByTreeNodeTextEventArgs(string moduleText, bool isOpenNewForm)
        {
            ModuleText = moduleText;
            IsOpenNewForm = isOpenNewForm;
        }

        public string ModuleText { get; }
        public bool IsOpenNewForm { get; }
    }

    public class OpenFormByTypeEventArgs : EventArgs
    {
        public OpenFormByTypeEventArgs(Type formType, string caption)
        {
            FormType = formType;
            Caption = caption;
        }

        public Type FormType { get; }
        public string Caption { get; }
    }

    /// <summary>
    /// 供其他模块通知主窗体的事件
    /// </summary>
    public static class EventManager
    {
        /// <summary>
        /// Static events hold on to their subscribers until they unsubscribe, so a form that
        /// attaches a handler here stays referenced after it closes unless it detaches.
        /// </summary>
        public static event EventHandler<UpdateStatusBarEventArgs> UpdateStatusBarEvent;
        public static event EventHandler<OpenFormByTreeNodeTextEventArgs> OpenFormByTreeNodeTextEvent;
        public static event EventHandler<EventArgs> PosDayBalanceCloseEvent;

        public static void OnUpdateStatusBar(object sender, string statusText, bool isShowImage)
        {
            // The null-conditional invoke means that raising an event with no subscriber does
            // nothing instead of throwing.
            UpdateStatusBarEvent?.Invoke(sender, new UpdateStatusBarEventArgs(statusText, isShowImage));
        }

        public static void OnOpenFormByTreeNodeText(object sender, string moduleText, bool isOpenNewForm)
        {
            OpenFormByTreeNodeTextEvent?.Invoke(sender, new OpenFormByTreeNodeTextEventArgs(moduleText, isOpenNewForm));
        }

        public static void OnPosDayBalanceClose(object sender)
        {
            PosDayBalanceCloseEvent?.Invoke(sender, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 创建模块窗体所需的信息
    /// </summary>
    public class CreateObjectInfo
    {
        /// <summary>
        /// The parameter types and values are stored as given. Nothing checks that the two arrays
        /// have the same length or match each other.
        /// </summary>
        public CreateObjectInfo(Type objectType, Type[] parameterType, object[] parameterValue)
        {
            ObjectType = objectType;
            ParameterType = parameterType;
            ParameterValue = parameterValue;
        }

        public Type ObjectType { get; set; }
        public Type[] ParameterType { get; set; }
        public object[] ParameterValue { get; set; }
        public string TypeAlias { get; set; }
        /// <summary>
        /// Defaults to true, so a module appears in the guide view unless this is switched off.
        /// </summary>
        public bool IsShowInGuide { get; set; } = true;
        public bool IsShowDialog { get; set; }
        public bool IsExe { get; set; }
        public string ExePath { get; set; }
    }
}
