/*
 * Presents one product group's contract counts as a grid row built from the summary DTO.
 * ProductGroupName is column 1, and the Active, Temporary, Closed and Total counts follow as
 * columns 2 to 5. The group id and group object are hidden. The overrides only attach these
 * attributes and pass values through to the base.
 */
#region Using Directives

using CustomerContracts.Contracts.DTOs;
using System.ComponentModel;
using WpfControls.Converters;

#endregion

namespace CustomerContracts.Model
{
	public class ContractSummary : ContractSummaryDTO
	{
		#region Properties

		[System.ComponentModel.DataAnnotations.Display(Order = 1)]
		[DisplayName("Product Group")]
		public string ProductGroupName
        {
			get
            {
				// ProductGroup must be set first: a null group makes this read throw
				// NullReferenceException rather than return null.
				return this.ProductGroup.Name;
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 2)]
        public override int Active
        {
            get { return base.Active; }
            set { base.Active = value; }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 3)]
        public override int Temporary
        {
            get { return base.Temporary; }
            set { base.Temporary = value; }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 4)]
        public override int Closed
        {
            get { return base.Closed; }
            set { base.Closed = value; }
        }

        [System.ComponentModel.DataAnnotations.Display(Order = 5)]
        public override int Total
        {
            // Total is stored as given. It is not summed from the three counts above.
            get { return base.Total; }
            set { base.Total = value; }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public override int ProductGroupId
        {
            get { return base.ProductGroupId; }
            set { base.ProductGroupId = value; }
        }

        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = false)]
        public override ProductGroupDTO ProductGroup
        {
            get { return base.ProductGroup; }
            set { base.ProductGroup = value; }
        }

        #endregion

        #region Constructors

        public ContractSummary() { }

		public ContractSummary(ContractSummaryDTO contractSummary)
		{
			// Builds a row from a DTO received elsewhere by handing it to FillBaseProperties.
			this.FillBaseProperties(contractSummary);
		}

		#endregion
	}
}
