/*
 * Dialog that lets the user pick mobiles and copy one company address onto each picked one. The
 * constructor turns the passed mobiles into a bindable list of display rows for the grid, and cell
 * clicks or the Select All box flip each row's flag. On Update, flagged rows are matched back by
 * ID to the passed MobileDTO objects. Their Address fields are overwritten and sent to the
 * repository in one call, and the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using CommonDTO;
using Mobiles.Contracts.DTOs;
using Mobiles.Model;
using Telerik.WinControls.UI;
using TranslationsWinForm;

namespace jalvoTra;

public partial class FrmUpdateMobileAdresses : RadForm
{
    private readonly Mobiles.Model.IMobileRepository mobileRepository;
    private readonly BindingList<MobileDisplayDTO> selectedEmployeeInfos;

    private bool isLoading;
    private List<MobileDTO>? savedlist;
    private string? companyAdress;
    private string? companyNumber;
    private string? companyPostalCode;
    private string? companyDistrict;

    #region Constructor
    public FrmUpdateMobileAdresses(List<MobileDTO> selectedRows, string inCompanyAdress, string inCompanyNumber, string? inCompanyPostalCode, string? inCompanyDistrict)
    {
        InitializeComponent();

        savedlist = selectedRows;
        companyAdress = inCompanyAdress;
        companyNumber = inCompanyNumber;
        companyDistrict = inCompanyDistrict;
        companyPostalCode = inCompanyPostalCode;


        // Keeps the Select All handler inert until Load clears this flag.
        isLoading = true;

        mobileRepository = IOC.diContainer.Resolve<Mobiles.Model.IMobileRepository>();


        selectedEmployeeInfos = SetPhoneInfo(selectedRows);

        rgwEmployees.AutoGenerateColumns = true;
        rgwEmployees.DataSource = selectedEmployeeInfos;
        // Columns are generated from MobileDisplayDTO properties, so an ID column exists under
        // that name; it stays bound for matching on Update but is hidden.
        rgwEmployees.Columns["ID"].IsVisible = false;
        rgwEmployees.CellClick += RgwEmployees_CellClick;
        FormTranslations.TranslateForm(this);
    }

    private void RgwEmployees_CellClick(object sender, GridViewCellEventArgs e)
    {
        // Negative row indices are not data rows, so there is no flag to flip.
        if (e.Column.Name == "UpdateAdress" && e.RowIndex >= 0)
        {
            var c = rgwEmployees.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Flips the bound bool directly on each click.
            c.Value = !(bool)c.Value;
        }
    }
    #endregion
    #region EventHandlers
    private void FrmResetEmployeePasswords_Load(object sender, EventArgs e)
    {
        isLoading = false;
    }


    private void BtnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
    }

    private void BtnUpdatePhones_Click(object sender, EventArgs e)
    {
        var mobiles = selectedEmployeeInfos.Where(d => d.UpdateAdress);
        if (mobiles.Any())
        {
            List<MobileDTO> updatelist = new List<MobileDTO>();
            foreach (var item in mobiles)
            {
                // Each flagged row is mapped back through its ID; the earliest passed mobile with
                // that ID is taken.
                MobileDTO updatedMobile = savedlist!.First(d => d.Id == item.ID);

                updatedMobile.Address.DistrictName = companyDistrict!;
                updatedMobile.Address.PostalCode = companyPostalCode!;
                updatedMobile.Address.HouseNumber = companyNumber;
                updatedMobile.Address.StreetName = companyAdress!;

                updatelist.Add(updatedMobile);
            }
            mobileRepository.UpdateMobiles(updatelist);
        }
        // OK is returned even when no row was flagged and nothing was saved.
        DialogResult = DialogResult.OK;
    }

    private void chkSendAll_ToggleStateChanged(object sender, StateChangedEventArgs args)
    {
        if (!isLoading)
        {
            // Each assignment raises PropertyChanged, which the BindingList relays as ListChanged
            // so the grid shows the new state.
            foreach (var item in selectedEmployeeInfos)
            {
                item.UpdateAdress = chkSendAll.Checked;
            }
        }
    }

    #endregion
    private BindingList<MobileDisplayDTO> SetPhoneInfo(List<MobileDTO> mobiles)
    {

        // AllowEdit lets the grid write clicked flag values back into the items.
        BindingList<MobileDisplayDTO> displayList = new BindingList<MobileDisplayDTO>(); displayList.AllowEdit = true;

        foreach (var m in mobiles)
        {
            MobileDisplayDTO mobileDisplayDTO = new MobileDisplayDTO
            {
                ID = m.Id,
                Name = m.Name!,
                MobileNumber = m.MobileNumber,
                Streetname = m.Address.StreetName,
                HouseNo = m.Address.HouseNumber,
                CityName = m.Address.DistrictName,
                ZipCode = m.Address.PostalCode,
                UpdateAdress = false
            };
            displayList.Add(mobileDisplayDTO);
        }

        return displayList;
    }
}
