// Stands in for the mail server the site sends its mail through (the password-recovery mail of the email settings).
// An SMTP server (the SmtpServer package does the protocol) on Smtp:Port (2525 by default) that takes any sender,
// any recipient and any user name and password, and writes each mail as it came to OutDir/mail/<time>-<id>.eml,
// logging sender and recipients to the console.
using System.Buffers;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Mail;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace Ralvovo.Stubs
{
    public class SmtpStandIn : BackgroundService
    {
        private readonly int _port;
        private readonly string _mailDir;
        private readonly ILogger _log;

        public SmtpStandIn(int port, string outDir, ILogger<SmtpStandIn> log)
        {
            _port = port;
            _mailDir = Path.Combine(outDir, "mail");
            _log = log;
        }

        protected override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            Directory.CreateDirectory(_mailDir);
            var options = new SmtpServerOptionsBuilder()
                .ServerName("localhost")
                .Endpoint(e => e.Port(_port).AllowUnsecureAuthentication(true).AuthenticationRequired(false))
                .Build();
            var services = new SmtpServer.ComponentModel.ServiceProvider();
            services.Add(new FileMessageStore(_mailDir, _log));
            services.Add(new DelegatingUserAuthenticator((user, password) => true));
            _log.LogInformation("SMTP stand-in on port {Port}, mails to {Dir}", _port, _mailDir);
            return new SmtpServer.SmtpServer(options, services).StartAsync(stoppingToken);
        }

        private class FileMessageStore : MessageStore
        {
            private readonly string _dir;
            private readonly ILogger _log;

            public FileMessageStore(string dir, ILogger log)
            {
                _dir = dir;
                _log = log;
            }

            public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction, ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
            {
                string path = Path.Combine(_dir, DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".eml");
                await using (var file = File.Create(path))
                {
                    foreach (var segment in buffer)
                        await file.WriteAsync(segment, cancellationToken);
                }
                _log.LogInformation("Mail from {From} to {To}: {Path}", transaction.From?.AsAddress(), string.Join(", ", transaction.To.Select(t => t.AsAddress())), path);
                return SmtpResponse.Ok;
            }
        }
    }
}
