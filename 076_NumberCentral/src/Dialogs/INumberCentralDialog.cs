/*
 * Declares the number central dialog calls. The move and reserve dialogs are awaited and return a
 * DialogResult holding the chosen move or reservation. The WL config and number series dialogs
 * return synchronously and also need a Telerik theme to style the window.
 */
using CompanyService.Contracts.DTOs;
using ErpService.Contracts.DTO;
using NumberCentral.Contracts.DTO;
using NumberCentral.Dialogs.DialogResults;
using NumberCentral.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NumberCentral.Dialogs
{
    /// <summary>
    /// Opens the special purpose number central dialogs. Implemented by <see cref="Dialog"/>.
    /// </summary>
    public interface INumberCentralDialog
    {
        Task<DialogResult<MoveWLResult>> ShowMoveWLDialog(List<NumberRangeDTO> numberRanges, List<NumberDTO> individualNumbers, string title = null);
        Task<DialogResult<ReserveResult>> ShowReserveDialog(List<NumberDTO> numbers, List<NumberDTO> allNumbers, int companyId, int wlOperatorID, string title = null);
        /// <summary>
        /// Mind the argument order: wlOperatorID comes before companyId here, the reverse of
        /// ShowReserveDialog.
        /// </summary>
        Task<DialogResult<ReserveResult>> ShowSalesReserveDialog(List<NumberDTO> numbers, int wlOperatorID, int companyId, string title = null);
        DialogResult<WLConfig> ShowWLConfigDetail(WLConfig newValue, Telerik.Windows.Controls.Theme telerikTheme, string title, Dictionary<int, List<CompanySimpleDTO>> allCompanies, List<WLOperatorDTO> wlOperators);
        DialogResult<NewNumberSerie> ShowAddNewNumberSeries(Telerik.Windows.Controls.Theme telerikTheme, string title);
    }
}
