// Stands in for the DogeCloud upload-token API that Api/Doge/GetUploadToken calls (the ApiUrl of dogecloud.config).
// GET /auth/upload.json?filename=…&vn=… with the header "Authorization: TOKEN <AccessKey>:<signature>", where the
// signature is the lower-case hex HMAC-SHA1 of the full request URL (as the site wrote it, unescaped) keyed with the
// SecretKey. It recomputes the signature with the key pair it was started with (Doge:AccessKey, Doge:SecretKey) and
// answers {"code":200,"msg":"success","data":{"filename","vn","token","expires"}} with a fresh token, or
// HTTP 401 {"code":401,"msg":…} when the key or the signature is wrong.
using System.Security.Cryptography;
using System.Text;

namespace Ralvovo.Stubs
{
    public static class DogeCloudApi
    {
        public static void Map(WebApplication app, string accessKey, string secretKey)
        {
            var log = app.Services.GetRequiredService<ILoggerFactory>().CreateLogger("DogeCloudApi");
            app.MapGet("/auth/upload.json", (HttpRequest request) =>
            {
                string url = Uri.UnescapeDataString(request.Scheme + "://" + request.Host + request.Path + request.QueryString);
                string expected = "TOKEN " + accessKey + ":" + Convert.ToHexString(HMACSHA1.HashData(Encoding.UTF8.GetBytes(secretKey), Encoding.UTF8.GetBytes(url))).ToLower();
                if (request.Headers.Authorization.ToString() != expected)
                {
                    log.LogWarning("Refused {Url}: wrong access key or signature", url);
                    return Results.Json(new { code = 401, msg = "wrong access key or signature" }, statusCode: 401);
                }
                string filename = request.Query["filename"], vn = request.Query["vn"];
                string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLower();
                log.LogInformation("Upload token for {Filename}: {Token}", filename, token);
                return Results.Json(new { code = 200, msg = "success", data = new { filename, vn, token, expires = DateTimeOffset.UtcNow.AddHours(2).ToUnixTimeSeconds() } });
            });
        }
    }
}
