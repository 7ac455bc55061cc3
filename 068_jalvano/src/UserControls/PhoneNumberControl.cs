using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using jalvano;

namespace UserControls.WinformTelerik
{
    /// <summary>
    /// A phone number with the country it belongs to: a country list (name and calling code) and
    /// the number as typed. Number is the typed number; the country only helps the user and is not
    /// written into the number.
    /// </summary>
    public class PhoneNumberControl : UserControl
    {
        private readonly ComboBox cmbCountry = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 170, Dock = DockStyle.Left };
        private readonly TextBox txtNumber = new TextBox { Dock = DockStyle.Fill };
        private List<Country> countries = new List<Country>();

        public PhoneNumberControl()
        {
            Height = txtNumber.PreferredHeight;
            Width = 320;
            Controls.Add(txtNumber);
            Controls.Add(cmbCountry);
            txtNumber.TextChanged += (s, e) => OnTextChanged(e);
        }

        public List<Country> Countries
        {
            get => countries;
            set
            {
                countries = value ?? new List<Country>();
                cmbCountry.Items.Clear();
                cmbCountry.Items.AddRange(countries.Cast<object>().ToArray());
            }
        }

        public Country SelectedCountry => cmbCountry.SelectedItem as Country;

        public string Number => txtNumber.Text.Trim();

        /// <summary>Shows the number and selects the country when one is given.</summary>
        public void SetNumber(string number, Country country)
        {
            txtNumber.Text = number ?? "";
            if (country != null && countries.Contains(country))
            {
                cmbCountry.SelectedItem = country;
            }
        }
    }
}
