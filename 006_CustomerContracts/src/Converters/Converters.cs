using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using CustomerContracts.Model;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using CustomerContracts.PresentationTypes;
using CustomerContracts.Contracts.DTOs;

namespace CustomerContracts.Converters
{
    /// <summary>
    /// Gets content filtering list of matching indexes according to new text of Customer Communication Areas.
    /// (ComboBox for Customer Communication Area 1 and Customer Communication Area 2 in WL Config.)
    /// </summary>
    public class FilteringCommunicationArea : ComboBoxFilteringBehavior
    {
        /// <summary>
        /// Get filtering indexes.
        /// </summary>
        /// <param name="text">Filtering string</param>
        /// <returns>List of Customer Communication Areas indexes.</returns>
        public override List<int> FindMatchingIndexes(string text)
        {
            // Matches against "Name Id" in lower case, so typing a name fragment or an id both
            // work. The typed text is lowered as well, so the match ignores case.
            // Example: "north 12" matches Name "North", Id 12.
            return base.ComboBox.Items.OfType<CommunicationAreaDTO>().Where(i => (i.Name + " " + i.Id).ToLowerInvariant().Contains(text.ToLowerInvariant())).Select(i => this.ComboBox.Items.IndexOf(i)).ToList();
        }
    }

    /// <summary>
    /// Gets content filtering list of matching indexes according to new text of Companies.
    /// (ComboBox for Company in WL Config.)
    /// </summary>
    public class FilteringCompanies : ComboBoxFilteringBehavior
    {
        /// <summary>
        /// Get filtering indexes.
        /// </summary>
        /// <param name="text">Filtering string</param>
        /// <returns>List of Companies indexes.</returns>
        public override List<int> FindMatchingIndexes(string text)
        {
            // Same "Name Id" match as FilteringCommunicationArea, applied to CompanyDTO items;
            // items of other types are ignored.
            return base.ComboBox.Items.OfType<CompanyDTO>().Where(i => (i.Name + " " + i.Id).ToLowerInvariant().Contains(text.ToLowerInvariant())).Select(i => this.ComboBox.Items.IndexOf(i)).ToList();
        }
    }

    /// <summary>
    /// Gets content filtering list of matching indexes according to new text of Service Codes.
    /// (ComboBox for Service Code in Product View.)
    /// (ComboBox for Service Code 1 and Service Code 2 in WL Config.)
    /// </summary>
    public class FilteringServiceCodes : ComboBoxFilteringBehavior
    {
        /// <summary>
        /// Get filtering indexes.
        /// </summary>
        /// <param name="text">Filtering string</param>
        /// <returns>List of Service Codes indexes.</returns>
        public override List<int> FindMatchingIndexes(string text)
        {
            // Same "Name Id" match, applied to ServiceCodeDTO items; items of other types are
            // ignored.
            return base.ComboBox.Items.OfType<ServiceCodeDTO>().Where(i => (i.Name + " " + i.Id).ToLowerInvariant().Contains(text.ToLowerInvariant())).Select(i => this.ComboBox.Items.IndexOf(i)).ToList();
        }
    }

    /// <summary>
    /// Converts Company Id to "Readonly" text. This ensures company/whitelabel cant select different WL config for this account.
    /// </summary>
    public class CompanyIsReadOnly : IValueConverter
    {
        /// <summary>
        /// Returns true only for a CommunicationArea that cannot be edited, has a nonzero Id and a
        /// CompanyId of 0. Any other value, null included, gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return false;

            int id = 0;
            int commID = -1;
            Type typ = value.GetType();
            bool CanEdit = true;

            // Only an exact CommunicationArea is inspected; any other type keeps CanEdit true and
            // so returns false.
            if (typ == typeof(CommunicationArea))
            {
                id = (value as CommunicationArea).CompanyId;
                commID = (value as CommunicationArea).Id;
                CanEdit = (value as CommunicationArea).CanEdit;
            }

            bool showDropDown = commID == 0;
            bool showReadOnlyText = id != 0;

            bool isEnabled = (CanEdit);

            if (isEnabled) return false;

            if (showDropDown) return false;
            else if (showReadOnlyText) return false;

            else return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Converts Company Id to "Enabled" checkbox for "Global" checkbox. This ensures company configs always have "Global" checked
    /// </summary>
    public class CheckboxEnabledComAreaGlobal : IValueConverter
    {
        /// <summary>
        /// Null gives true. For a CommunicationArea, editable or locked gives false; otherwise, a
        /// new area (Id 0) or a company area (CompanyId not 0) gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return true;

            int id = 0;
            int commID = -1;
            bool isLocked = false;
            Type typ = value.GetType();
            bool CanEdit = true;

            // Other types keep CanEdit true and therefore return false.
            if (typ == typeof(CommunicationArea))
            {
                id = (value as CommunicationArea).CompanyId;
                commID = (value as CommunicationArea).Id;
                isLocked = (value as CommunicationArea).IsLocked;
                CanEdit = (value as CommunicationArea).CanEdit;
            }

