/*
 * Keeps a static map from numeric error codes to translated messages. Translations stays null
 * until SetErrorTranslations runs, and each later call rebuilds the map in the current language.
 */
using System.Collections.Generic;
using Translations;

namespace Warehouse.ViewModels
{
    public static class ErrorCodeTranslations
    {
        static Dictionary<int, string> errorMessageTranslations;

        public static Dictionary<int, string> Translations => errorMessageTranslations;

        public static void SetErrorTranslations()
        {
            errorMessageTranslations = new Dictionary<int, string>()
            {
                { 19, Translation.GetTranslation("Couldn't conclude purchase order") },
                { 500, Translation.GetTranslation("Not possible to add an invoice with no products") }
            };
        }
    }
}
