using Architecture.Contracts;
using IdentityService.DTO;

namespace jalvoTra
{
    /// <summary>
    /// Denne klasse viser brugeren i henhold til det login, der oprettes. 
    /// Indholdet i variablerne styres af en user-klasse, der indeholder alt information om brugeren.
    /// </summary>
    public class User : IUser
    {
        /// <summary>
        /// Brugernavn af det aktuelle login
        /// </summary>
        public string Username => Helper.Username;
        /// <summary>
        /// Operatør ID af det aktuelle login
        /// </summary>
        public int WLOperatorID => Helper.WLOperatorID;
        /// <summary>
        /// Bruger ID af det aktuelle login
        /// </summary>
        public int UserId => Helper.loginResult.UserLogin.ID;
        /// <summary>
        /// Nuværende medarbejder navn af det aktuelle login
        /// </summary>
        public string DisplayName => Helper.loginResult.UserLogin.Name;
        /// <summary>
        /// Password af det aktuelle login
        /// </summary>
        public string Password => Helper.Password;
        /// <summary>
        /// CurrentLanguage af det aktuelle login
        /// </summary>
        public string Language => Translations.Translation.CurrentLanguage;
        /// <summary>
        /// Telefon nummeret af det aktuelle login
        /// </summary>
        public string PhoneNumber => Helper.loginResult.UserLogin.Phone;
        /// <summary>
        /// Email adressen af det aktuelle login
        /// </summary>
        public string EmailAdress => Helper.loginResult.UserLogin.EmailAddress;

        /// <summary>
        /// Language skiftes i henhold til sproget der bliver oprettet
        /// </summary>
        public event System.Action<string> LanguageChangedEvent;

        /// <summary>
        /// Giver besked om et nyt sprog via LanguageChangedEvent.
        /// </summary>
        /// <param name="language">Det nye sprog</param>
        internal void SetLanguage(string language)
        {
            // Handlers run at once on the caller's thread; with no subscribers nothing happens.
            // Language itself is read from Translations, not stored here.
            this.LanguageChangedEvent?.Invoke(language);
        }
    }
}
