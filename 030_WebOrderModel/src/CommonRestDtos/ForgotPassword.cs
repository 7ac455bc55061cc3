/*
 * Request body for a forgot-password call: the user's identifiers (login, mobile, email), the
 * operator ID, language, application, client IP and host details, and a captcha response.
 */
namespace WebOrderModel.CommonRestDtos
{
    public class ForgotPassword
    {
        public int WLOperatorID { get; set; }
        public string Login { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Language { get; set; }
        public string Application { get; set; }
        public string IpNumber { get; set; }
        public string LocalIpNumber { get; set; }
        public string HostName { get; set; }
        public string CaptchaResponse { get; set; }
    }
}
