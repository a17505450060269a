// Stands in for the SMS gateway that Sys_Verificode.SendSms posts to (the SMS config's Url).
// POST /sms, form fields username, password, mobile, content. It checks the user name and password it was
// started with (Sms:UserName, Sms:Password), records each message to its console and to OutDir/sms.log, and answers
// {"code":0,"msg":"ok","msgid":"…"}; a wrong user or password answers {"code":401,…}, a missing field {"code":400,…}.
namespace Ralvovo.Stubs
{
    public static class SmsGateway
    {
        private static readonly object FileLock = new object();

        public static void Map(WebApplication app, string userName, string password, string outDir)
        {
            var log = app.Services.GetRequiredService<ILoggerFactory>().CreateLogger("SmsGateway");
            app.MapPost("/sms", async (HttpRequest request) =>
            {
                var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
                if (form["username"] != userName || form["password"] != password)
                    return Results.Json(new { code = 401, msg = "wrong user name or password" });
                string mobile = form["mobile"], content = form["content"];
                if (string.IsNullOrEmpty(mobile) || string.IsNullOrEmpty(content))
                    return Results.Json(new { code = 400, msg = "mobile and content are required" });
                string msgid = Guid.NewGuid().ToString("N");
                string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}\t{msgid}\t{mobile}\t{content.Replace('\n', ' ')}";
                log.LogInformation("SMS to {Mobile}: {Content}", mobile, content);
                lock (FileLock) File.AppendAllText(Path.Combine(outDir, "sms.log"), line + Environment.NewLine);
                return Results.Json(new { code = 0, msg = "ok", msgid });
            });
        }
    }
}
