// Stand-in for Telerik's WinForms controls (Telerik.WinControls): message box, themes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Localization;

namespace Telerik.WinControls
{
    public enum RadMessageIcon { None, Info, Question, Exclamation, Error }

    /// <summary>The message box window; one instance is reused, as callers look at RadMessageBox.Instance.</summary>
    public class RadMessageBoxForm : Form
    {
        private readonly Label message = new Label { AutoSize = false, Dock = DockStyle.Fill, Padding = new Padding(12), TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBox icon = new PictureBox { Dock = DockStyle.Left, Width = 48, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
        private readonly TextBox details = new TextBox { Dock = DockStyle.Bottom, Multiline = true, ReadOnly = true, Height = 80, ScrollBars = ScrollBars.Vertical, Visible = false };

        public RadMessageBoxForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(message); Controls.Add(icon); Controls.Add(details); Controls.Add(buttons);
        }

        public string MessageText { get => message.Text; set => message.Text = value; }
        /// <summary>
        /// This stub shows the details text at once in a fixed read-only box, while Telerik's
        /// message box keeps the details behind a Details button that the user expands.
        /// </summary>
        public string DetailsText { get => details.Text; set { details.Text = value; details.Visible = !string.IsNullOrEmpty(value); } }
        public RadMessageIcon MessageIcon { get; set; }
        public MessageBoxButtons ButtonsConfiguration { get; set; }
        public MessageBoxDefaultButton DefaultButton { get; set; }
        public string ThemeName { get; set; }

        internal void Setup(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton, string detailsText)
        {
            Text = caption ?? "";
            MessageText = text ?? "";
            DetailsText = detailsText;
            MessageIcon = icon; ButtonsConfiguration = buttons; DefaultButton = defaultButton;
            this.icon.Image = icon switch
            {
                RadMessageIcon.Info => SystemIcons.Information.ToBitmap(),
                RadMessageIcon.Question => SystemIcons.Question.ToBitmap(),
                RadMessageIcon.Exclamation => SystemIcons.Warning.ToBitmap(),
                RadMessageIcon.Error => SystemIcons.Error.ToBitmap(),
                _ => null
            };
            this.icon.Visible = icon != RadMessageIcon.None;
            this.buttons.Controls.Clear();
            var results = buttons switch
            {
                MessageBoxButtons.OKCancel => new[] { DialogResult.OK, DialogResult.Cancel },
                MessageBoxButtons.AbortRetryIgnore => new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
                MessageBoxButtons.YesNoCancel => new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
                MessageBoxButtons.YesNo => new[] { DialogResult.Yes, DialogResult.No },
                MessageBoxButtons.RetryCancel => new[] { DialogResult.Retry, DialogResult.Cancel },
                _ => new[] { DialogResult.OK }
            };
            var provider = LocalizationProvider<RadMessageLocalizationProvider>.CurrentProvider;
            var made = new List<Button>();
            foreach (var r in results)
            {
                var b = new Button { Text = provider.GetLocalizedString(r == DialogResult.OK ? RadMessageStringID.OKButton : r.ToString()), DialogResult = r, AutoSize = true };
                made.Add(b);
            }
            for (int i = made.Count - 1; i >= 0; i--) this.buttons.Controls.Add(made[i]);
            int def = defaultButton == MessageBoxDefaultButton.Button2 ? 1 : defaultButton == MessageBoxDefaultButton.Button3 ? 2 : 0;
            if (def < made.Count) AcceptButton = made[def];
            if (results.Contains(DialogResult.Cancel)) CancelButton = made[Array.IndexOf(results, DialogResult.Cancel)];
            else if (results.Length == 1) CancelButton = made[0];
            using (var g = CreateGraphics())
            {
                var sz = g.MeasureString(MessageText, message.Font, 520);
                ClientSize = new Size(Math.Max(300, (int)sz.Width + 100), Math.Max(120, (int)sz.Height + 90 + (details.Visible ? 80 : 0)));
            }
        }
    }

    public static class RadMessageBox
    {
        private static RadMessageBoxForm instance;
        public static RadMessageBoxForm Instance
        {
            get { if (instance == null || instance.IsDisposed) instance = new RadMessageBoxForm(); return instance; }
        }
        public static string ThemeName { get; set; }
        /// <summary>
        /// Only stored in this stub: the form always sets ShowInTaskbar to false and never reads
        /// this value, whereas Telerik's RadMessageBox applies it to the message box window.
        /// </summary>
        public static bool ShowInTaskbar { get; set; }
        /// <summary>
        /// This stub only records the name and never restyles the form, while Telerik's
        /// RadMessageBox applies the named theme to the message box.
        /// </summary>
        public static void SetThemeName(string themeName) => ThemeName = themeName;

