/*
 * Base for models that raise PropertyChanged, with a helper that assigns and notifies only on
 * change, and a way to re-notify attributed properties under a shared culture.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CustomerContracts.Model
{
    public abstract class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This is static, so every model shares one culture. SetCultureInfo replaces it but raises
        /// nothing until CultureChanged runs.
        /// </summary>
        protected static CultureInfo cultureInfo = new CultureInfo("da-DK");

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetProperty<T>(ref T property, T value, [CallerMemberName] string propertyName = "")
        {
            // A null field never counts as equal, so writing null over null still notifies.
            // Otherwise Equals decides, e.g. 5 over 5 is silent.
            if (property != null && property.Equals(value)) return;
            property = value;
            NotifyPropertyChanged(propertyName);
        }

        public virtual void CultureChanged()
        {
            PropertyInfo[] propertyInfos = this.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {
                // Only public properties that carry at least one attribute are re-notified.
                if (info.CustomAttributes.Count() > 0) NotifyPropertyChanged(info.Name);
            }
        }

        public static void SetCultureInfo(CultureInfo culture) => BaseModel.cultureInfo = culture;
    }
}
