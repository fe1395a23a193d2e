/*
 * Sends the base report by e-mail to a local SMTP listener and checks what the client sent and the
 * messages shown. SmtpDinleyici accepts one connection on a free loopback port and waits until
 * Devam is set, or 10 seconds pass, before greeting. It then answers every command with success
 * and keeps DATA's text. The test enters two recipients, one malformed, and clicks send. It
 * expects a warning naming the bad address, then the txt75 message. The log must show only the
 * good recipient and a PDF attachment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CALRAVEL.Tests
{
    public class EPostaTests
    {
        /// <summary>A one-mail SMTP server on 127.0.0.1: what the client sent, with DATA's text last.</summary>
        class SmtpDinleyici
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which Port reads back once Start has run.
            /// </summary>
            readonly TcpListener dinleyici = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Komutlar = new List<string>();
            public string Veri;
            /// <summary>Set when the server may answer.</summary>
            public readonly ManualResetEvent Devam = new ManualResetEvent(false);
            public int Port { get { return ((IPEndPoint)dinleyici.LocalEndpoint).Port; } }

            public SmtpDinleyici()
            {
                dinleyici.Start();
                // A background thread does not keep the test process alive if no client ever
                // connects.
                new Thread(Dinle) { IsBackground = true }.Start();
            }

            void Dinle()
            {
                using (TcpClient istemci = dinleyici.AcceptTcpClient())
                using (var akis = istemci.GetStream())
                using (var oku = new StreamReader(akis, Encoding.ASCII))
                using (var yaz = new StreamWriter(akis, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // The greeting is held back until Devam is set, or for at most 10 s, and the
                    // client waits for it.
                    Devam.WaitOne(10000);
                    yaz.WriteLine("220 localhost");
                    string satir;
                    while ((satir = oku.ReadLine()) != null)
                    {
                        // Each line from the client is logged before its reply is chosen.
                        lock (Komutlar) Komutlar.Add(satir);
                        string komut = satir.ToUpperInvariant();
                        if (komut.StartsWith("DATA"))
                        {
                            yaz.WriteLine("354 go on");
                            var veri = new StringBuilder();
                            while ((satir = oku.ReadLine()) != null && satir != ".") veri.Append(satir).Append("\r\n");
                            Veri = veri.ToString();
                            yaz.WriteLine("250 ok");
                        }
                        else if (komut.StartsWith("QUIT")) { yaz.WriteLine("221 bye"); break; }
                        else yaz.WriteLine("250 ok");
                    }
                }
                // The listener stops after this one conversation, so no second connection is
                // accepted.
                dinleyici.Stop();
            }
        }

        [Fact]
        public void RaporPdfEkiyleGonderilirHataliAdresBildirilir()
        {
            // The listener starts first, so its port can be written into the [Email] settings.
            var smtp = new SmtpDinleyici();
            var mesajlar = new List<string>();
            using (var rapor = DisaAktarTests.TemelRapor("[Email]\nVisible=True\nHost=127.0.0.1\nPort=" + smtp.Port + "\nFrom=rapor@ornek.com\nDisplayName=CALRAVEL\n"))
            {
                Assert.True(rapor.Controls.Find("btnEmail", true)[0].Visible);
                Ortam.Yanitla(() =>
                {
                    Ortam.Tikla(rapor, "btnEmail");
                    // The mail goes on a thread of its own, which says when it was sent.
                    for (int i = 0; i < 200 && mesajlar.Count < 2; i++) { Application.DoEvents(); Thread.Sleep(50); }
                }, f =>
                {
                    // The server answers once the address warning is closed: a message box that the
                    // send thread makes while the window thread makes its own can hang Mono.
                    if (Ortam.MesajKutusu(f)) { lock (mesajlar) mesajlar.Add(Ortam.Mesaj(f)); f.Close(); smtp.Devam.Set(); return true; }
                    if (f.Name != "frmEmailGonder") return false;
                    // The second address is the one the warning must name and the server must
                    // never receive.
                    f.Controls.Find("txtKime", true)[0].Text = "mudur@ornek.com.tr; yanlis@adres";
                    f.Controls.Find("txtKonu", true)[0].Text = "Gece raporu";
                    Ortam.Tikla(f, "btnGonder");
                    return true;
                });
            }
            Assert.Contains("yanlis@adres", mesajlar[0]);
            Assert.Equal(Ortam.Metin("txt75"), mesajlar[1]);
            Assert.Contains(smtp.Komutlar, k => k.Contains("RCPT TO:<mudur@ornek.com.tr>"));
            Assert.DoesNotContain(smtp.Komutlar, k => k.Contains("yanlis@adres"));
            Assert.Contains("Gece raporu", smtp.Veri);
            // Finds the PDF part's header, skips its header lines to the blank line, and captures
            // the base64 body; line breaks are removed before decoding, and the bytes must begin
            // with %PDF.
            Match ek = Regex.Match(smtp.Veri, "Content-Type: application/pdf;[^\r]*\r\n(?:[^\r]+\r\n)*\r\n([A-Za-z0-9+/=\r\n]+)", RegexOptions.IgnoreCase);
            Assert.True(ek.Success);
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(ek.Groups[1].Value.Replace("\r\n", ""))));
        }
    }
}
