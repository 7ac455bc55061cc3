/*
 * Lists error codes, most of them numbered implicitly in declaration order.
 */
namespace CompanyService.Contracts.Enums
{
    public enum ErrorCode
    {
        UNKNOWN_ERROR,
        COMPANY_NOTFOUND,
        COMPANY_MISSING_CVR,
        COMPANY_MISSING_CONTACT_PERSON,
        COMPANY_MISSING_ACCOUNT_NUMBER,
        COMPANY_MISSING_EMAIL,
        COMPANY_MISSING_INVOICE_EMAIL,
        COMPANY_MISSING_PHONE_NUMBER,
        COMPANY_MISSING_STREET,
        COMPANY_MISSING_COUNTRY,
        EMPLOYEE_COMPANY_NOTFOUND,
        COMPANY_LOCATION_NOTFOUND,
        COMPANY_LOCATION_PHONE_EXISTS,
        COMPANY_LOCATION_PHONE_NOT_FOUND,
        COMPANY_INFOSEC_NOTFOUND,
        COMPANY_MARKETING_NOTFOUND,
        COMPANY_GROUP_NOTFOUND,
        COMPANY_GROUP_NAME_REQUIRED,
        COMPANY_CUSTOMERNUMBER_NOTFOUND,
        COMPANY_CUSTOMERNUMBER_EXISTS,
        COMPANY_SIGNATURE_NOTFOUND,
        COMPANY_PRICELIST_NOTFOUND,
        COMPANY_PRICELIST_EXISTS,
        /// <summary>
        /// Implicit values run from UNKNOWN_ERROR at 0 to this member at 23, so inserting a member
        /// earlier renumbers every member after it. Values 24 to 29 are unused; a seventh member
        /// added here would take 30 and share the value of COMPANY_NOT_IN_WL.
        /// </summary>
        COMPANY_PHONE_NOTFOUND,
        //Errors from 30 to 40 are specific to this module
        COMPANY_NOT_IN_WL = 30,
        CONTACT_PERSON_NOTFOUND,
        /// <summary>
        /// Follows the explicit 30, so this member is 31 and ObjectNotFound is 32.
        /// </summary>
        ObjectNotFound
    }
}
