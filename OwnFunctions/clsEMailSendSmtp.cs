/*
 * Builds one fixed test message and sends it through an SMTP server on port 25 with network
 * credentials and without SSL, then prints a confirmation.
 */
using System;
using System.Net.Mail;
using System.Net;

namespace OwnFunctions
{
    public class clsEMailSendSmtp
    {

        static void Main()
        {
            // E-Mail-Nachricht erstellen
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress("absender@firma.example");
            mail.To.Add("empfaenger@firma.example");
            mail.Subject = "Testmail aus C#";
            mail.Body = "Hallo,\n\ndies ist eine Testmail.";

            // SMTP-Client einrichten
            SmtpClient smtp = new SmtpClient("mail.firma.example")
            {
                Port = 25, // meist 25, bei SSL auch 587 oder 465
                Credentials = new NetworkCredential("benutzername", "passwort"),
                EnableSsl = false // bei SSL/TLS auf true setzen
            };

            // Mail senden
            smtp.Send(mail);
            // SmtpClient.Send throws on failure, so this line runs only after a successful send.
            Console.WriteLine("Mail erfolgreich gesendet.");
        }
    }
}
