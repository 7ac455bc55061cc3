/*
 * Plain financing partner record with an operator Guid, a string id and a name, deriving from
 * ObjectStateType.
 */
using System;
using WpfControls.Layout;

namespace CustomerContracts.Model
{
    public class FinancingPartner : ObjectStateType
    {
        public Guid WlOperatorId { get; set; }

        public string Id { get; set; }

        public string Name { get; set; } = null!;

    }
}