            bool isEnabled = (CanEdit);

            if (isEnabled) return false;

            if (isLocked) return false;

            bool showEnabled = commID == 0;
            bool showDisabled = id != 0;

            if (showEnabled) return true;
            if (showDisabled) return true;

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Converts Company Id to "Checked" checkbox for "Global" checkbox. This ensures company configs always have "Global" checked
    /// </summary>
    public class CompanyIdToChecked : IValueConverter
    {
        /// <summary>
        /// Throws unless the value is a boxed int. Company 0 means checked; any other id means
        /// unchecked.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int == false)
            {
                throw new ArgumentException("Company is not set");
            }

            return (int)value != 0 ? false : true;
        }

        /// <summary>
        /// A nonzero int value gives false, even a negative one that Convert would treat the same
        /// way. Zero and negatives give true.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int == false)
            {
                throw new ArgumentException("Company is not set");
            }

            return (int)value > 0 ? false : true;
        }
    }

    /// <summary>
    /// Converts Company Id to company text string.
    /// </summary>
    public class ConvertCompanyIdToText : IMultiValueConverter
    {
        /// <summary>
        /// values[0] is the company id and values[1] the list of companies. An unset id, a null id,
        /// a null list or id 0 all show empty text.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if(values[0] == DependencyProperty.UnsetValue || values[1] == null) return string.Empty;

            if (values[0] == null)
            {
                return string.Empty;
            } 
            else
            {
                int companyId = (int)values[0];
                Type targetTypeGL = typeof(List<CompanyDTO>);

                if (companyId == 0) 
                { 
                    return string.Empty; 
                } 
                else if (values[1].GetType() == typeof(List<CompanyDTO>))
                {
                    List<CompanyDTO> companies = (List<CompanyDTO>)values[1];
                    // If no company has the id, the id itself is shown, e.g. 42 gives "42".
                    return companies.Where(x => x.Id == companyId).Select(x => x.Name).DefaultIfEmpty(companyId.ToString()).FirstOrDefault();
                }
                else
                {
                    return "Something went wrong";
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Converts Communication Area Id to Communication Area text string.
    /// </summary>
    public class ConvertCommunicationAreaIdToText : IMultiValueConverter
    {
        /// <summary>
        /// Same rules as ConvertCompanyIdToText, looking the id up in a
        /// List&lt;CommunicationAreaDTO&gt;.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue || values[1] == null) return string.Empty;

            if (values[0] == null)
            {
                return string.Empty;
            }
            else
            {
                int serviceCode = (int)values[0];
                Type targetTypeGL = typeof(List<CommunicationAreaDTO>);

                if (serviceCode == 0)
                {
                    return string.Empty;
                }
                else if (values[1].GetType() == typeof(List<CommunicationAreaDTO>))
                {
                    List<CommunicationAreaDTO> commAreas = (List<CommunicationAreaDTO>)values[1];
                    // If no area has the id, the id itself is shown as text.
                    return commAreas.Where(x => x.Id == serviceCode).Select(x => x.Name).DefaultIfEmpty(serviceCode.ToString()).FirstOrDefault();
                }
                else
                {
                    return "Something went wrong";
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Converts Service Code Id to Service Code text string.
    /// </summary>
    public class ConvertServiceCodeIdToText : IMultiValueConverter
    {
        /// <summary>
        /// Same rules as ConvertCompanyIdToText, but the list must be exactly a
        /// List&lt;ServiceCodeItem&gt; and each item is matched on ServiceCode.Id.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values[0] == DependencyProperty.UnsetValue || values[1] == null) return string.Empty;

            if (values[0] == null)
            {
                return string.Empty;
            }
            else
            {
                int serviceCode = (int)values[0];
                Type targetTypeGL = typeof(List<ServiceCodeDTO>);

                if (serviceCode == 0)
                {
                    return string.Empty;
                }
                else if (values[1].GetType() == typeof(List<ServiceCodeItem>))
                {
                    List<ServiceCodeItem> serviceCodes = (List<ServiceCodeItem>)values[1];
                    // If no item has the code, the code number itself is shown.
                    return serviceCodes.Where(x => x.ServiceCode.Id == serviceCode).Select(x => x.Name).DefaultIfEmpty(serviceCode.ToString()).FirstOrDefault();
                }
                else
                {
                    return "Something went wrong";
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Non-bool input defaults to Top, so the new-row line is shown unless the value is explicitly
    /// false.
    /// </summary>
    public class BooleanToNewRowPosition : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool)) return GridViewNewRowPosition.Top;

            return (bool)value ? GridViewNewRowPosition.Top : GridViewNewRowPosition.None;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is GridViewNewRowPosition)) return false;

            return (GridViewNewRowPosition)value != GridViewNewRowPosition.None;
        }
    }

    /// <summary>
    /// Anything that is not a bool collapses the element.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is bool)) return System.Windows.Visibility.Collapsed;

            return (bool)value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is Visibility)) return false;

            return (Visibility)value == Visibility.Visible;
        }
    }
}
