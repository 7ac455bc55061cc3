/*
 * Lists the error codes the warehouse reports, each with an explicit numeric value and a
 * DisplayAttribute name holding the user-facing text. That text is read by reflection on the enum
 * field, as with GetCustomAttribute<DisplayAttribute>, so a member without the attribute has no
 * text to show. Values sit in spaced groups rather than running in order, so a new member needs
 * its own unused number, and existing numbers must stay unchanged for any code already stored or
 * sent to keep its meaning.
 */
using System.ComponentModel.DataAnnotations;

namespace Warehouse.Contracts.Enums
{
    public enum ErrorCode
    {
        /// <summary>
        /// Unknown is 0, so an unset ErrorCode field or default(ErrorCode) reads as Unknown rather
        /// than as any specific failure.
        /// </summary>
        [Display(Name = "Ukendt problem")]                   Unknown                      = 0,
        [Display(Name = "Ware ikke fundet")]                 WareNotFound                 = 1,
        [Display(Name = "Ware allerede indskannet")]         DuplicatedUniqueID           = 2,
        [Display(Name = "IMEI/SN ikke på ordren")]           UniqueIDNotOnOrder           = 3,
        [Display(Name = "Kan ikke skifte lokation status.")] LocationStatusToggleFailed   = 4,
        [Display(Name = "Manglende justeringer")]            NoAdjustmentsFound           = 5,
        [Display(Name = "Kunne ikke gemme")]                 SaveFailed                   = 6,
        [Display(Name = "Kunne ikke bekræfte")]              ConfirmFailed                = 7,
        [Display(Name = "Kunne ikke afsende")]               DeliveryNoteCouldNotBeSent   = 8,
        [Display(Name = "Kunne ikke udskrive")]              DeliveryNoteCouldNotBePrinted = 9,
        [Display(Name = "Ware status fejl")]                 WareStatusError              = 10,
        [Display(Name = "Duplikerede lokation navne ikke tilladt")]   DuplicateLocationNamesNotAllowed = 11,
        [Display(Name = "Kunne ikke deaktivere")]            DeactivateFailed             = 12,
        [Display(Name = "Denne søgning gav ingen ordrer")]   NoOrdersFound                = 13,
        [Display(Name = "Ikke fundet")]                      NotFound                     = 14,
        [Display(Name = "Denne ordre har ingen leveringssedler")] NoDeliveryNotesFound    = 15,
        [Display(Name = "Kunne ikke slette")]                DeleteFailed                 = 16,
        [Display(Name = "Denne søgning gav ingen indkøbsordrer")]   NoPurchaseOrderFound  = 17,
        [Display(Name = "Ingen færdige linjer tilbage")]     NoRemainingLines             = 18,
        [Display(Name = "Kunne ikke færdigmelde indkøbsordren")] ConcludeFailed           = 19,
        [Display(Name = "Duplikerede leveranddør navne ikke tilladt")]   DuplicateSupplierNamesNotAllowed = 20,
        [Display(Name = "Flytningen kunne ikke udføres")]    MoveFailed = 21,
        [Display(Name = "Flytning ikke tilladt")]            MoveNotAllowed = 22,
        [Display(Name = "Varemodtagelse ikke tilladt")]      WareReceptionNotAllowed = 23,
        [Display(Name = "Afsending ikke tilladt")]           SendingNotAllowed = 24,
        /// <summary>
        /// Numbering jumps from 24 to 55 here; casting an int from the gap gives an unnamed
        /// ErrorCode value rather than an exception, so Enum.IsDefined is needed to tell real codes
        /// apart.
        /// </summary>
        [Display(Name = "Tælling ikke fundet")]              TallyNotFound = 55, 
        [Display(Name = "Leverandøren har en aktiv ordre")]  SupplierHasActiveOrder = 56,  
        [Display(Name = "Lokation ikke fundet")]             LocationNotFound = 65,
        [Display(Name = "Ware modtaget er ikke matchende")]  ReceivedOrderBadData = 75,
        [Display(Name = "Varen er ikke på lager længere")]   WareNotInStock = 85,
        [Display(Name = "Varen er allerede på lager")]       UniqueIDAlreadyInStock = 86,
        /// <summary>
        /// SameIDsOnDeliveryNote and SameIDsOnMultipleDeliveryNotes carry identical display text,
        /// so only the numeric value, 87 or 88, tells them apart.
        /// </summary>
        [Display(Name = "Der blev indskannet en eller flere varer der allerede er indskannet på en anden følgeseddel")]       SameIDsOnDeliveryNote = 87,
        [Display(Name = "Der blev indskannet en eller flere varer der allerede er indskannet på en anden følgeseddel")]       SameIDsOnMultipleDeliveryNotes = 88,
        [Display(Name = "Der blev indskannet flere varer på følgeseddel end der er på ordren")]       DeliveryNotesExceedNumOfWaresOrdered = 89,
        [Display(Name = "Varen er ikke på ordren")]       ProductOnDeliveryNoteNotOnOrder = 90,
        [Display(Name = "Der findes ingen varer på ordren med samme mærkning som varen")]       ProductNotInWl = 91,
        [Display(Name = "Der er ikke nok varer på lokationen til opretning af kreditordre")]       NotEnoughWaresInLocation = 92,
        [Display(Name = "Indkøbsordren har aktive transaktioner")]  PurchaseOrderHasTransactions = 93,
        [Display(Name = "Indkøbsordren mangler varelinjer")]  NoLinesOnPurchaseOrder = 94,
        [Display(Name = "Returordren mangler reference til indkøbsordre")]  ReturnOrderWithoutReference = 95,
        /// <summary>
        /// A second block runs from 400 to 406, well apart from the lower codes, so range checks on
        /// the number keep working as members are added below it.
        /// </summary>
        [Display(Name = "Retten findes ikke.")]               NoAccess = 400,
        [Display(Name = "Manglende oversættelser")]          MissingTranslations = 401,
        [Display(Name = "Udskrivning mislykket.")]           PrintingError = 402,
        [Display(Name = "Konvertering ikke tilladt")]       ConversionNotAllowed = 403,
        [Display(Name = "Fejl i konvertering")]             ConversionError = 404,
        [Display(Name = "Tælling ikke godkendt")]           AdjustmentIncompatibleTallyReason = 405,
        [Display(Name = "Fejl i reguleringsproces")]        AdjustmentError = 406,
        /// <summary>
        /// NoInvoiceLines stands alone at 500, the highest value in the enum.
        /// </summary>
        [Display(Name = "FEJL: 0 fakturalinjer overført")]    NoInvoiceLines = 500
    }
}
