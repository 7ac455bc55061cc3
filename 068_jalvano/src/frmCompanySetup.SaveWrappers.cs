/*
 * Gives three save routines of the company setup form Task-returning wrappers; each awaits its
 * routine, so exceptions reach the caller.
 */
using System.Threading.Tasks;

namespace jalvano
{
	public partial class frmCompanySetup : jalvoTra.mdiChild
	{
		private async Task SaveTeamsConfigurationAsync()
		{
			await SaveTeamsConfiguration();
		}

		private async Task SaveCloudFactoryMappingAsync()
		{
			await SaveCloudFactoryMapping();
		}

		private async Task SaveSMSQuotaAsync()
		{
			await SaveSMSQuota();
		}
	}
}
