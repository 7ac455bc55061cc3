/*
 * Plain implementation of IToken returned by credential stores.
 */
namespace Authentication
{
    public class Token : IToken
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
    }
}
