/*
 * Stores validation messages per property name and exposes them through INotifyDataErrorInfo so
 * bound controls can show them. AddError and ClearErrors change the dictionary first and then
 * raise ErrorsChanged, so a handler that calls GetErrors sees the updated list.
 */
using Employees;
using IdentityService.DTO;
using ApiClients;
using Employees.Presentations.Dialog;
using EmployeeService.Contracts;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Caliburn.Micro;


namespace Employees.Presentations
{
    public class ErrorViewModel : INotifyDataErrorInfo
    {
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// A list is only created together with its first message and is removed whole, so any key
        /// that is present means at least one error.
        /// </summary>
        public bool HasErrors => _errorsByPropertyName.Any();

        /// <summary>
        /// A message already listed for the property is ignored and raises no event. A null
        /// propertyName makes the dictionary throw ArgumentNullException.
        /// </summary>
        public void AddError(string propertyName, string error)
        {
            if (!_errorsByPropertyName.ContainsKey(propertyName))
                _errorsByPropertyName[propertyName] = new List<string>();

            if (!_errorsByPropertyName[propertyName].Contains(error))
            {
                _errorsByPropertyName[propertyName].Add(error);
                OnErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Removes every message for the property at once; an unknown name changes nothing and
        /// raises no event.
        /// </summary>
        public void ClearErrors(string propertyName)
        {
            if (_errorsByPropertyName.ContainsKey(propertyName))
            {
                _errorsByPropertyName.Remove(propertyName);
                OnErrorsChanged(propertyName);
            }
        }

        private readonly Dictionary<string, List<string>> _errorsByPropertyName = new Dictionary<string, List<string>>();

        /// <summary>
        /// Null or whitespace names, which ask for object-level errors, return null, and so does a
        /// name that has no errors.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                return null;
            }

            return _errorsByPropertyName.GetValueOrDefault(propertyName);
        }

        private void OnErrorsChanged(string propertyName)
        {
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
