namespace CALMEMEX.Models
{
    public class SendMailModel
    {
        public string HoTen { get; set; }
        public string Email { get; set; }
        public string NoiDung { get; set; }
    }
}
