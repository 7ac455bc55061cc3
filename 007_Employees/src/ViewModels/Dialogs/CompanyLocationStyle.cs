/*
 * Chooses a row style for a company location from the current employee selection. It returns
 * AllSelected when every selected employee has this location's ID among its CompanyLocations,
 * AnySelected when only some do, and null otherwise.
 */
using Employees.Presentations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Employees.ViewModels.Dialogs
{
    public class CompanyLocationStyle : StyleSelector
    {
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is CompanyLocation location)
            {
                // The non-empty check matters because All over an empty selection returns true,
                // which would give AllSelected with nobody selected.
                if (location.ViewModel != null && location.ViewModel.SelectedEmployees.Any())
                {
                    if (location.ViewModel.SelectedEmployees.All(e => e.CompanyLocations.Any(l => l.ID == location.ID)))
                    {
                        return AllSelected;
                    }

                    if (location.ViewModel.SelectedEmployees.Any(e => e.CompanyLocations.Any(l => l.ID == location.ID)))
                    {
                        return AnySelected;
                    }
                }
            }

            return null;
        }

        public Style AllSelected { get; set; }

        public Style AnySelected { get; set; }
    }
}
