// Stand-in for Ultimus.Utilitarios.Email of the Ultimus BPM client libraries, which can't be had.
// Sends one message through System.Net.Mail with the settings it is given.
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace Ultimus.Utilitarios
{
    public class Email
    {
        public List<string> Attach { get; set; }
        public string Body { get; set; }
        public string Domain { get; set; }
        public bool EnableSsl { get; set; }
        public string FromEmail { get; set; }
        public bool IsBodyHtml { get; set; }
        public List<string> MailTo { get; set; }
        public string Password { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpServer { get; set; }
        public string Subject { get; set; }
        public string UserName { get; set; }

        public void SendMail()
        {
            using (var message = new MailMessage())
            using (var client = new SmtpClient(SmtpServer, SmtpPort))
            {
                message.From = new MailAddress(FromEmail);
                foreach (string to in MailTo ?? new List<string>())
                    message.To.Add(to);
                message.Subject = Subject;
                message.Body = Body;
                message.IsBodyHtml = IsBodyHtml;
                foreach (string path in Attach ?? new List<string>())
                    if (!string.IsNullOrEmpty(path))
                        message.Attachments.Add(new Attachment(path));

                client.EnableSsl = EnableSsl;
                if (!string.IsNullOrEmpty(UserName))
                    client.Credentials = new NetworkCredential(UserName, Password, Domain);
                client.Send(message);
            }
        }
    }
}
