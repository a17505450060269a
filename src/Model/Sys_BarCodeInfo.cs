namespace Ralvovo.Model
{
    /// <summary>
    /// What the app sends for a scanned code: {"codeType":…}.
    /// </summary>
    public class Sys_BarCodeInfo
    {
        public int codeType { get; set; }
    }
}
