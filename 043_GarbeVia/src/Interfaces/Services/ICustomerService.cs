using CommonDTO;
using GarbeVia.Presentations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarbeVia.Interfaces.Services;

/// <summary>
/// Reads customer subscriptions as grid rows; the overloads narrow the query from all whitelabels
/// to one operator, or to one company of that operator.
/// </summary>
public interface ICustomerService
{
    Task<ResponseDTO<List<CustomerSubscription>>> GetCustomerSubscriptions(bool showAll);
    Task<ResponseDTO<List<CustomerSubscription>>> GetCustomerSubscriptions(int wlOperatorId, bool showAll);
    Task<ResponseDTO<List<CustomerSubscription>>> GetCustomerSubscriptions(int wlOperatorId, int companyId, bool showAll);
}
