/*
 * Picks a row style for an employee function by checking how many of the currently selected
 * employees hold it.
 */
using Employees.Presentations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Employees.ViewModels.Dialogs
{
    public class EmployeeFunctionStyle : StyleSelector
    {
        public Style AllSelected { get; set; }

        public Style AnySelected { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Returns null (the default style) when the item is not an EmployeeFunction, has no
            // view model, or no employee is selected.
            if (item is EmployeeFunction function && function?.ViewModel != null && function.ViewModel.SelectedEmployees.Any())
            {
                // Matched by Id. With 3 selected employees, all 3 holding it gives AllSelected, 1
                // or 2 gives AnySelected, and 0 gives null.
                if (function.ViewModel.SelectedEmployees.All(e => e.EmployeeFunctions.Any(f => f.Id == function.Id)))
                {
                    return AllSelected;
                }
                else if (function.ViewModel.SelectedEmployees.Any(e => e.EmployeeFunctions.Any(f => f.Id == function.Id)))
                {
                    return AnySelected; 
                }
            }

            return null;
        }
    }
}
