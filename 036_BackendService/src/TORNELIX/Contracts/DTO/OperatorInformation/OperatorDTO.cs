/*
 * Holds one operator's settings and contact details as a data contract that also raises change
 * notifications, so one object can be sent over a DataContract-based service and bound in a UI.
 * Every public property is a [DataMember] backed by a private field. Each setter stores the value
 * and then calls NotifyPropertyChanged with the property's name, which raises PropertyChanged only
 * when a handler is attached. No setter validates, converts or compares values, and no property
 * reads another, so properties can be set in any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using BackendService.OCH.Contracts.DTO.OperatorInformation;

namespace TORNELIX.Contracts.DTO.OperatorInformation
{
    /// <summary>
    /// [DataContract] makes serialization opt-in: only members marked [DataMember] are written or
    /// read, so the event and the backing fields are left out. The namespace is
    /// TORNELIX.Contracts.DTO.OperatorInformation, without the BackendService prefix the other DTOs
    /// use, so callers must import it separately.
    /// </summary>
    [DataContract]
    public class OperatorDTO : INotifyPropertyChanged
    {
        /// <summary>
        /// The backing fields are written only through the matching setters. Assigning a field
        /// directly inside the class would skip the change notification. id stays 0 until ID is
        /// set.
        /// </summary>
        private long id;
        private string address;
        /// <summary>
        /// Nullable flags keep three states: null means no value was supplied, which is distinct
        /// from an explicit false. Consumers must handle null before treating a flag as a boolean.
        /// </summary>
        private bool? blockInitial;
        private string contractNumber;
        private string cPS;
        /// <summary>
        /// created and closed are nullable, so an operator with no date (null) can be told apart
        /// from one whose date is DateTime.MinValue.
        /// </summary>
        private DateTime? created;
        private string customerIdPatternFastStartSeq;
        /// <summary>
        /// Pattern lengths are kept as strings, not numbers. Nothing here parses or range-checks
        /// them, so a value such as "8", or an empty string, passes through unchanged.
        /// </summary>
        private string customerIdPatternTotalLength;
        private bool? customerIdValidationBusiness;
        private bool? customerIdValidationPrivate;
        private string cVR;
        private bool? digitalAttornyBusiness;
        private bool? digitalAttornyPrivate;
        private string forceCloseEmail;
        private string forceCloseEmailCc1;
        private string iccPatternFastStartSeq;
        private string iccPatternTotalLength;
        private bool? iccValidationBusiness;
        private bool? iccValidationPrivate;
        private string name;
        private string networkOperatorName;
        private string npContactMail;
        private string npContactName;
        private string npContactPhone;
        private string npResponsible;
        private string npResponsibleMail;
        private string npResponsiblePhone;
        private string npTechnicalResponsible;
        private string npTechnicalResponsibleMail;
        private string npTechnicalResponsiblePhone;
        private string numberRICIResponsibleMail;
        private string numberRICIResponsibleName;
        private string numberRICIResponsiblePhone;
        private bool? numberTypeFixed;
        private bool? numberTypeGSM;
        /// <summary>
        /// Opening times are free-form From/To string pairs. No format is enforced, and nothing
        /// checks that From comes before To.
        /// </summary>
        private string openingTimeBusinessFrom;
        private string openingTimeBusinessTo;
        private string openingTimeFixedFrom;
        private string openingTimeFixedTo;
        private string openingTimeGSMFrom;
        private string openingTimeGSMTo;
        private string openingTimePrivateFrom;
        private string openingTimePrivateTo;
        private string questionMailBusiness;
        private string questionMailFixed;
        private string questionMailGSM;
        private string questionMailPrivate;
        private string questionPhoneBusiness;
        private string questionPhoneFixed;
        private string questionPhoneGSM;
        private string questionPhonePrivate;
        private string status;
        private string transitOperatorName;
        private string transportTypeId;
        private string userAdminEmail;
        private string userAdminName;
        private string userAdminPhone;
        private string writtenTFaxBusiness;
        private string writtenTFaxFixed;
        private string writtenTFaxGSM;
        private string writtenTFaxPrivate;
        private string writtenTMailBusiness;
        private string writtenTMailFixed;
        private string writtenTMailGSM;
        private string writtenTMailPrivate;
        /// <summary>
        /// The collections start as null because no constructor fills them. Code that iterates
        /// Brands or the RICI lists must check for null first.
        /// </summary>
        private IEnumerable<ServiceOperatorDTO> serviceOperators;
        private IEnumerable<BrandDTO> brands;
        private IEnumerable<OperatorRICIDTO> approvedRICI;
        private IEnumerable<OperatorRICIDTO> pendingRICI;
        private DateTime? closed;

        /// <summary>
        /// The literal "ID" passed to NotifyPropertyChanged must match the property name, because
        /// listeners compare it with the name they bind to. Renaming the property without the
        /// string breaks updates silently.
        /// </summary>
        [DataMember]
        public long ID
        {
            get { return id; }
            set { id = value; NotifyPropertyChanged("ID"); }
        }

        [DataMember]
        public string Address
        {
            get { return address; }
            set { address = value; NotifyPropertyChanged("Address"); }
        }

        /// <summary>
        /// Unlike SerieDTO, these setters do not compare the old and new values. Setting
        /// BlockInitial to true twice raises PropertyChanged twice.
        /// </summary>
        [DataMember]
        public bool? BlockInitial
        {
            get { return blockInitial; }
            set { blockInitial = value; NotifyPropertyChanged("BlockInitial"); }
        }

        [DataMember]
        public string ContractNumber
        {
            get { return contractNumber; }
            set { contractNumber = value; NotifyPropertyChanged("ContractNumber"); }
        }

        [DataMember]
        public string CPS
        {
            get { return cPS; }
            set { cPS = value; NotifyPropertyChanged("CPS"); }
        }

        /// <summary>
        /// A deserialized instance gets Created through this setter. No one receives
        /// PropertyChanged then, because a freshly built object has no handlers attached yet.
        /// </summary>
        [DataMember]
        public DateTime? Created
        {
            get { return created; }
            set { created = value; NotifyPropertyChanged("Created"); }
        }

        [DataMember]
        public string CustomerIdPatternFastStartSeq
        {
            get { return customerIdPatternFastStartSeq; }
            set { customerIdPatternFastStartSeq = value; NotifyPropertyChanged("CustomerIdPatternFastStartSeq"); }
        }

        [DataMember]
        public string CustomerIdPatternTotalLength
        {
            get { return customerIdPatternTotalLength; }
            set { customerIdPatternTotalLength = value; NotifyPropertyChanged("CustomerIdPatternTotalLength"); }
        }

        [DataMember]
        public bool? CustomerIdValidationBusiness
        {
            get { return customerIdValidationBusiness; }
            set { customerIdValidationBusiness = value; NotifyPropertyChanged("CustomerIdValidationBusiness"); }
        }

        [DataMember]
        public bool? CustomerIdValidationPrivate
        {
            get { return customerIdValidationPrivate; }
            set { customerIdValidationPrivate = value; NotifyPropertyChanged("CustomerIdValidationPrivate"); }
        }

        [DataMember]
        public string CVR
        {
            get { return cVR; }
            set { cVR = value; NotifyPropertyChanged("CVR"); }
        }

        [DataMember]
        public bool? DigitalAttornyBusiness
        {
            get { return digitalAttornyBusiness; }
            set { digitalAttornyBusiness = value; NotifyPropertyChanged("DigitalAttornyBusiness"); }
        }

        [DataMember]
        public bool? DigitalAttornyPrivate
        {
            get { return digitalAttornyPrivate; }
            set { digitalAttornyPrivate = value; NotifyPropertyChanged("DigitalAttornyPrivate"); }
        }

        /// <summary>
        /// ForceCloseEmail and ForceCloseEmailCc1 are separate plain strings. Nothing here joins,
        /// splits or checks them as addresses.
        /// </summary>
        [DataMember]
        public string ForceCloseEmail
        {
            get { return forceCloseEmail; }
            set { forceCloseEmail = value; NotifyPropertyChanged("ForceCloseEmail"); }
        }

        [DataMember]
        public string ForceCloseEmailCc1
        {
            get { return forceCloseEmailCc1; }
            set { forceCloseEmailCc1 = value; NotifyPropertyChanged("ForceCloseEmailCc1"); }
        }

        /// <summary>
        /// The Icc members mirror the CustomerId ones: a start-sequence string, a length string and
        /// Business/Private nullable flags, all independent of each other.
        /// </summary>
        [DataMember]
        public string IccPatternFastStartSeq
        {
            get { return iccPatternFastStartSeq; }
            set { iccPatternFastStartSeq = value; NotifyPropertyChanged("IccPatternFastStartSeq"); }
        }

        [DataMember]
        public string IccPatternTotalLength
        {
            get { return iccPatternTotalLength; }
            set { iccPatternTotalLength = value; NotifyPropertyChanged("IccPatternTotalLength"); }
        }

        [DataMember]
        public bool? IccValidationBusiness
        {
            get { return iccValidationBusiness; }
            set { iccValidationBusiness = value; NotifyPropertyChanged("IccValidationBusiness"); }
        }

        [DataMember]
        public bool? IccValidationPrivate
        {
            get { return iccValidationPrivate; }
            set { iccValidationPrivate = value; NotifyPropertyChanged("IccValidationPrivate"); }
        }

        /// <summary>
        /// Name, NetworkOperatorName and TransitOperatorName are independent strings. Setting one
        /// neither updates nor notifies for the others.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; NotifyPropertyChanged("Name"); }
        }

        [DataMember]
        public string NetworkOperatorName
        {
            get { return networkOperatorName; }
            set { networkOperatorName = value; NotifyPropertyChanged("NetworkOperatorName"); }
        }

        /// <summary>
        /// The Np contact, responsible and technical-responsible groups each split into separate
        /// name, mail and phone strings, and any subset may be left null.
        /// </summary>
        [DataMember]
        public string NpContactMail
        {
            get { return npContactMail; }
            set { npContactMail = value; NotifyPropertyChanged("NpContactMail"); }
        }

        [DataMember]
        public string NpContactName
        {
            get { return npContactName; }
            set { npContactName = value; NotifyPropertyChanged("NpContactName"); }
        }

        [DataMember]
        public string NpContactPhone
        {
            get { return npContactPhone; }
            set { npContactPhone = value; NotifyPropertyChanged("NpContactPhone"); }
        }

        [DataMember]
        public string NpResponsible
        {
            get { return npResponsible; }
            set { npResponsible = value; NotifyPropertyChanged("NpResponsible"); }
        }

        [DataMember]
        public string NpResponsibleMail
        {
            get { return npResponsibleMail; }
            set { npResponsibleMail = value; NotifyPropertyChanged("NpResponsibleMail"); }
        }

        [DataMember]
        public string NpResponsiblePhone
        {
            get { return npResponsiblePhone; }
            set { npResponsiblePhone = value; NotifyPropertyChanged("NpResponsiblePhone"); }
        }

        [DataMember]
        public string NpTechnicalResponsible
        {
            get { return npTechnicalResponsible; }
            set { npTechnicalResponsible = value; NotifyPropertyChanged("NpTechnicalResponsible"); }
        }

        [DataMember]
        public string NpTechnicalResponsibleMail
        {
            get { return npTechnicalResponsibleMail; }
            set { npTechnicalResponsibleMail = value; NotifyPropertyChanged("NpTechnicalResponsibleMail"); }
        }

        [DataMember]
        public string NpTechnicalResponsiblePhone
        {
            get { return npTechnicalResponsiblePhone; }
            set { npTechnicalResponsiblePhone = value; NotifyPropertyChanged("NpTechnicalResponsiblePhone"); }
        }

        /// <summary>
        /// The NumberRICIResponsible name, mail and phone are plain strings, separate from the
        /// ApprovedRICI and PendingRICI collections. Setting one does not touch the others.
        /// </summary>
        [DataMember]
        public string NumberRICIResponsibleMail
        {
            get { return numberRICIResponsibleMail; }
            set { numberRICIResponsibleMail = value; NotifyPropertyChanged("NumberRICIResponsibleMail"); }
        }

        [DataMember]
        public string NumberRICIResponsibleName
        {
            get { return numberRICIResponsibleName; }
            set { numberRICIResponsibleName = value; NotifyPropertyChanged("NumberRICIResponsibleName"); }
        }

        [DataMember]
        public string NumberRICIResponsiblePhone
        {
            get { return numberRICIResponsiblePhone; }
            set { numberRICIResponsiblePhone = value; NotifyPropertyChanged("NumberRICIResponsiblePhone"); }
        }

        /// <summary>
        /// NumberTypeFixed and NumberTypeGSM are independent nullable flags, so both, one or
        /// neither may be true. No rule here makes them exclusive.
        /// </summary>
        [DataMember]
        public bool? NumberTypeFixed
        {
            get { return numberTypeFixed; }
            set { numberTypeFixed = value; NotifyPropertyChanged("NumberTypeFixed"); }
        }

        [DataMember]
        public bool? NumberTypeGSM
        {
            get { return numberTypeGSM; }
            set { numberTypeGSM = value; NotifyPropertyChanged("NumberTypeGSM"); }
        }

        /// <summary>
        /// Each opening-time pair raises two separate notifications. If a caller sets From first, a
        /// listener reacting to OpeningTimeBusinessFrom still sees the old To value.
        /// </summary>
        [DataMember]
        public string OpeningTimeBusinessFrom
        {
            get { return openingTimeBusinessFrom; }
            set { openingTimeBusinessFrom = value; NotifyPropertyChanged("OpeningTimeBusinessFrom"); }
        }

        [DataMember]
        public string OpeningTimeBusinessTo
        {
            get { return openingTimeBusinessTo; }
            set { openingTimeBusinessTo = value; NotifyPropertyChanged("OpeningTimeBusinessTo"); }
        }

        [DataMember]
        public string OpeningTimeFixedFrom
        {
            get { return openingTimeFixedFrom; }
            set { openingTimeFixedFrom = value; NotifyPropertyChanged("OpeningTimeFixedFrom"); }
        }

        [DataMember]
        public string OpeningTimeFixedTo
        {
            get { return openingTimeFixedTo; }
            set { openingTimeFixedTo = value; NotifyPropertyChanged("OpeningTimeFixedTo"); }
        }

        [DataMember]
        public string OpeningTimeGSMFrom
        {
            get { return openingTimeGSMFrom; }
            set { openingTimeGSMFrom = value; NotifyPropertyChanged("OpeningTimeGSMFrom"); }
        }

        [DataMember]
        public string OpeningTimeGSMTo
        {
            get { return openingTimeGSMTo; }
            set { openingTimeGSMTo = value; NotifyPropertyChanged("OpeningTimeGSMTo"); }
        }

        [DataMember]
        public string OpeningTimePrivateFrom
        {
            get { return openingTimePrivateFrom; }
            set { openingTimePrivateFrom = value; NotifyPropertyChanged("OpeningTimePrivateFrom"); }
        }

        [DataMember]
        public string OpeningTimePrivateTo
        {
            get { return openingTimePrivateTo; }
            set { openingTimePrivateTo = value; NotifyPropertyChanged("OpeningTimePrivateTo"); }
        }

        /// <summary>
        /// The Question, WrittenT fax and WrittenT mail contacts come in Business, Fixed, GSM and
        /// Private variants. Each is a separate string, and none falls back to another when null.
        /// </summary>
        [DataMember]
        public string QuestionMailBusiness
        {
            get { return questionMailBusiness; }
            set { questionMailBusiness = value; NotifyPropertyChanged("QuestionMailBusiness"); }
        }

        [DataMember]
        public string QuestionMailFixed
        {
            get { return questionMailFixed; }
            set { questionMailFixed = value; NotifyPropertyChanged("QuestionMailFixed"); }
        }

        [DataMember]
        public string QuestionMailGSM
        {
            get { return questionMailGSM; }
            set { questionMailGSM = value; NotifyPropertyChanged("QuestionMailGSM"); }
        }

        [DataMember]
        public string QuestionMailPrivate
        {
            get { return questionMailPrivate; }
            set { questionMailPrivate = value; NotifyPropertyChanged("QuestionMailPrivate"); }
        }

        [DataMember]
        public string QuestionPhoneBusiness
        {
            get { return questionPhoneBusiness; }
            set { questionPhoneBusiness = value; NotifyPropertyChanged("QuestionPhoneBusiness"); }
        }

        [DataMember]
        public string QuestionPhoneFixed
        {
            get { return questionPhoneFixed; }
            set { questionPhoneFixed = value; NotifyPropertyChanged("QuestionPhoneFixed"); }
        }

        [DataMember]
        public string QuestionPhoneGSM
        {
            get { return questionPhoneGSM; }
            set { questionPhoneGSM = value; NotifyPropertyChanged("QuestionPhoneGSM"); }
        }

        [DataMember]
        public string QuestionPhonePrivate
        {
            get { return questionPhonePrivate; }
            set { questionPhonePrivate = value; NotifyPropertyChanged("QuestionPhonePrivate"); }
        }

        /// <summary>
        /// Status is free text here. This class enforces no set of allowed values.
        /// </summary>
        [DataMember]
        public string Status
        {
            get { return status; }
            set { status = value; NotifyPropertyChanged("Status"); }
        }

        [DataMember]
        public string TransitOperatorName
        {
            get { return transitOperatorName; }
            set { transitOperatorName = value; NotifyPropertyChanged("TransitOperatorName"); }
        }

        /// <summary>
        /// TransportTypeId is a string, not a number, and is stored exactly as given.
        /// </summary>
        [DataMember]
        public string TransportTypeId
        {
            get { return transportTypeId; }
            set { transportTypeId = value; NotifyPropertyChanged("TransportTypeId"); }
        }

        /// <summary>
        /// The UserAdmin name, email and phone are stored as given. An empty string and null remain
        /// distinct values.
        /// </summary>
        [DataMember]
        public string UserAdminEmail
        {
            get { return userAdminEmail; }
            set { userAdminEmail = value; NotifyPropertyChanged("UserAdminEmail"); }
        }

        [DataMember]
        public string UserAdminName
        {
            get { return userAdminName; }
            set { userAdminName = value; NotifyPropertyChanged("UserAdminName"); }
        }

        [DataMember]
        public string UserAdminPhone
        {
            get { return userAdminPhone; }
            set { userAdminPhone = value; NotifyPropertyChanged("UserAdminPhone"); }
        }

        [DataMember]
        public string WrittenTFaxBusiness
        {
            get { return writtenTFaxBusiness; }
            set { writtenTFaxBusiness = value; NotifyPropertyChanged("WrittenTFaxBusiness"); }
        }

        [DataMember]
        public string WrittenTFaxFixed
        {
            get { return writtenTFaxFixed; }
            set { writtenTFaxFixed = value; NotifyPropertyChanged("WrittenTFaxFixed"); }
        }

        [DataMember]
        public string WrittenTFaxGSM
        {
            get { return writtenTFaxGSM; }
            set { writtenTFaxGSM = value; NotifyPropertyChanged("WrittenTFaxGSM"); }
        }

        [DataMember]
        public string WrittenTFaxPrivate
        {
            get { return writtenTFaxPrivate; }
            set { writtenTFaxPrivate = value; NotifyPropertyChanged("WrittenTFaxPrivate"); }
        }

        [DataMember]
        public string WrittenTMailBusiness
        {
            get { return writtenTMailBusiness; }
            set { writtenTMailBusiness = value; NotifyPropertyChanged("WrittenTMailBusiness"); }
        }

        [DataMember]
        public string WrittenTMailFixed
        {
            get { return writtenTMailFixed; }
            set { writtenTMailFixed = value; NotifyPropertyChanged("WrittenTMailFixed"); }
        }

        [DataMember]
        public string WrittenTMailGSM
        {
            get { return writtenTMailGSM; }
            set { writtenTMailGSM = value; NotifyPropertyChanged("WrittenTMailGSM"); }
        }

        [DataMember]
        public string WrittenTMailPrivate
        {
            get { return writtenTMailPrivate; }
            set { writtenTMailPrivate = value; NotifyPropertyChanged("WrittenTMailPrivate"); }
        }

        /// <summary>
        /// The collection setters raise PropertyChanged only when the whole sequence is replaced.
        /// Adding to or removing from the object behind it raises nothing, so assign a new
        /// reference when listeners need to refresh.
        /// </summary>
        [DataMember]
        public IEnumerable<ServiceOperatorDTO> ServiceOperators
        {
            get { return serviceOperators; }
            set { serviceOperators = value; NotifyPropertyChanged("ServiceOperators"); }
        }

        [DataMember]
        public IEnumerable<BrandDTO> Brands
        {
            get { return brands; }
            set { brands = value; NotifyPropertyChanged("Brands"); }
        }

        /// <summary>
        /// ApprovedRICI and PendingRICI share the element type OperatorRICIDTO but are separate
        /// references. Nothing here moves an element from one to the other or checks that an
        /// element is not in both.
        /// </summary>
        [DataMember]
        public IEnumerable<OperatorRICIDTO> ApprovedRICI
        {
            get { return approvedRICI; }
            set { approvedRICI = value; NotifyPropertyChanged("ApprovedRICI"); }
        }

        [DataMember]
        public IEnumerable<OperatorRICIDTO> PendingRICI
        {
            get { return pendingRICI; }
            set { pendingRICI = value; NotifyPropertyChanged("PendingRICI"); }
        }

        /// <summary>
        /// Like Created, Closed stays null until it is set.
        /// </summary>
        [DataMember]
        public DateTime? Closed
        {
            get { return closed; }
            set { closed = value; NotifyPropertyChanged("Closed"); }
        }

        /// <summary>
        /// PropertyChanged carries no [DataMember], so subscriptions are never serialized and a
        /// deserialized copy starts with none.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// NotifyPropertyChanged is protected so a derived class can raise notifications for its
        /// own properties the same way. info is passed unchanged into PropertyChangedEventArgs, so
        /// a misspelt name reaches listeners without any error.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            // With no subscribers the event field is null, and invoking it would throw
            // NullReferenceException. The check turns the call into a no-op instead.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
