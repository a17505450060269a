namespace Ralvovo.Model
{
    /// <summary>
    /// A province (layer 1), city (layer 2) or county (layer 3), with the ids of the province and city above it.
    /// </summary>
    public class Sys_RegionsInfo
    {
        public int regionid { get; set; }
        public int parentid { get; set; }
        public int layer { get; set; }
        public string name { get; set; } = "";
        public int provinceid { get; set; }
        public int cityid { get; set; }
    }
}
