/*
 * Sends one email through the Ultimus.Utilitarios Email type. It combines the body, subject,
 * attachments and recipients given by the caller with SMTP settings that are read from appSettings
 * on each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Ultimus.Utilitarios;
namespace ZENVEFEN.Zenrolix.PrestamoAutos.Commons
{
    public class EmailManager
    {
		public void Send(string Body, bool IsBodyHtml, string Subject, List<string> Attach, List<string> MailTo)
        {
			Email email = new Email();
			email.Attach = Attach;
            email.Body = Body;
            // When a key is missing, ToString() on the null value throws for Domain, FromEmail and
            // Password. The Convert calls instead give false for EnableSsl, 0 for SmtpPort, and
            // null for SmtpServer and UserName.
            email.Domain = ConfigurationManager.AppSettings["SMTP.Domain"].ToString();
            email.EnableSsl = Convert.ToBoolean(ConfigurationManager.AppSettings["SMTP.EnableSsl"]);
			email.FromEmail = ConfigurationManager.AppSettings["SMTP.FromEmail"].ToString();
            email.IsBodyHtml = IsBodyHtml;
            email.MailTo = MailTo;
            email.Password = ConfigurationManager.AppSettings["SMTP.Password"].ToString();
            email.SmtpPort = Convert.ToInt32(ConfigurationManager.AppSettings["SMTP.SmtpPort"]);
            email.SmtpServer = Convert.ToString(ConfigurationManager.AppSettings["SMTP.SmtpServer"]);
            email.Subject = Subject;
            email.UserName = Convert.ToString(ConfigurationManager.AppSettings["SMTP.UserName"]);
			email.SendMail();
        }
    }
}
