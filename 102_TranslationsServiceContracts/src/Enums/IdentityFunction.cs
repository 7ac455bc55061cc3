using System;

namespace TranslationsService.Contracts.Enums
{
    //Es müssen alle IDs entsprechend aus der IdentityFunction-Verwaltung importiert und in die DB gespeichert werden.
    //Damit Diese Funktionen im Code verwendbar sind, müssen Sie im Enum aufgelistetwerden
    //Es müssen alle Functionen in allen DBs gespeichert/vergeben werden
    public enum IdentityFunction
    {
        /// <summary>
        /// Each value must equal the function ID stored in every database, so changing a number
        /// breaks its granted permissions.
        /// </summary>
        TranslationsService_Manage_Functionality = 10443,

        TranslationsService_Language_Edit = 10444,

        TranslationsService_Translation_Edit = 10445
    }
}
