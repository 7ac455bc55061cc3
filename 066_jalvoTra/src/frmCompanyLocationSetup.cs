/*
 * Edits which numbers belong to each company location. The form fetches a LocationNumbersDTO for
 * the current company and shows three list boxes: all numbers, the locations, and the selected
 * location's numbers. It saves the whole DTO back through ICompanyLocationService. Add and Remove
 * change the selected Location's AvailableNumbers list in place, and those are the same Location
 * objects held in CurrentSetup, so the save sends the edits with no copying step. HasChanges is
 * set on each edit and cleared on load, refresh and a successful save.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;

namespace jalvoTra
{
    public partial class frmCompanyLocationSetup : mdiChild
    {

        /// <summary>
        /// This is the same object that BindData binds; the Add and Remove handlers change its
        /// lists directly, and OnSave sends it whole.
        /// </summary>
        LocationNumbersDTO CurrentSetup;
        ICompanyLocationService service;
        public frmCompanyLocationSetup()
        {
            InitializeComponent();
            // These handlers are subscribed after InitializeComponent, so they run after
            // BtnAdd_Click and BtnRemove_Click. A plain List<string> raises no change events, so
            // ResetBindings is what makes the location's number list redraw with the edit.
            btnAdd.Click +=(_,__) => locationNumbers.ResetBindings(false);
            btnRemove.Click += (_, __) => locationNumbers.ResetBindings(false);
            service = new CompanyLocationService(new WCFUser());
            TranslateNow();
        }

        public override bool OnRefreshBySearchBox(string searchtext)
        {
            if (!string.IsNullOrEmpty(searchtext))
            {
                try
                {
                    // FindString matches the start of an item and ignores case. A match in the
                    // all-numbers list wins over one in the locations list, and only the first
                    // match is selected.
                    int numbers = listBoxAllNumbers.FindString(searchtext);
                    int locations = listBoxLocations.FindString(searchtext);
                    if (numbers != -1)
                    {
                        listBoxAllNumbers.SelectedItems.Clear();
                        listBoxAllNumbers.SetSelected(numbers, true);
                    }
                    else if (locations != -1)
                    {
                        listBoxLocations.SelectedItems.Clear();
                        listBoxLocations.SetSelected(locations, true);
                    }
                    else
                        RadMessageBox.Show(this, Translations.Translation.GetTranslation("The search string did not match any items in the list"), Text, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
                }
                catch (Exception ex)
                {
                    Helper.ShowException(ex);
                }
            }
            return true;
        }

        public override void OnCompanyChanged()
            => OnRefresh(ipoRefreshReason.ByCompanyChange);
        public override void OnRefresh(ipoRefreshReason reason)
        {
            // A company change reloads without asking and drops unsaved edits; any other refresh
            // with pending edits needs a Yes to continue.
            if (HasChanges && reason != ipoRefreshReason.ByCompanyChange && RadMessageBox.Show(this, Translations.Translation.GetTranslation("You have unsaved changes, are you sure you want to continue?"),
                   Text, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            var setup = AsyncHelper.RunSync(() => service.GetLocations(Helper.CurrentCompany));
            CurrentSetup = setup;
            BindData(setup);
        }
        public override bool OnSave()
        {
            AsyncHelper.RunSync(() => service.SaveSetup(Helper.CurrentCompany, CurrentSetup));
            // Cleared only once the save has gone through, so a failed save (which throws) leaves
            // the form marked as changed.
            HasChanges = false;
            Close();
            return true;
        }
        private void BindData(LocationNumbersDTO setup)
        {
            listBoxAllNumbers.DataSource = new BindingSource { DataSource = setup.AllAvailableNumbers };
            listBoxLocations.DataSource = new BindingSource { DataSource = setup.Locations };
            locationNumbers.ResetBindings(false);
            listBoxLocations.DisplayMember = "Name";
            HasChanges = false;
            // With no locations, the edit panel is hidden and the red "No locations" label is
            // shown instead.
            panelEdit.Visible = setup.Locations.Any();
            lblNoLocations.Visible = !setup.Locations.Any();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // Adds only the numbers the location lacks: current [A, B] with chosen [B, C] becomes
            // [A, B, C].
            UpdateLocation(listBoxAllNumbers, (current, added) => current.AddRange(added.Where(x => !current.Contains(x))));
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            // Removes every occurrence of each chosen number: current [A, B, C] with chosen [B]
            // becomes [A, C].
            UpdateLocation(listboxLocationNumbers, (current, removed) => current.RemoveAll(x => removed.Contains(x)));
        }
        void UpdateLocation(ListBox selection, Action<List<string>, List<string>> actionToPerform)
        {
            // This is set before the location check, so the form counts as changed even when no
            // location is selected and nothing is edited.
            HasChanges = true;
            var chosenNumbers = selection.SelectedItems.Cast<string>().ToList();
            var selectedLocation = listBoxLocations.SelectedItem as Location;
            if (selectedLocation != null)
            {
                //Mark the changed location as a changed, so we can do partial updates
                selectedLocation.HasChanges = true;
                actionToPerform(selectedLocation.AvailableNumbers, chosenNumbers);
            }
        }
        private void ListBoxLocations_SelectedIndexChanged(object sender, EventArgs e)
        {
            var listbox = sender as ListBox;
            var selectedLocation = listbox?.SelectedItem as Location;
            if (selectedLocation != null)
            {
                lblLocationNumber.Text = Translations.Translation.GetTranslation("Numbers in") + ": " + selectedLocation.Name;
                // Points the shared BindingSource at the selected location's own list, so later
                // edits and the list box both act on that Location object.
                locationNumbers.DataSource = selectedLocation.AvailableNumbers;
                listboxLocationNumbers.DataSource = locationNumbers;
                locationNumbers.ResetBindings(false);
            }
        }

        /// <summary>
        /// Until this awaited load finishes, CurrentSetup is null, and the panel and the label both
        /// stay hidden as the designer set them.
        /// </summary>
        private async void FrmCompanyLocationSetup_Load(object sender, EventArgs e)
        {
            CurrentSetup = await service.GetLocations(Helper.CurrentCompany);
            BindData(CurrentSetup);
        }
    }

    public class LocationNumbersDTO
    {
        public List<Location> Locations { get; set; }
        public List<string> AllAvailableNumbers { get; set; }
    }
    public class Location
    {
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// UpdateLocation sets this when the location's numbers are edited; nothing on this form
        /// clears it.
        /// </summary>
        public bool HasChanges { get; set; }
        public List<string> AvailableNumbers { get; set; }
    }
}
