/*
 * Builds the web host, sets the static helpers, then maps routes and runs. The helper setup must
 * come after Build and before Run, so the helpers have their values before the first request.
 */
using System.Text.Encodings.Web;
using System.Text.Unicode;
using Microsoft.Extensions.WebEncoders;
using Newtonsoft.Json.Serialization;
using Ralvovo.Core;
using Ralvovo.Factory;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllersWithViews()
    .AddNewtonsoftJson(options => options.SerializerSettings.ContractResolver = new DefaultContractResolver());
builder.Services.AddHttpContextAccessor();
// Allowing all Unicode ranges stops Razor from escaping Chinese text as numeric entities.
builder.Services.Configure<WebEncoderOptions>(options => options.TextEncoderSettings = new TextEncoderSettings(UnicodeRanges.All));

var app = builder.Build();

WebHelper.HttpContextAccessor = app.Services.GetRequiredService<IHttpContextAccessor>();
// Falls back to wwwroot under the content root when the host reports no web root.
FileHelper.WebRootPath = app.Environment.WebRootPath ?? Path.Combine(app.Environment.ContentRootPath, "wwwroot");
// The ConfigDir setting, when present, overrides App_Data/config and is resolved against the
// content root.
ConfigHelper.ConfigDir = Path.Combine(app.Environment.ContentRootPath, app.Configuration["ConfigDir"] ?? "App_Data/config");
DbHelper.Init(app.Configuration.GetConnectionString("Default"), app.Environment.ContentRootPath);

app.UseStaticFiles();
app.UseRouting();

// The area route is mapped first, so a URL whose first segment is an existing area is not taken by
// the default route.
app.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");

app.Run();

public partial class Program { }
