using System;
using System.Text;
using System.Net.Mail;
using System.Net;
using System.Windows.Forms;
using System.Threading;
using System.Net.NetworkInformation;
using System.IO;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace EMail
{
    public class email
    {
        /// <summary>
        /// Worker thread that runs yolla; it is marked background so it does not keep the process
        /// alive.
        /// </summary>
        static Thread calistir;
        /// <summary>
        /// The client and message are shared static state: MailGonder builds both, yolla sends
        /// them, and SendCompletedCallback disposes the message. Each call replaces them.
        /// </summary>
        static SmtpClient smtp;
        static MailMessage mail;
        /// <summary>
        /// The attachment path is kept so the completion callback can delete that file, and only
        /// after a successful send.
        /// </summary>
        static string gonderilenrapor="";

        //INTERNET KONTROLU
        private static bool BaglantiKontrol()
        {
            try
            {
                // Returns true when this DNS lookup succeeds; any exception from the lookup counts
                // as no connection.
                Dns.GetHostEntry("www.google.com");
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        private static void yolla()
        {
            try
            {
                smtp.SendCompleted += new SendCompletedEventHandler(SendCompletedCallback);
                smtp.SendAsync(mail, "Mail");
                // When the OS version string contains "5.1", the worker thread waits 3000 ms after
                // starting the send.
                if (System.Environment.OSVersion.ToString().IndexOf("5.1") != -1)
                {
                    System.Threading.Thread.Sleep(3000);
                }
    
            }
            catch
            {
                mail.Dispose();
                MessageBox.Show(Language.Metinler.Metin.Getir("txt73"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                mail.Dispose();
                // Disposing the message first also disposes its attachment, which releases the
                // file before it is deleted.
                File.Delete(gonderilenrapor);
                MessageBox.Show(Language.Metinler.Metin.Getir("txt75"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                mail.Dispose();
                MessageBox.Show(Language.Metinler.Metin.Getir("txt76")+System.Environment.NewLine+e.Error.Message,"",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns an empty string when every recipient is valid and sending has started,
        /// "Internet" when the lookup fails, or else a list of rejected addresses or an exception
        /// message. The send result itself is shown later in a message box.
        /// </summary>
        public static string MailGonder(string host, int port, string username, string password, string mailfrom, string gorunenad, string mailto, string konu, string mesaj, string ekdosya,bool ssl,bool receipt)
        {
            gonderilenrapor = ekdosya;
            string hata = "";
            // The message is created before the try so the catch can dispose it.
            mail = new MailMessage();
            
            try
            {
                if (!BaglantiKontrol())
                {
                    return "Internet";
                }

                smtp = new SmtpClient(host, port);

                Attachment attachment = new Attachment(ekdosya);
                mail.Attachments.Add(attachment);
                mail.Body = mesaj;
                mail.From = new MailAddress(mailfrom, gorunenad);

                Regex rx = new Regex(@"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
                string[] tomails = mailto.Trim().Split(new char[] { ',', ';', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                foreach (string to in tomails)
                {
                    // Rejected addresses are collected one per line, so "bad" ends up in hata
                    // while the other two are added.
                    if(rx.IsMatch(to.Trim()))
                        mail.To.Add(new MailAddress(to.Trim()));
                    else
                        hata = hata + to.Trim() + System.Environment.NewLine;
                }

                if (hata != "")
                {
                    hata = Language.Metinler.Metin.Getir("txt19") + "\n\n" + hata;
                }

                // With no valid recipient nothing is sent, and the rejected list is returned.
                if (mail.To.Count == 0)
                {
                    mail.Dispose();
                    return hata;
                }

                mail.Subject = konu;
                mail.BodyEncoding = Encoding.UTF8;
                mail.SubjectEncoding = Encoding.UTF8;

                if (receipt)
                        mail.Headers.Add("Disposition-Notification-To", "<" + mailfrom + ">");

                smtp.Credentials = new NetworkCredential(username, password);
                smtp.EnableSsl = ssl;
                // Sending on a separate thread lets the method return at once, even with some
                // rejected addresses.
                calistir = new Thread(yolla);
                calistir.IsBackground = true;
                calistir.Start();

                return hata;

            }
            catch (Exception myex)
            {
                mail.Dispose();
                return myex.Message;
            }
        }
    }
}
