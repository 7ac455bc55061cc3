/*
 * Looks up an operator's identity-message defaults by its integer operator identifier.
 */
using System.Windows.Forms;
using BackendService.WCF.DataService.Contracts;

namespace jalvoTra
{
    internal interface IOperatorSettingsRepository
    {
        WlOperator GetIdentityMessageOperatorDefaults(int WlOperatorID);
    }
}
