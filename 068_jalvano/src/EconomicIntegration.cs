/*
 * Pushes a customer company to the remote economic service through a company client resolved from
 * the container, and checks a company DataRow beforehand. ValidateCustomerDetails maps the row
 * into a CustomerDTO through GetCustomerInfo, then collects translated messages for empty required
 * fields, a bad EAN length and missing email addresses. An empty returned list means no problems
 * were found. Saving and validating are separate calls.
 */
using Autofac;
using CommonDTO;
using Economics.Contracts.DTOs;
using jalvoTra;
using Serilog;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using ApiClients.EconomicAPI;
using Translations;

namespace jalvano
{
    internal class EconomicIntegration
    {
        private readonly IEconomicCompanyClient economicCompanyClient;
        internal EconomicIntegration()
        {
            economicCompanyClient = IOC.diContainer.Resolve<IEconomicCompanyClient>();
        }

        /// <summary>
        ///  Saves Customer Information to the Economic
        /// </summary>
        /// <param name="companyId">Id of the customer company</param>
        public async Task<CommonDTO.ResponseDTO> SaveCustomerDetailsToEconomic(int companyId)
        {
            // Sends only the operator id and the company id, and runs no validation of its own.
            return await economicCompanyClient.CreateOrUpdateCompany(Helper.WLOperatorID, companyId);
        }

        /// <summary>
        /// Validates basic customer information for errors such as empty fields
        /// </summary>
        /// <param name="companyRow">Row with Customer Company information</param>
        public List<string> ValidateCustomerDetails(DataRow companyRow)
        {
            CustomerDTO customerDTO = GetCustomerInfo(companyRow);
            List<string> validationErrors = new List<string>();

            // Each of these five checks adds at most one message, so a row with every field blank
            // gets five messages here.
            PropertyNullCheck(nameof(customerDTO.Address), customerDTO.Address, validationErrors);
            PropertyNullCheck(nameof(customerDTO.City), customerDTO.City, validationErrors);
            PropertyNullCheck(nameof(customerDTO.PostalCode), customerDTO.PostalCode, validationErrors);
            PropertyNullCheck(nameof(customerDTO.Name), customerDTO.Name, validationErrors);
            PropertyNullCheck(nameof(customerDTO.PhoneNo), customerDTO.PhoneNo, validationErrors);

            // An EAN may be empty or exactly 13 characters long. A 12-character EAN, for example,
            // adds the translated "EAN validation" text followed by "12".
            if (customerDTO.EAN.Length != 13 && customerDTO.EAN.Length != 0)
            {
                validationErrors.Add(Translation.GetTranslation("EAN validation") + " " + customerDTO.EAN.Length.ToString());
            }
            // Either email address is enough. When both are blank, the message is reported under
            // the ContactEmail name.
            if (string.IsNullOrWhiteSpace(customerDTO.InvoiceEmail) && string.IsNullOrWhiteSpace(customerDTO.ContactEmail))
            {
                validationErrors.Add(Translation.GetTranslation(nameof(customerDTO.ContactEmail)) + " " + Translation.GetTranslation("cannot be empty."));
            }
            return validationErrors;
        }

        /// <summary>
        /// Whitespace-only values count as empty, and both the property name and the suffix are
        /// translated.
        /// </summary>
        private void PropertyNullCheck(string propertyName, string propertyValue, List<string> validationErrors)
        {
            if (string.IsNullOrWhiteSpace(propertyValue))
            {
                validationErrors.Add(Translation.GetTranslation(propertyName) + " " + Translation.GetTranslation("cannot be empty!"));
            }
        }

        /// <summary>
        /// Most properties read a column with the same name, but City comes from DistrictName,
        /// PhoneNo from Phone, ContactEmail from Email and NoVat from NoVATEU. Address joins Street
        /// and HouseNumber with a space and then trims, so a missing house number leaves just the
        /// street, and two blanks give an empty Address that fails validation.
        /// </summary>
        private CustomerDTO GetCustomerInfo(DataRow companyRow)
        {
            CustomerDTO customerDTO = new CustomerDTO
            {
                AccountNumber = Helper.GetInt(companyRow, nameof(CustomerDTO.AccountNumber)),
                Address = (Helper.GetText(companyRow, "Street") + " " + Helper.GetText(companyRow, "HouseNumber")).Trim(),
                City = Helper.GetText(companyRow, "DistrictName"),
                PostalCode = Helper.GetText(companyRow, nameof(CustomerDTO.PostalCode)),
                Country = Helper.GetText(companyRow, nameof(CustomerDTO.Country)),
                Name = Helper.GetText(companyRow, nameof(CustomerDTO.Name)),
                PhoneNo = Helper.GetText(companyRow, "Phone"),
                ContactEmail = Helper.GetText(companyRow, "Email"),
                InvoiceEmail = Helper.GetText(companyRow, nameof(CustomerDTO.InvoiceEmail)),
                EAN = Helper.GetText(companyRow, nameof(CustomerDTO.EAN)),
                NoVat = Helper.GetText(companyRow, "NoVATEU"),
                CVR = Helper.GetText(companyRow, nameof(CustomerDTO.CVR)),
                CVRPNo = Helper.GetText(companyRow, nameof(CustomerDTO.CVRPNo)),
            };
            return customerDTO;
        }
    }


    /// <summary>
    /// Setters are internal, so values can only be assigned inside this assembly, as
    /// GetCustomerInfo does.
    /// </summary>
    internal class CustomerDTO
    {
        public int AccountNumber { get; internal set; }
        public string Name { get; internal set; }
        public string Address { get; internal set; }
        public string City { get; internal set; }
        public string PostalCode { get; internal set; }
        public string Country { get; internal set; }
        public string PhoneNo { get; internal set; }
        public string ContactEmail { get; internal set; }
        public string InvoiceEmail { get; internal set; }
        public string EAN { get; internal set; }
        public string NoVat { get; internal set; }
        public string CVR { get; internal set; }
        public string CVRPNo { get; internal set; }
    }
}
