using System.Threading.Tasks;

namespace jalvoTra
{
    /// <summary>
    /// Formular skabelon
    /// </summary>
    public enum EnumERPDocument
    {
        /// <summary>
        /// Tilbud fastnet
        /// </summary>
        Offer_fastnet = 1,

        /// <summary>
        /// Ordrebekræftelse fastnet
        /// </summary>
        OrderConfirmation_fastnet = 2,

        /// <summary>
        /// Leveringseddel
        /// </summary>
        DeliveryNote = 3,

        /// <summary>
        /// Leveringsseddel N<sup>y</sup>t Lager System
        /// </summary>
        DeliveryNote_NytLagerSystem = 4,

        /// <summary>
        /// Label
        /// </summary>
        Label = 4,

        /// <summary>
        /// Lead email
        /// </summary>
        Leads_Email = 5,

        /// <summary>
        /// Sagsnote (opgave)
        /// </summary>
        Task = 6,

        /// <summary>
        /// Tilbud mobil
        /// </summary>
        Offer_mobil = 7,

        /// <summary>
        /// Ordrebekræftelse mobil
        /// </summary>
        OrderConfirmation_mobil = 8,

        /// <summary>
        /// Tilbud Turbotrack
        /// </summary>
        Offer_Turbotrack = 9,

        /// <summary>
        /// Ordrebekræftelse Turbotrack
        /// </summary>
        OrderConfirmation_Turbotrack = 10,

        /// <summary>
        /// Leasingtilbud fastnet
        /// </summary>
        RentOffer_fastnet = 11,

        /// <summary>
        /// Leasingtilbud mobil
        /// </summary>
        RentOffer_mobil = 12,

        /// <summary>
        /// Leasingtilbud Turbotrack
        /// </summary>
        RentOffer_Turbotrack = 13,

        /// <summary>
        /// Ordrebekræftelse fastnet Leasing
        /// </summary>
        OrderConfirmation_fastnet_Rent = 26,

        /// <summary>
        /// Ordrebekræftelse mobil Leasing
        /// </summary>
        OrderConfirmation_mobil_Rent = 27,

        /// <summary>
        /// Ordrebekræftelse Turbotrack Leasing
        /// </summary>
        OrderConfirmationr_Turbotrack_Rent = 28,

        /// <summary>
        /// Oprettelsesemail med loginoplysninger
        /// </summary>
        UserLoginPasswordEmail = 30,

        /// <summary>
        /// Mail med login information
        /// </summary>
        NewEmployeeWizard = 31,

        /// <summary>
        /// Email send til dobbelt portering ekstern part (BLR)
        /// </summary>
        Letters_EmailDobbeltNy = 32,

        /// <summary>
        /// Email sendt
        /// </summary>
        Letters_EmailSendt = 33,

        /// <summary>
        /// Virksomhed til velkomst
        /// </summary>
        Letters_VelkomstErhverv = 34,

        /// <summary>
        /// Email underskrift eksempel til opskrivning
        /// </summary>
        EmailSignature = 35,

        /// <summary>
        /// Ordrebekræftelse skriftlig
        /// </summary>
        OrderConfirmation_Email = 36,
        /// <summary>
        /// Document template numbers are explicit and have gaps (36 is followed by 37, then 41).
        /// New templates need an unused number rather than the next free ordinal.
        /// </summary>
        FiberContract = 37,

        /// <summary>
        /// (Ikke i brug)
        /// </summary>
        Letters_ReplacementInactiveSIM = 41,

        /// <summary>
        /// Dobbelt portering (BLR)
        /// </summary>
        Letters_EmailDobbeltPortering = 42,

        /// <summary>
        /// Portering + fastnet
        /// </summary>
        PortingFormula_Fixnet = 43,

        /// <summary>
        /// Mobil portering
        /// </summary>
        PortingFormula_Mobile = 45,

        /// <summary>
        /// Blanket for relancehenvendelse fastnet
        /// </summary>
        PortingFormulaBLANK_Fixnet = 53,

        /// <summary>
        /// Blanket for relancehenvendelse mobil
        /// </summary>
        PortingFormulaBLANK_Mobile = 54,

        /// <summary>
        /// zalmenix ny kunde
        /// </summary>
        zalmenixNewCustomer = 55,

        /// <summary>
        /// (Ikke i brug)
        /// </summary>
        zalmenixGoogleSyncEmail = 57,

        /// <summary>
        /// Zalmenix Office365 sync email
        /// </summary>
        zalmenixOffice365SyncEmail = 350,

