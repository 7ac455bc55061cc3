/*
 * Wraps a communication-area DTO for a list and marks entries whose CompanyId is 0 as read-only.
 */
using CustomerContracts.Contracts.DTOs;

namespace CustomerContracts.PresentationTypes
{
    class CommunicationAreaListItem
    {
        private CommunicationAreaDTO comArea;
        private bool isReadOnly;

        public CommunicationAreaListItem(CommunicationAreaDTO ca)
        {
            comArea = ca;
            isReadOnly = ca.CompanyId == 0;
        }

        /// <summary>
        /// Starts editable with a new, empty DTO, because isReadOnly keeps its default of false.
        /// </summary>
        public CommunicationAreaListItem()
        {
            comArea = new CommunicationAreaDTO();
        }

        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }
        public CommunicationAreaDTO Price { get => comArea; set => comArea = value; }
    }
}
