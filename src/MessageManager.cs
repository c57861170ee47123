using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dorvitec.Generic;

namespace MessageManager
{
    public class MessageEventArgs : EventArgs
    {
        public int UnReadCount { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// 消息中心：定时向总部查询用户的未读消息
    /// </summary>
    public class MessageCenter
    {
        private readonly string _UserID;
        private readonly string _UserName;
        private readonly Timer _Timer = new Timer();
        private int _UnReadCount = 0;

        /// <param name="intervalTime">查询间隔（秒）</param>
        public MessageCenter(string userID, int intervalTime, string userName)
        {
            _UserID = userID;
            _UserName = userName;
            _Timer.Interval = (intervalTime > 0 ? intervalTime : 60) * 1000;
            _Timer.Tick += (s, e) => CheckMessage();
            _Timer.Start();
        }

        public Form ParentForm { get; set; }

        /// <summary>
        /// 有新消息时是否由消息中心自己显示提醒窗体
        /// </summary>
        public bool ShopReminderForm { get; set; }

        public event EventHandler<MessageEventArgs> NewMessageComming;

        public event EventHandler<MessageEventArgs> ReadMessage;

        private void CheckMessage()
        {
            string count = ServiceProxy.Scalar("GetUnreadMessageCount", "user", _UserID);
            if (ServiceProxy.ReturnID < 0)
                return;
            int unReadCount = GenericObject.ConvertToInt(count);
            NewMessageComming?.Invoke(this, new MessageEventArgs() { UnReadCount = unReadCount });
            if (unReadCount > _UnReadCount)
            {
                if (ShopReminderForm)
                    new ReminderForm() { Message = string.Format("您有{0}条新消息，请查收！", unReadCount) }.Show(ParentForm);
                else if (ParentForm != null)
                    ParentForm.GetType().GetMethod("InvokeOpenMessageForm")?.Invoke(ParentForm, new object[] { unReadCount });
            }
            _UnReadCount = unReadCount;
        }

        /// <summary>
        /// 显示用户的消息：标记已读、发送消息给其他用户
        /// </summary>
        public void OpenMessageForm()
        {
            using (Form form = new Form() { Name = "FormMessage", Text = "消息 - " + _UserName, ClientSize = new Size(560, 360), StartPosition = FormStartPosition.CenterParent })
            {
                ListView list = new ListView() { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
                list.Columns.Add("发送人", 80);
                list.Columns.Add("时间", 140);
                list.Columns.Add("内容", 260);
                list.Columns.Add("状态", 60);
                TextBox toUser = new TextBox() { Width = 80 };
                TextBox content = new TextBox() { Width = 260 };
                Button read = new Button() { Text = "标记已读", AutoSize = true };
                Button send = new Button() { Text = "发送", AutoSize = true };
                FlowLayoutPanel panel = new FlowLayoutPanel() { Dock = DockStyle.Bottom, AutoSize = true };
                panel.Controls.AddRange(new Control[] { read, new Label() { Text = "收件人", AutoSize = true }, toUser, content, send });
                form.Controls.Add(list);
                form.Controls.Add(panel);

                Action load = () =>
                {
                    list.Items.Clear();
                    foreach (DataRow dr in ServiceProxy.Call("GetMessageList", "user", _UserID).Tables[0].Rows)
                    {
                        bool isRead = GenericObject.ConvertToBoolean(dr["IsRead"]);
                        list.Items.Add(new ListViewItem(new string[] { GenericObject.ConvertToString(dr["FromUser"]), GenericObject.ConvertToString(dr["SendTime"]),
                            GenericObject.ConvertToString(dr["Content"]), isRead ? "已读" : "未读" }) { Tag = dr["ID"] });
                    }
                };
                read.Click += (s, e) =>
                {
                    foreach (ListViewItem item in list.SelectedItems)
                        ServiceProxy.Call("ReadMessage", "id", item.Tag);
                    load();
                    _UnReadCount = GenericObject.ConvertToInt(ServiceProxy.Scalar("GetUnreadMessageCount", "user", _UserID));
                    ReadMessage?.Invoke(this, new MessageEventArgs() { UnReadCount = _UnReadCount, Handled = _UnReadCount == 0 });
                };
                send.Click += (s, e) =>
                {
                    ServiceProxy.Call("SendMessage", "fromUser", _UserID, "toUser", toUser.Text.Trim(), "content", content.Text);
                    MessageBox.Show(ServiceProxy.ReturnID < 0 ? ServiceProxy.ReturnMessage : "消息已发送。", form.Text);
                    if (ServiceProxy.ReturnID >= 0)
                        content.Clear();
                };
                load();
                form.ShowDialog(ParentForm);
            }
        }
    }

    /// <summary>
    /// 新消息提醒
    /// </summary>
    public class ReminderForm : Form
    {
        private readonly Label _Label = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public ReminderForm()
        {
            Name = "ReminderForm";
            Text = "消息提醒";
            TopMost = true;
            ClientSize = new Size(260, 90);
            StartPosition = FormStartPosition.Manual;
            Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - Width, Screen.PrimaryScreen.WorkingArea.Bottom - Height);
            Controls.Add(_Label);
        }

        public string Message
        {
            get { return _Label.Text; }
            set { _Label.Text = value; }
        }
    }
}
