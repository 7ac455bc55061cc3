/*
 * Wraps a company record so a combo box can show it. The constructor uses reflection to copy the
 * given company's readable and writable public property values onto itself, and DisplayName builds
 * a "name : id" label from them.
 */
using ErpService.Contracts.DTO;
using System;

namespace BulkMailing.Filters
{
    public class ComboCompany : CompanyDTO
    {

        public ComboCompany(CompanyDTO company)
        {
            // A null company gives an instance whose properties keep their default values.
            if (company == null)
                return;

            Type thisType = typeof(ComboCompany);
            Type realCompany = typeof(CompanyDTO);

            var list = realCompany.GetProperties();

            foreach (var item in list)
            {
                if (!(item.CanRead) || (!item.CanWrite))
                    continue;

                var val = item.GetValue(company, null);
                // The CompanyDTO properties are inherited, so looking each one up by name on this
                // type finds a setter to copy into.
                var target = thisType.GetProperty(item.Name);
                target.SetValue(this, val, null);
            }
        }

        public string DisplayName
        {
            get
            {
                // For example, a company named Alpha with ID 7 is shown as "Alpha : 7".
                return string.Format("{0} : {1}", Name, ID);
            }
        }
    }
}
