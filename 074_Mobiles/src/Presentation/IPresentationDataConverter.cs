using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Mobiles.Contracts.DTOs;
using Mobiles.Contracts.Enums;

namespace Mobiles.Presentation
{
    /// <summary>
    /// Turns the service's DTOs into presentation objects of type T for a company's screens.
    /// </summary>
    public interface IPresentationDataConverter<T>
    {
        Task<List<T>> GetItems(int companyId);
        Task<T> GetNewItem(int companyId, NetworkOperator networkOperator);
        Task<MobileSupportData> GetMobileSupportData(int companyId);
    }
}
