using DependencyInjection;
using Microsoft.Win32;
using System.Windows.Forms;

namespace jalvoTra.Authentication
{
    public class RegistryHandler : IRegistryHandler
    {
        private RegistryKey UserAppDataRegistry => Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\" + Application.ProductName + "\\1.0.0.0");

        public void SetValue(string key, string value)
        {
            UserAppDataRegistry.SetValue(key.Trim(), value, RegistryValueKind.String);
        }

        public void RemoveValue(string key, bool throwOnMissingValue = false)
        {
            UserAppDataRegistry.DeleteValue(key.Trim(), throwOnMissingValue);
        }

        public string GetValue(string key, string defaultValue = "")
        {
            // A missing value returns defaultValue; a value stored with a non-string kind makes
            // the cast throw.
            return (string)UserAppDataRegistry.GetValue(key.Trim(), defaultValue);
        }

        public void RemoveSubKeyTree(string key, bool throwOnMissingValue = false)
        {
            RegistryKey localMachineFolder = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\" + Application.ProductName);
            localMachineFolder.DeleteSubKeyTree(key, throwOnMissingValue);
        }
    }
}
