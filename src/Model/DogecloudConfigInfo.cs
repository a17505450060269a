namespace Ralvovo.Model
{
    /// <summary>
    /// The DogeCloud video API (dogecloud.config): its base address and the account's AccessKey and SecretKey.
    /// </summary>
    public class DogecloudConfigInfo
    {
        public string ApiUrl { get; set; } = "http://api.dogecloud.com";
        public string AccessKey { get; set; } = "";
        public string SecretKey { get; set; } = "";
    }
}