        /// <summary>
        /// Email to user inviting to Teams microsoft integration
        /// </summary>
        zalmenixTeamsPresenceInvite = 351,

        /// <summary>
        /// Email to user requesting configuration of Teams microsoft integration
        /// </summary>
        zalmenixTeamsPresenceRequest = 352,

        /// <summary>
        /// HubSpot invitation
        /// </summary>
        HubSpot_Invitation = 353,

        /// <summary>
        /// Velkomst ny erhvervskunde
        /// </summary>
        Letters_VelkomstErhvervNy = 59,

        /// <summary>
        /// Email med lager inventory for portering
        /// </summary>
        Letters_VelkomstErhvervPortering = 60,

        /// <summary>
        /// Emailskabelon til simulationsnotat på leads
        /// </summary>
        SimulationEmail = 61,

        /// <summary>
        /// Funktionstast hvis bestilt til en kunde
        /// </summary>
        FunctionKeysEmail = 62,

        /// <summary>
        /// Migration
        /// </summary>
        Letters_VelkomstErhvervMigration = 63,

        /// <summary>
        /// Email ordering datacard
        /// </summary>
        DataCard = 65,

        /// <summary>
        /// Email ordering datacard portering
        /// </summary>
        DataCard_Porting = 66,

        /// <summary>
        /// Email replacement of SIM card
        /// </summary>
        Letters_ReplacementSIM = 75,

        /// <summary>
        /// Standard letter for non rent orders for clientsupport
        /// </summary>
        TaskStandardLetter = 85,

        /// <summary>
        /// (Ikke i brug)
        /// </summary>
        ForwardPortingFormulas = 95,

        /// <summary>
        /// Mail med login information (used for NewModSystem)
        /// </summary>
        EmailEmployeeWizard = 96,

        /// <summary>
        /// Email replacement of E-SIM card
        /// </summary>
        Letters_ReplacementSIM_Esim = 123,

        /// <summary>
        /// Email replacement of SIM card in Paymentsend systems
        /// </summary>
        Letters_ReplacementInactiveSIM_Esim = 124,

        /// <summary>
        /// Email ordering datacard
        /// </summary>
        Letters_VelkomstErhvervNy_ESim = 959,

        /// <summary>
        /// Email with E-SIM card iccid and download ead
        /// </summary>
        DataCard_ESIM = 960,

        /// <summary>
        /// Email ordering datacard portering
        /// </summary>
        DataCard_Porting_ESIM = 961,

        /// <summary>
        /// The replacement letters as the mobile ribbon names them: active mobile or not, SIM or E-SIM
        /// </summary>
        DataCard_Replacement = Letters_ReplacementInactiveSIM,
        DataCard_Replacement_Active = Letters_ReplacementSIM,
        DataCard_Replacement_ESIM = Letters_ReplacementInactiveSIM_Esim,
        DataCard_Replacement_Active_ESIM = Letters_ReplacementSIM_Esim,

        /// <summary>
        /// Email sendt fra zalmenix i regnskabsmail (email til kunden)
        /// </summary>
        Infosec = 1001,

        /// <summary>
        /// Email til kunden ved betl om autbetl og reg
        /// </summary>
        Servicemeddelelse = 1002,

        /// <summary>
        /// Template with flexible department mail address instead of fixed one
        /// </summary>
        EmptyTemplate = 1003,

        /// <summary>
        /// Tilbud sendt fra tilbudssystemet (email med tilbuddet som PDF)
        /// </summary>
        Offer_ixmeren = 1004,

        /// <summary>
        /// Names the order, company and PBX screens use for templates listed above (same RecId).
        /// </summary>
        Offer = Offer_fastnet,
        Offer_Leasing = RentOffer_fastnet,
        Order = OrderConfirmation_fastnet,
        OrderConfirmation = OrderConfirmation_Email,
        Email_Leads = Leads_Email,
        TeamsAdminInvite = zalmenixTeamsPresenceInvite,
        TeamsAdminOwnRequest = zalmenixTeamsPresenceRequest,
        RequestOfficeSyncTenantEmail = zalmenixOffice365SyncEmail,

        /// <summary>
        /// Serviceordre (kontraktdetaljer med leveringsadresse)
        /// </summary>
        ServiceOrder = 1005,

        /// <summary>
        /// Email med virksomhedens lokalnumre fra PBX designeren
        /// </summary>
        PBX_ExtensionsTemplate = 1006
    }
}