        public static DialogResult Show(string text) => Show(null, text, "", MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(string text, string caption) => Show(null, text, caption, MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => Show(null, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon) => Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton) => Show(null, text, caption, buttons, icon, defaultButton, null);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, string detailsText) => Show(null, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1, detailsText);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, string detailsText) => Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, detailsText);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton, string detailsText) => Show(null, text, caption, buttons, icon, defaultButton, detailsText);
        public static DialogResult Show(IWin32Window parent, string text) => Show(parent, text, "", MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(IWin32Window parent, string text, string caption) => Show(parent, text, caption, MessageBoxButtons.OK, RadMessageIcon.None, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons) => Show(parent, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon) => Show(parent, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, null);
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton) => Show(parent, text, caption, buttons, icon, defaultButton, null);
        /// <summary>
        /// This stub ignores the rtl argument, so the box stays left to right, while Telerik's
        /// overload lays the message box out right to left when asked.
        /// </summary>
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton, RightToLeft rtl) => Show(parent, text, caption, buttons, icon, defaultButton, null);
        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, string detailsText) => Show(parent, text, caption, buttons, RadMessageIcon.None, MessageBoxDefaultButton.Button1, detailsText);

        public static DialogResult Show(IWin32Window parent, string text, string caption, MessageBoxButtons buttons, RadMessageIcon icon, MessageBoxDefaultButton defaultButton, string detailsText)
        {
            var f = Instance;
            if (f.Visible) f.Hide();
            f.Setup(text, caption, buttons, icon, defaultButton, detailsText);
            f.StartPosition = parent == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            var owner = parent as Control;
            return owner != null && owner.IsHandleCreated && !owner.IsDisposed ? f.ShowDialog(parent) : f.ShowDialog();
        }
    }

    public class RadMessageStringID
    {
        public const string AbortButton = "Abort";
        public const string CancelButton = "Cancel";
        public const string IgnoreButton = "Ignore";
        public const string NoButton = "No";
        public const string OKButton = "OK";
        public const string RetryButton = "Retry";
        public const string YesButton = "Yes";
        public const string DetailsButton = "Details";
    }

    /// <summary>The texts of the message box buttons.</summary>
    public class RadMessageLocalizationProvider : LocalizationProvider<RadMessageLocalizationProvider>
    {
        public override string GetLocalizedString(string id)
        {
            switch (id)
            {
                case "OK": return "OK";
                case "Cancel": return "Cancel";
                case "Yes": return "Yes";
                case "No": return "No";
                case "Abort": return "Abort";
                case "Retry": return "Retry";
                case "Ignore": return "Ignore";
                case "Details": return "Details";
                default: return id;
            }
        }
    }

    #region themes (one look here: the theme names are kept, nothing is restyled)
    public class RadThemeManager : Component
    {
        public RadThemeManager() { }
        public RadThemeManager(IContainer container) { container?.Add(this); }
        public List<string> LoadedThemes { get; } = new List<string>();
        /// <summary>
        /// In this stub, LoadTheme and LoadResource only add the given string to LoadedThemes.
        /// Telerik's RadThemeManager reads the theme from the file or resource and makes it
        /// available to controls.
        /// </summary>
        public void LoadTheme(string themeFile) { LoadedThemes.Add(themeFile); }
        public void LoadResource(string resource) { LoadedThemes.Add(resource); }
    }

    public abstract class RadThemeComponentBase : Component
    {
        public virtual string ThemeName => GetType().Name.Replace("Theme", "");
        /// <summary>
        /// This stub only registers the name, so controls keep their default look, while Telerik's
        /// theme components load the theme's styles.
        /// </summary>
        public virtual void Load() { ThemeRepository.Register(ThemeName); }
        public virtual void DeserializeTheme() => Load();
        public string ThemeLocation { get; set; }
    }

    public class ThemeChangedEventArgs : EventArgs
    {
        public string ThemeName { get; }
        public ThemeChangedEventArgs(string themeName) { ThemeName = themeName; }
    }
    public delegate void ThemeChangedEventHandler(object sender, ThemeChangedEventArgs args);

    public static class ThemeResolutionService
    {
        private static string applicationThemeName;
        public static event ThemeChangedEventHandler ApplicationThemeChanged;
        public static string ApplicationThemeName
        {
            get => applicationThemeName;
            set
            {
                if (applicationThemeName == value) return;
                applicationThemeName = value;
                ApplicationThemeChanged?.Invoke(null, new ThemeChangedEventArgs(value));
            }
        }
        public static bool AllowAnimations { get; set; }
        /// <summary>
        /// This body is empty here, while Telerik loads a theme package from the named resource.
        /// LoadPackageFile below only reports whether the file exists and does not load the package
        /// from it.
        /// </summary>
        public static void LoadPackageResource(string resource) { }
        public static bool LoadPackageFile(string file) => System.IO.File.Exists(file);
    }

    public static class ThemeRepository
    {
        private static readonly List<string> names = new List<string> { "ControlDefault" };
        public static IEnumerable<string> AvailableThemeNames => names;
        internal static void Register(string name) { if (!names.Contains(name)) names.Add(name); }
    }
    #endregion
}

namespace Telerik.WinControls.Localization
{
    /// <summary>Holds the current provider of localized strings for T.</summary>
    public abstract class LocalizationProvider<T> where T : LocalizationProvider<T>
    {
        private static T current;
        public static event EventHandler CurrentProviderChanged;
        public static T CurrentProvider
        {
            get
            {
                if (current == null) current = CreateDefault();
                return current;
            }
            set { current = value; CurrentProviderChanged?.Invoke(null, EventArgs.Empty); }
        }
        private static T CreateDefault() => (T)Activator.CreateInstance(typeof(T), true);
        public abstract string GetLocalizedString(string id);
    }
}
