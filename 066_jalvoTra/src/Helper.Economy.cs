using System;
using System.Data;
using WebOrderModel;

namespace jalvoTra
{
    /// <summary>
    /// Helpers of the documents made from templates (orders, tasks): amounts, percentages and
    /// dates as the printed text, and stored files that were packed.
    /// </summary>
    public static partial class Helper
    {
        /// <summary>
        /// An amount with two decimals in the current culture, e.g. 1234.5 as "1.234,50" in Danish.
        /// Empty when the value is missing or not a number, or when hide is set: on a leasing
        /// order the one-off prices are not printed, since the customer pays them through the
        /// leasing price.
        /// </summary>
        public static string FormatDecimal(object value, bool hide = false)
        {
            if (hide || value == null || value == DBNull.Value)
                return string.Empty;
            try
            {
                return Convert.ToDecimal(value).ToString("N2");
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A percentage with up to two decimals and a percent sign, e.g. 12.5 as "12,5 %" in
        /// Danish; empty when hide is set (see FormatDecimal).
        /// </summary>
        public static string FormatPercentage(decimal value, bool hide = false)
        {
            if (hide)
                return string.Empty;
            return value.ToString("0.##") + " %";
        }

        /// <summary>The column's date and time as "dd-MM-yyyy HH:mm"; empty when the row, the column or the value is missing.</summary>
        public static string GetFormattedDateTimeText(DataRow row, string column)
        {
            DateTime? date = GetNullableDate(row, column);
            return date.HasValue ? date.Value.ToString("dd-MM-yyyy HH:mm") : string.Empty;
        }

        /// <summary>
        /// Shows the error to the user with the given details in place of the error's own, e.g. the
        /// error that caused it; the user may add feedback that is logged with it.
        /// </summary>
        public static void ShowException(Exception ex, string details)
        {
            if (ex == null)
                return;
            new frmErrorShow().ShowDialog(System.Windows.Forms.Form.ActiveForm, ex.Message, details);
        }

        /// <summary>The bytes of a file stored packed (gzip), as it was before packing.</summary>
        public static byte[] Decompress(byte[] data)
        {
            return HelperWeb.Decompress(data);
        }
    }
}
