/*
 * Shows a drop-down of locations and, after Ok, hands the chosen location's Id back through the
 * public locationId field.
 */
using elbeLix;
using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using System.Collections.Generic;
using Warehouse.Contracts.DTO;
using LocationDTO = Warehouse.Contracts.DTO.LocationDTO;

namespace jalvano
{
    public partial class frmSelectlocation : Form
    {
        private List<LocationDTO> locations = new List<LocationDTO>();
        /// <summary>
        /// Keeps the passed-in Id until Ok replaces it.
        /// </summary>
        public int locationId = 0;

        public frmSelectlocation(List<LocationDTO> locations, int locationId)
        {
            this.locations = locations;
            this.locationId = locationId;
            InitializeComponent();
        }

        private void frmSelectlocation_load(object sender, EventArgs e)
        {
            iRadDropDownList1.DataSource = locations;
            iRadDropDownList1.DisplayMember = "Name";
            iRadDropDownList1.ValueMember = "Id";
            // If the passed Id is not in the list nothing is selected, so the first item is picked
            // instead.
            iRadDropDownList1.SelectedValue = locationId;
            if (iRadDropDownList1.SelectedIndex < 0 && iRadDropDownList1.Items.Count > 0)
                iRadDropDownList1.SelectedIndex = 0;
        }

        private void radButton1_Click(object sender, EventArgs e)
        {
            // SelectedValue is the location Id through ValueMember; without a selection the passed-in value stays.
            if (iRadDropDownList1.SelectedValue != null)
                locationId = int.Parse(iRadDropDownList1.SelectedValue.ToString());
            // Closes without a result code; the caller reads locationId afterwards.
            Close();
        }
    }
}
