using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Messages：留言（表 CYNONIA_Messages）
    /// </summary>
    [Serializable]
    public class Messages
    {
        /// <summary>
        /// Message row entity for BaseBLL&lt;Messages&gt;. The four-argument constructor fills
        /// every column except id, which Add leaves out anyway, so a message can be built and
        /// inserted in one step.
        /// </summary>
        public Messages() { }
        public Messages(string messageName, string messageTel, string messageContent, string remark)
        {
            MessageName = messageName;
            MessageTel = messageTel;
            MessageContent = messageContent;
            Remark = remark;
        }
        public int id { get; set; }
        public string MessageName { get; set; }
        public string MessageTel { get; set; }
        public string MessageContent { get; set; }
        public string Remark { get; set; }
    }
}
