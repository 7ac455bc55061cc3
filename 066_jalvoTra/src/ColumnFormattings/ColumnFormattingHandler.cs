/*
 * Loads column formattings from the ERP client into the static ColumnFormatting.Formattings list,
 * which other code reads. Await LoadColumnFormattings before using that list, because the list is
 * emptied before the new items are added.
 */
using System.Threading.Tasks;
using ApiClients.ErpAPI;
using ColumnFormattings.Interfaces;

namespace ColumnFormattings
{
    /// <summary>
    /// Fills ColumnFormatting.Formattings from the ERP service's column formattings, replacing
    /// what an earlier load gave.
    /// </summary>
    public class ColumnFormattingHandler : IColumnFormattingHandler
    {
        private readonly IErpClient erpClient;

        public ColumnFormattingHandler(IErpClient erpClient)
        {
            this.erpClient = erpClient;
        }

        public async Task LoadColumnFormattings()
        {
            var formattings = await erpClient.GetColumnFormattingsSimple();
            // The list is cleared before the null check, so a null result leaves it empty instead
            // of keeping the earlier entries.
            ColumnFormatting.Formattings.Clear();
            if (formattings == null)
                return;
            foreach (var f in formattings)
            {
                ColumnFormatting.Formattings.Add(new ColumnFormatting
                {
                    ProgramId = f.jalvoTraID,
                    ColumnName = f.ColumnName,
                    FormattingId = f.FormattingID,
                    FormattingValue = f.FormattingValue
                });
            }
        }
    }
}
