namespace Ralvovo.Model
{
    /// <summary>
    /// A private message from senduid to receiveuid (table user_msg); each side has its own deleted flag.
    /// </summary>
    public class User_MsgInfo
    {
        public long id { get; set; }
        public DateTime createtime { get; set; } = new DateTime(1970, 1, 1);
        public string title { get; set; } = "";
        public string contents { get; set; } = "";
        public int sendtype { get; set; }
        public int sendstate { get; set; }
        public long senduid { get; set; }
        public int sendisdel { get; set; }
        public long replyid { get; set; }
        public int receivetype { get; set; }
        public string receiveadress { get; set; } = "";
        public long receiveuid { get; set; }
        public DateTime receivetime { get; set; } = new DateTime(1970, 1, 1);
        public int receiveisread { get; set; }
        public DateTime receivereadtime { get; set; } = new DateTime(1970, 1, 1);
        public int receiveisdel { get; set; }
    }

    /// <summary>
    /// Who sent a message.
    /// </summary>
    public enum MsgSendType
    {
        系统 = 0,
        用户 = 1
    }

    public enum MsgSendState
    {
        未发送 = 0,
        发送成功 = 1,
        发送失败 = 2
    }

    public enum MsgSendisdel
    {
        未删除 = 0,
        已删除 = 1
    }

    /// <summary>
    /// How a message reaches its receiver.
    /// </summary>
    public enum MsgReceiveType
    {
        短信息 = 0,
        邮件 = 1,
        手机短信 = 2
    }

    public enum MsgReceiveisread
    {
        未读 = 0,
        已读 = 1
    }
}
