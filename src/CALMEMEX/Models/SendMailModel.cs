/*
 * Contact form input. Only Email is validated, as required and well-formed, and the Vietnamese
 * error messages are shown on the form.
 */
using System.ComponentModel.DataAnnotations;

namespace CALMEMEX.Models
{
    public class SendMailModel
    {
        public string HoTen { get; set; }
        [Required(ErrorMessage = "Hãy nhập email")]
        [EmailAddress(ErrorMessage = "Email không hợp lệ")]
        public string Email { get; set; }
        public string NoiDung { get; set; }
    }
}
