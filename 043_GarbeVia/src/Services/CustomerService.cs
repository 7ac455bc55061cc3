/*
 * Fetches customer subscriptions through the API client and wraps each returned record in a
 * CustomerSubscription row. The three overloads differ only in scope (all, one operator, or one
 * operator and one company) and pass showAll through unchanged.
 */
using ApiClients.CloudFactoryAPI.Interfaces;
using CloudFactorySystem.Contracts.DTOs;
using CommonDTO;
using GarbeVia.Interfaces.Services;
using GarbeVia.Presentations;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace GarbeVia.Services;

public class CustomerService : ICustomerService
{
    private readonly ICustomerClient client;

    public CustomerService(ICustomerClient client)
    {
        this.client = client;
    }

    public async Task<ResponseDTO<List<CustomerSubscription>>> GetCustomerSubscriptions(bool showAll)
    {
        var response = await client.GetCustomerSubscriptions(showAll);
        // On failure only the client's errors are carried over and Data is never read; on success
        // the list must be non-null, because Select throws on null.
        if (!response.Success)
        {
            return new ResponseDTO<List<CustomerSubscription>>(response.Errors);
        }

        // Rows are built with no translated text, and their Translated properties stay null until
        // a caller sets them.
        return new ResponseDTO<List<CustomerSubscription>>(response.Data.Select(x => new CustomerSubscription(x)).ToList());
    }

    public async Task<ResponseDTO<List<CustomerSubscription>>> GetCustomerSubscriptions(int wlOperatorId, bool showAll)
    {
        var response = await client.GetCustomerSubscriptions(wlOperatorId, showAll);
        if (!response.Success)
        {
            return new ResponseDTO<List<CustomerSubscription>>(response.Errors);
        }

        return new ResponseDTO<List<CustomerSubscription>>(response.Data.Select(x => new CustomerSubscription(x)).ToList());
    }

    public async Task<ResponseDTO<List<CustomerSubscription>>> GetCustomerSubscriptions(int wlOperatorId, int companyId, bool showAll)
    {
        var response = await client.GetCustomerSubscriptions(wlOperatorId, companyId, showAll);
        if (!response.Success)
        {
            return new ResponseDTO<List<CustomerSubscription>>(response.Errors);
        }

        return new ResponseDTO<List<CustomerSubscription>>(response.Data.Select(x => new CustomerSubscription(x)).ToList());
    }
}
