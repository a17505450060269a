namespace Ralvovo.Model
{
    /// <summary>
    /// The scene an SMS code was sent for (Sys_Verificode's verifitype).
    /// </summary>
    public enum ProductScenesType
    {
        REGISTER = 1001
    }
}
