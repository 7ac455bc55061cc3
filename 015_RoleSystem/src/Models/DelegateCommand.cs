/*
 * Wraps an action and an optional predicate as a WPF ICommand whose object parameter is cast to T.
 * With no predicate the command can always run. RaiseCanExecuteChanged lets the owner tell bound
 * controls to ask CanExecute again.
 */
using Microsoft.Win32;
using System;
using System.Windows.Input;

namespace RoleSystem.Models
{
	public class DelegateCommand<T> : ICommand
	{
		// Data
		private readonly Predicate<T> canExecute;
		private readonly Action<T> execute;

		// Events
		public event EventHandler CanExecuteChanged;

		// Constructors
		public DelegateCommand(Action<T> execute) : this(execute, null)
		{
		}

		public DelegateCommand(Action<T> execute, Predicate<T> canExecute)
		{
			this.execute = execute;
			this.canExecute = canExecute;
		}

		// Methods
		public bool CanExecute(object parameter)
		{
			if (canExecute == null)
			{
				return true;
			}

			// The cast throws when the parameter is not a T.
			return canExecute((T)parameter);
		}

		public void Execute(object parameter)
		{
			execute((T)parameter);
		}

		public void RaiseCanExecuteChanged()
		{
			if (CanExecuteChanged != null)
			{
				CanExecuteChanged(this, EventArgs.Empty);
			}
		}
	}
}
