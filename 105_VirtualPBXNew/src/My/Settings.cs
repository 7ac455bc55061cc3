/*
 * Typed wrapper over .NET application settings for the designer. Each property reads and writes a
 * user-scoped value in the settings store under its own name. The default given in its attribute
 * applies until a value is saved, and changes persist only when Save is called on Default.
 */
using System.Configuration;

namespace VirtualPBXNew.My
{
    /// <summary>
    /// The designer's user settings: the company last opened, the user's own extension and how many
    /// extension and queue controls a row and a column hold.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the single shared instance so that access from several threads is
        /// serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int ActiveCompany
        {
            // The lookup key is the property name, so renaming a property changes the stored key
            // and earlier saved values are no longer read.
            get => (int)this[nameof(ActiveCompany)];
            set => this[nameof(ActiveCompany)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string MyExtension
        {
            get => (string)this[nameof(MyExtension)];
            set => this[nameof(MyExtension)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("6")]
        public int extHor
        {
            get => (int)this[nameof(extHor)];
            set => this[nameof(extHor)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("6")]
        public int extVer
        {
            get => (int)this[nameof(extVer)];
            set => this[nameof(extVer)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int QueueHor
        {
            get => (int)this[nameof(QueueHor)];
            set => this[nameof(QueueHor)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("4")]
        public int QueueVer
        {
            get => (int)this[nameof(QueueVer)];
            set => this[nameof(QueueVer)] = value;
        }
    }
}
