// The stubs program: local stand-ins for the outside hosts the Ralvovo site talks to, so that a local run needs no
// real account anywhere. Start: dotnet run --project stubs/Ralvovo.Stubs --urls http://127.0.0.1:5100
//   SmsGateway.cs     the SMS gateway (POST /sms)
//   DogeCloudApi.cs   the DogeCloud upload-token API (GET /auth/upload.json)
//   SmtpStandIn.cs    an SMTP server for the site's mail (port 2525)
// Settings (command line, e.g. --Sms:Password=x): Sms:UserName, Sms:Password, Doge:AccessKey, Doge:SecretKey,
// Smtp:Port, OutDir (where the messages and mails are written; default ./out beside this file).
using Ralvovo.Stubs;

var builder = WebApplication.CreateBuilder(args);
string outDir = Path.GetFullPath(builder.Configuration["OutDir"] ?? Path.Combine(builder.Environment.ContentRootPath, "out"));
Directory.CreateDirectory(outDir);
builder.Services.AddHostedService(sp => new SmtpStandIn(builder.Configuration.GetValue("Smtp:Port", 2525), outDir, sp.GetRequiredService<ILogger<SmtpStandIn>>()));

var app = builder.Build();
app.MapGet("/", () => "Ralvovo stand-ins: SMS gateway POST /sms, DogeCloud GET /auth/upload.json, SMTP on port " + app.Configuration.GetValue("Smtp:Port", 2525) + "; output in " + outDir);
SmsGateway.Map(app, app.Configuration["Sms:UserName"] ?? "ralvovo", app.Configuration["Sms:Password"] ?? "ralvovo-sms", outDir);
DogeCloudApi.Map(app, app.Configuration["Doge:AccessKey"] ?? "stub-access-key", app.Configuration["Doge:SecretKey"] ?? "stub-secret-key");
app.Run();
