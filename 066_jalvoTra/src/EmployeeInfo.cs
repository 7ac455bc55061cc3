using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace jalvoTra
{
    /// <summary>
    /// One row of FrmResetEmployeePasswords: an employee, the contact the reset link goes to and
    /// whether it is sent by email and/or SMS. Changes are raised so the bound grid follows them.
    /// </summary>
    public class EmployeeInfo : INotifyPropertyChanged
    {
        private int id;
        private string name;
        private string login;
        private string emailAddress;
        private bool sendEmail;
        private string mobileNumber;
        private bool sendSMS;
        private bool handled;

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get => id; set => Set(ref id, value); }
        public string Name { get => name; set => Set(ref name, value); }
        public string Login { get => login; set => Set(ref login, value); }
        public string EmailAddress { get => emailAddress; set => Set(ref emailAddress, value); }
        public bool SendEmail { get => sendEmail; set => Set(ref sendEmail, value); }
        public string MobileNumber { get => mobileNumber; set => Set(ref mobileNumber, value); }
        public bool SendSMS { get => sendSMS; set => Set(ref sendSMS, value); }

        /// <summary>
        /// True once a reset link was sent to the employee from the dialog.
        /// </summary>
        public bool Handled { get => handled; set => Set(ref handled, value); }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
