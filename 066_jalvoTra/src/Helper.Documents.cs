using System;
using System.Data;
using System.Linq;
using JavaScriptValidation;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// The programs and document templates (jalvoTraDocuments) the screens look up, and the
    /// field validation rules.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>The field validation rules and their script functions, loaded by the main window after the sign-in.</summary>
        public static JScript JScript;

        /// <summary>The identity server's address (setting IdentityURL).</summary>
        public static string IdentityURL => Autofac.ResolutionExtensions.Resolve<Microsoft.Extensions.Configuration.IConfiguration>(IOC.diContainer).GetValue(ConfigurationValues.IdentityURL);

        /// <summary>The production API's address, where the marketing service answers (setting ApiProdURL).</summary>
        public static string ApiProdURL => Autofac.ResolutionExtensions.Resolve<Microsoft.Extensions.Configuration.IConfiguration>(IOC.diContainer).GetValue(ConfigurationValues.ApiProdURL);

        /// <summary>The whitelabel operator's user at the number-porting service (WLOperators.OchOperatorUserId); null when it has none.</summary>
        public static int? OchOperatorUserId
        {
            get
            {
                var table = MDIMain.GetCachedDataTable("OchOperatorUserId", "SELECT OchOperatorUserId FROM WLOperators WITH (NOLOCK) WHERE ID = @wloperatorid",
                    "@wloperatorid", loginResult.System.WLOperatorId);
                if (table == null || table.Rows.Count == 0 || table.Rows[0].IsNull(0)) return null;
                return Convert.ToInt32(table.Rows[0][0]);
            }
        }

        /// <summary>A program by its id among the signed-in user's programs; null when the user has none such.</summary>
        public static MyjalvoTraSystem GetProgramByID(int id)
        {
            return loginResult?.jalvoTras?.FirstOrDefault(p => p.ID == id);
        }

        /// <summary>
        /// The whitelabel operator's document template (jalvoTraDocuments row) of the given kind;
        /// null when the operator has none. For a language other than English ("en") the texts of
        /// that language's translation (jalvoTraDocumentTranslations) replace the template's where
        /// the translation has them.
        /// </summary>
        public static DataRow GetErpDocument(EnumERPDocument document, string language = null)
        {
            int wlOperatorId = loginResult.System.WLOperatorId;
            var table = MDIMain.GetDataTable("SELECT * FROM jalvoTraDocuments WITH (NOLOCK) WHERE RecId = @recid AND WLOperatorID = @wloperatorid",
                "@recid", "@wloperatorid", (int)document, wlOperatorId);
            if (table == null || table.Rows.Count == 0)
                return null;
            DataRow row = table.Rows[0];
            if (string.IsNullOrWhiteSpace(language) || language.Equals("en", StringComparison.OrdinalIgnoreCase))
                return row;

            var translations = MDIMain.GetDataTable("SELECT * FROM [jalvoTraDocumentTranslations] WITH (NOLOCK) WHERE [RecID] = @recid AND [WLOperatorID] = @wloperatorid AND [Language] = @language",
                "@recid", "@wloperatorid", "@language", (int)document, wlOperatorId, language);
            if (translations == null || translations.Rows.Count == 0)
                return row;
            DataRow translation = translations.Rows[0];
            foreach (DataColumn column in translations.Columns)
            {
                string name = column.ColumnName;
                if (name.Equals("Id", StringComparison.OrdinalIgnoreCase) || name.Equals("RecID", StringComparison.OrdinalIgnoreCase)
                    || name.Equals("WLOperatorID", StringComparison.OrdinalIgnoreCase) || name.Equals("Language", StringComparison.OrdinalIgnoreCase))
                    continue;
                if (table.Columns.Contains(name) && !translation.IsNull(name) && !table.Columns[name].ReadOnly)
                    row[name] = translation[name];
            }
            return row;
        }
    }
}
