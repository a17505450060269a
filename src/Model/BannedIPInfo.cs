namespace Ralvovo.Model
{
    /// <summary>
    /// A banned IP (table sys_bannedips): a whole address, or its first three parts for the whole block; banned until LiftBanTime.
    /// </summary>
    public class BannedIPInfo
    {
        public int id { get; set; }
        public string IP { get; set; } = "";
        public DateTime LiftBanTime { get; set; }
    }
}
