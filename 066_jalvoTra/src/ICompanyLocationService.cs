/*
 * Reads and saves a company's location-number setup asynchronously, both keyed by the same integer
 * company identifier.
 */
using Telerik.WinControls.UI;
using WebOrderModel;
using System.Windows.Forms;
using SMSGateway;

namespace jalvoTra
{
    public interface ICompanyLocationService
    {
        System.Threading.Tasks.Task<LocationNumbersDTO> GetLocations(int company);

        System.Threading.Tasks.Task SaveSetup(int company, LocationNumbersDTO setup);
    }
}
