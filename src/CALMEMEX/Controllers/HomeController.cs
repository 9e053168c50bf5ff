/*
 * Public site pages: most actions just render the view of the same name with no model. SendMail
 * handles the contact form. It validates the posted model, reads the SMTP settings from
 * appSettings, and sends a plain-text message from the visitor's address to the configured
 * recipient. It then redirects back to ContactUs, so refreshing the page does not resend the form.
 */
using CALMEMEX.Models;
using CALMEMEX.Repository;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Web.Mvc;

namespace CALMEMEX.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult GioiThieuPhongKham()
        {
            return View();
        }
        public ActionResult GioiThieuPhongBan()
        {
            return View();
        }
        public ActionResult GioiThieuTrangThietBiYTe()
        {
            return View();
        }
        public ActionResult KhoaNoi()
        {
            return View();
        }
        public ActionResult KhoaNgoai()
        {
            return View();
        }
        public ActionResult KhoaRHM()
        {
            return View();
        }
        public ActionResult KhoaTMH()
        {
            return View();
        }
        public ActionResult KhoaMat()
        {
            return View();
        }
        public ActionResult KhoaDaLieu()
        {
            return View();
        }
        public ActionResult KhoaPhuKhoa()
        {
            return View();
        }
        public ActionResult ContactUs()
        {
            return View();
        }
        public ActionResult TinTuc()
        {
            return View();
        }
        public ActionResult KhamChuaBenhBHYT()
        {
            return View();
        }
        public ActionResult KhamDichVuYTe()
        {
            return View();
        }
        public ActionResult KhamTaiNha()
        {
            return View();
        }
        public ActionResult TuVanMienPhi()
        {
            return View();
        }
        public ActionResult CapCuu()
        {
            return View();
        }
        public ActionResult ChoThueXeXQuang()
        {
            return View();
        }
        public ActionResult ChoThueXeChuyenDung()
        {
            return View();
        }
        [HttpPost]
        public ActionResult SendMail(SendMailModel model)
        {
            // Invalid input re-renders the ContactUs view directly instead of redirecting, so the
            // ModelState errors for Email reach the form.
            if (!ModelState.IsValid)
            {
                return View("ContactUs");
            }
            string FromEmail = ConfigurationManager.AppSettings.Get("fromEmail");
            string Password = ConfigurationManager.AppSettings.Get("password");
            string FromName = ConfigurationManager.AppSettings.Get("fromName");
            string Server = ConfigurationManager.AppSettings.Get("smtpServer");
            // int.Parse throws if the port setting is missing or not numeric, and this happens
            // before any mail is built.
            int Port = int.Parse(ConfigurationManager.AppSettings.Get("port"));
            string Username = ConfigurationManager.AppSettings.Get("username");
            // SSL is always on and is not read from configuration.
            bool EnableSSL = true;
            string sendTo = ConfigurationManager.AppSettings.Get("sendto");
            NetworkCredential basicCredential = new NetworkCredential(Username, Password);
            // The visitor's address is used as the sender, while the SMTP login uses the
            // configured Username. The subject is the fixed prefix followed by that address, and
            // the body is the message text.
            MailMessage message = new MailMessage(model.Email, sendTo,
                      "Email tu " + model.Email, model.NoiDung);
            message.IsBodyHtml = false;
            using (SmtpClient smtpClient = new SmtpClient(Server, Port))
            {
                smtpClient.Credentials = basicCredential;
                smtpClient.EnableSsl = EnableSSL;
                // Send blocks until the server replies and throws if it fails, so the redirect
                // below only runs after a successful send. Disposing the client closes the
                // connection.
                smtpClient.Send(message);
            }
            return RedirectToAction("ContactUs");
        }
    }
}
