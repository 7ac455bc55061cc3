using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace OpenExcel.Implementations
{
    public abstract class DataDocument
    {

        /// <summary>
        /// Cells are numbered from 1; a cell with no matching CellOrder or an unsupported property
        /// type is skipped, leaving the default value.
        /// </summary>
        protected T CreateDataObject<T>(Dictionary<int, PropertyInfo> cellOrder, IEnumerable<string> cellSelector)
        {
            int order = 1;
            T item = Activator.CreateInstance<T>();

            // Extra cells beyond the highest order are ignored; missing cells leave properties at
            // their defaults.
            foreach (var cellValue in cellSelector)
            {
                //Select an item from the order
                if (cellOrder.TryGetValue(order++, out PropertyInfo info))
                {
                    //Try parse it!
                    if (TryParseCell(cellValue, info.PropertyType, out object casted))
                    {
                        info.SetValue(item, casted);
                    }
                }
            }

            return item;
        }

        protected bool TryParseCell(string cellValue, Type requestedType, out object objectValue)
        {
            objectValue = null;

            // DateTime and int use the current culture and throw on bad input, which the CSV
            // reader treats as a possible footer.
            if (requestedType == typeof(DateTime))
            {
                objectValue = DateTime.Parse(cellValue);
                return true;
            }

            if (requestedType == typeof(int))
            {
                objectValue = int.Parse(cellValue);
                return true;
            }

            if (requestedType == typeof(decimal))
            {
                //Parse with the invariant culture, a dot is the decimal separator.
                objectValue = decimal.Parse(cellValue, NumberStyles.Float, CultureInfo.InvariantCulture);
                return true;
            }

            // bool.TryParse accepts "true"/"false" in any case; otherwise "1" becomes true and any
            // other text false, so this branch never fails.
            if (requestedType == typeof(bool))
            {
                
                if (!bool.TryParse(cellValue, out bool dataValue))
                {
                    //Try again, this is an excel bool. (excelbools aren't all caps, string converted from excel to string returns all caps (TRUE and FALSE))
                    cellValue = cellValue == "1" ? "True" : "False";
                    objectValue = bool.Parse(cellValue);
                }
                else
                {
                    objectValue = dataValue;
                }

                return true;
            }

            if (requestedType == typeof(string))
            {
                //String is always string! :)
                objectValue = cellValue;
                return true;
            }
            // False means the type is unsupported, not that the value was invalid; parse errors
            // throw instead.
            return false;
        }
    }
}
