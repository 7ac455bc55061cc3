/*
 * Supplies RadMessageBox button captions and the details caption by looking each known id up in
 * Translation.GetTranslation under the same key. Any other id falls back to the Telerik base
 * provider.
 */
using Telerik.WinControls;
using Translations;

namespace jalvoTra.Classes
{
    public class ErpRadMessageLocalizationProvider : RadMessageLocalizationProvider
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "Abort":
                    return Translation.GetTranslation("Abort");

                case "Cancel":
                    return Translation.GetTranslation("Cancel");

                case "Ignore":
                    return Translation.GetTranslation("Ignore");

                case "No":
                    return Translation.GetTranslation("No");

                // "OK" is returned literally, so it reads the same in every language.
                case "OK":
                    return "OK";

                case "Retry":
                    return Translation.GetTranslation("Retry");
                    
                case "Yes":
                    return Translation.GetTranslation("Yes");

                case "Details":
                    return Translation.GetTranslation("Details");
            }

            return base.GetLocalizedString(id);
        }
    }
}
