using Ralvovo.Factory;

namespace Ralvovo.Services
{
    /// <summary>
    /// What administrators did (table sys_adminoperatelogs).
    /// </summary>
    public static class Sys_Adminoperatelogs
    {
        public static void Add(long uid, string nickname, int admingid, string ip, string operation, string description)
        {
            DbHelper.Execute("insert into sys_adminoperatelogs(uid,nickname,admingid,operation,description,ip,operatetime) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6)",
                uid, nickname, admingid, operation, description, ip, DateTime.Now);
        }
    }
}
