using jalvano.Leads.DTO;

namespace jalvano.Leads
{
    /// <summary>
    /// The campaign grid as a company or lead shows it: the campaigns seen from the company side.
    /// </summary>
    public class ViewerCampaignOverview : CampaignOverviewControl<ViewCampaignDTO>
    {
    }

    /// <summary>
    /// The campaign grid of the trade overview, with the full campaign records.
    /// </summary>
    public class AdminCampaignOverview : CampaignOverviewControl<CampaignDTO>
    {
    }
}
