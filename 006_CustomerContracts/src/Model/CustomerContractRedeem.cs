/*
 * Extends the redeem DTO with a contract number and an old contract number, shown as read-only
 * grid columns 1 and 2. Their setters only skip equal values and raise no change notification. The
 * copy constructor hands a received DTO to FillBaseProperties.
 */
using CustomerContracts.Contracts.DTOs;
using System.ComponentModel;
using WpfControls.Converters;

namespace CustomerContracts.Model
{
    public class CustomerContractRedeem : CustomerContractRedeemDTO
    {
        #region Fields

        private string contractNumber;
        private string oldContractNumber;

        #endregion

        #region Properties

        [DisplayName("Contract Number")]
        [System.ComponentModel.DataAnnotations.Display(Order = 1)]
        [ReadOnly(true)]
        public string ContractNumber
        {
            get { return contractNumber; }
            set
            {
                // String == compares text, so reassigning an equal number does nothing.
                if (contractNumber == value)
                    return;

                contractNumber = value;
            }
        }

        [DisplayName("Old Contract Number")]
        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        [ReadOnly(true)]
        public string OldContractNumber
        {
            get { return oldContractNumber; }
            set
            {
                if (oldContractNumber == value)
                    return;

                oldContractNumber = value;
            }
        }

        #endregion

        #region Constructors

        public CustomerContractRedeem() { }

        public CustomerContractRedeem(CustomerContractRedeemDTO customerContractRedeem)
        {
            this.FillBaseProperties(customerContractRedeem);
        }

        #endregion

    }
}
