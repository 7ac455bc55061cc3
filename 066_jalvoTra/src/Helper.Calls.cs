using System;
using System.Threading.Tasks;
using Autofac;
using Communicator.Light.Client.Interfaces.Clients;

namespace jalvoTra
{
    /// <summary>Calls made from the program: the phone system rings the signed-in user's extension and then the number.</summary>
    public static partial class Helper
    {
        /// <summary>
        /// Has the phone system call the number from the signed-in user's extension; the
        /// description is shown for the called party. A failure is shown to the user.
        /// </summary>
        public static async void DialNumber(string number, string description)
        {
            try
            {
                await DialNumberAsync(number, description);
            }
            catch (Exception ex)
            {
                ShowException(ex);
            }
        }

        /// <summary>Has the phone system call the number from the signed-in user's extension; throws when the call could not be made.</summary>
        public static async Task DialNumberAsync(string number, string description)
        {
            var login = loginResult.UserLogin;
            if (string.IsNullOrWhiteSpace(login.Extension))
                throw new InvalidOperationException(Translations.Translation.GetTranslation("You have no extension to call from."));
            using (var scope = IOC.diContainer.BeginLifetimeScope())
            {
                var client = scope.Resolve<IAsteriskClient>();
                var response = await client.MakeCall(login.Company, login.Extension, number.Trim(), login.Name, description);
                if (response == null || !response.Success || !response.Data)
                    throw new InvalidOperationException(Translations.Translation.GetTranslation("The call could not be made.") + " " + response?.Fault?.Error);
            }
        }

        /// <summary>
        /// The number that, dialled, lets the caller speak in the sound file of the PBX extension
        /// under its sub id: the extension and the sub id joined by a star.
        /// </summary>
        public static string GetSpeakNumber(string extension, object subId)
        {
            return extension + "*" + subId;
        }

        /// <summary>Calls the speak number of the sound file from the signed-in user's extension.</summary>
        public static void CallSpeak(string extension, object subId)
        {
            DialNumber(GetSpeakNumber(extension, subId), extension);
        }

        /// <summary>
        /// Whether the text is a valid phone number: an international one (with + or 00), or a
        /// national one of the region given (ISO code such as "DK"; null for none).
        /// </summary>
        public static bool IsValidPhonenumber(string number, string region)
        {
            if (string.IsNullOrWhiteSpace(number)) return false;
            var util = PhoneNumbers.PhoneNumberUtil.GetInstance();
            string text = number.Trim();
            if (text.StartsWith("00")) text = "+" + text.Substring(2);
            try
            {
                return util.IsValidNumber(util.Parse(text, region));
            }
            catch (PhoneNumbers.NumberParseException)
            {
                return false;
            }
        }

        /// <summary>Makes the company the one worked on, as if chosen in the main window's company list.</summary>
        public static void ChangeCompany(int companyId)
        {
            var main = RadMain.Instance;
            if (main == null) return;
            if (main.InvokeRequired)
                main.Invoke(new Action(() => main.ChangeCompanyInner(companyId)));
            else
                main.ChangeCompanyInner(companyId);
        }
    }
}
