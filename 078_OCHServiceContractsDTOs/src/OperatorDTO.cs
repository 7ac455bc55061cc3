/*
 * A flat data carrier for an operator's profile, contacts, validation switches, opening hours and
 * written-contact details. Most members come in groups split by Business, Private, Fixed and GSM
 * suffixes. All are auto-properties with no checks, so any consistency between groups rests on the
 * code that fills them.
 */
namespace OCHService.Contracts.DTOs
{
    using System;
    
    public partial class OperatorDTO
    {
        /// <summary>
        /// A long key, unlike the int IDs on BrandDTO and ServiceOperatorDTO, which refer to it
        /// through a long OperatorID.
        /// </summary>
        public long ID { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// The nullable bool flags here have three states, so code treating null as false must do
        /// so itself.
        /// </summary>
        public Nullable<bool> BlockInitial { get; set; }
        public string ContractNumber { get; set; }
        public string CPS { get; set; }
        public Nullable<System.DateTime> Created { get; set; }
        /// <summary>
        /// Pattern lengths are held as strings, so a reader must parse them, and a non-numeric
        /// value is not rejected here.
        /// </summary>
        public string CustomerIdPatternFastStartSeq { get; set; }
        public string CustomerIdPatternTotalLength { get; set; }
        public Nullable<bool> CustomerIdValidationBusiness { get; set; }
        public Nullable<bool> CustomerIdValidationPrivate { get; set; }
        public string CVR { get; set; }
        public Nullable<bool> DigitalAttornyBusiness { get; set; }
        public Nullable<bool> DigitalAttornyPrivate { get; set; }
        public string ForceCloseEmail { get; set; }
        public string ForceCloseEmailCc1 { get; set; }
        public string IccPatternFastStartSeq { get; set; }
        public string IccPatternTotalLength { get; set; }
        public Nullable<bool> IccValidationBusiness { get; set; }
        public Nullable<bool> IccValidationPrivate { get; set; }
        public string Name { get; set; }
        public string NetworkOperatorName { get; set; }
        public string NpContactMail { get; set; }
        public string NpContactName { get; set; }
        public string NpContactPhone { get; set; }
        public string NpResponsible { get; set; }
        public string NpResponsibleMail { get; set; }
        public string NpResponsiblePhone { get; set; }
        public string NpTechnicalResponsible { get; set; }
        public string NpTechnicalResponsibleMail { get; set; }
        public string NpTechnicalResponsiblePhone { get; set; }
        public string NumberRICIResponsibleMail { get; set; }
        public string NumberRICIResponsibleName { get; set; }
        public string NumberRICIResponsiblePhone { get; set; }
        public Nullable<bool> NumberTypeFixed { get; set; }
        public Nullable<bool> NumberTypeGSM { get; set; }
        /// <summary>
        /// Opening times are strings with no format enforced, so comparing From and To needs
        /// parsing first.
        /// </summary>
        public string OpeningTimeBusinessFrom { get; set; }
        public string OpeningTimeBusinessTo { get; set; }
        public string OpeningTimeFixedFrom { get; set; }
        public string OpeningTimeFixedTo { get; set; }
        public string OpeningTimeGSMFrom { get; set; }
        public string OpeningTimeGSMTo { get; set; }
        public string OpeningTimePrivateFrom { get; set; }
        public string OpeningTimePrivateTo { get; set; }
        public string QuestionMailBusiness { get; set; }
        public string QuestionMailFixed { get; set; }
        public string QuestionMailGSM { get; set; }
        public string QuestionMailPrivate { get; set; }
        public string QuestionPhoneBusiness { get; set; }
        public string QuestionPhoneFixed { get; set; }
        public string QuestionPhoneGSM { get; set; }
        public string QuestionPhonePrivate { get; set; }
        /// <summary>
        /// Status is free text, not one of the shared enums.
        /// </summary>
        public string Status { get; set; }
        public string TransitOperatorName { get; set; }
        public string TransportTypeId { get; set; }
        public string UserAdminEmail { get; set; }
        public string UserAdminName { get; set; }
        public string UserAdminPhone { get; set; }
        public string WrittenTFaxBusiness { get; set; }
        public string WrittenTFaxFixed { get; set; }
        public string WrittenTFaxGSM { get; set; }
        public string WrittenTFaxPrivate { get; set; }
        public string WrittenTMailBusiness { get; set; }
        public string WrittenTMailFixed { get; set; }
        public string WrittenTMailGSM { get; set; }
        public string WrittenTMailPrivate { get; set; }
        /// <summary>
        /// Nullable, so null reads as not closed, unlike Created, which may also be null here.
        /// </summary>
        public Nullable<System.DateTime> Closed { get; set; }
    }
}
