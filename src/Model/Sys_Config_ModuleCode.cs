namespace Ralvovo.Model
{
    /// <summary>
    /// The module a balance change comes from.
    /// </summary>
    public enum Sys_Config_ModuleCode
    {
        USERWITHDRAW = 1
    }
}
