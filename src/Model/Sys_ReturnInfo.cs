namespace Ralvovo.Model
{
    /// <summary>
    /// The outcome of handling a scanned code; a system error until a handler sets it.
    /// </summary>
    public class Sys_ReturnInfo
    {
        public int returnCode { get; set; } = (int)GlobalVariable.ReturnStatusCode.系统错误;
        public string returnMsg { get; set; } = "系统错误";
    }
}
