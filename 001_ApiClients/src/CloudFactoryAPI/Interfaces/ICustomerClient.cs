/*
 * Contract for Cloud Factory customers per wlOperatorId and their subscriptions. The subscription
 * overloads narrow the query from no operator, to one operator, to one company within it, and each
 * also takes showAll.
 */
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;

namespace ApiClients.CloudFactoryAPI.Interfaces;

public interface ICustomerClient
{
    public Task<ResponseDTO<List<CustomerDTO>?>> GetCustomers(int wlOperatorId);
    public Task<ResponseDTO<List<CustomerSubscriptionDTO>?>> GetCustomerSubscriptions(bool showAll);
    public Task<ResponseDTO<List<CustomerSubscriptionDTO>?>> GetCustomerSubscriptions(int wlOperatorId, bool showAll);
    public Task<ResponseDTO<List<CustomerSubscriptionDTO>?>> GetCustomerSubscriptions(int wlOperatorId, int companyId, bool showAll);
}
