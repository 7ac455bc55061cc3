/*
 * Holds nested types and static state for the main ribbon form. IRadMainProvidderIml adapts the
 * form to elbeLix.IRadMainProvider by forwarding each member to the static RadMain.Instance, so
 * that instance must exist before any provider member is used. The other static fields hold a
 * widget list, a theme flag, a close-cancel flag, a tool window, an IPC server channel and default
 * file names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Docking;

namespace jalvoTra
{
    public partial class RadMain : RadRibbonForm
    {
        /// <summary>
        /// Every member reads from or calls RadMain.Instance or a static helper, so the provider
        /// keeps no state of its own.
        /// </summary>
        private class IRadMainProvidderIml : elbeLix.IRadMainProvider
        {
            public override string GetTrans(string key)
            {
                return Translations.Translation.GetTranslation(key);
            }

            public override void ShowDesktopNotification(string caption, string text)
            {
                // Shows the notification with a fixed status icon, and a click on it is handled by
                // the form's ContentElement_Click.
                RadMain.Instance.ShowDesktopNotification(caption, text, jalvoTra.Properties.Resources.StatusInformation_24x, RadMain.Instance.ContentElement_Click);
            }

            public override Form MainForm => RadMain.Instance;

            public override bool PivotExportVisualSettings => RadMain.Instance.PivotExportVisualSettings;

            public override bool PivotTabularCompact => RadMain.Instance.PivotTabularCompact;
            public override bool IntelligentSearch => RadMain.Instance.IntelligentSearch;
            public override bool PivotTotalRowPositionFirstLast => RadMain.Instance.PivotTotalRowPositionFirstLast;

            public override void BeginInvoke(Action act)
            {
                RadMain.Instance.BeginInvoke(act);
            }

            public override bool PivotShowGraph => RadMain.Instance.PivotShowGraph;

            public override bool IsHtml(string text)
            {
                return Helper.IsHtml(text);
            }

            public override void RefreshCompanyList()
            {
                RadMain.Instance.RefreshCompanyCombo(-1);
            }

            public override string ReadFromRegistry(string name)
            {
                // Resolves the registry handler from the container on every call instead of
                // caching it.
                var registry = Autofac.ResolutionExtensions.Resolve<DependencyInjection.IRegistryHandler>(IOC.diContainer);
                // The key is the logged-in operator id followed by the name, trimmed only at its
                // ends; for example, id 7 and name "Theme" give "7Theme".
                var key = (Helper.loginResult.System.WLOperatorId.ToString() + name).Trim();
                return registry.GetValue(key, "");
            }
        }

        /// <summary>
        /// Static, so every form instance shares this one list.
        /// </summary>
        public static List<Rad3Widget> Widgets = new List<Rad3Widget>();

        /// <summary>
        /// Every property is nullable, so each can stay unset.
        /// </summary>
        private class ServerInfo
        {
            public DateTime? LastTimeGenerated { get; set; }
            public DateTime? ServerConfigfileDate { get; set; }
            public DateTime? LastConfigChange { get; set; }
            public bool? UpToDate { get; set; }
        }

        public delegate void OnExitDelegate(object sender);
        public delegate void OnUserLoggedOutDelegate(object sender);

        private static bool hasLoadedThemes = false;

        private static bool _isClosingAppCanceled = false;
        private static ToolWindow toolWindowERPNote = null;
        public static string IpOfficeDir = null;
        private static System.Runtime.Remoting.Channels.Ipc.IpcServerChannel IpcChannel = null;
        private enum CallInfoType
        {
            ShowCompany,
            CreateTask,
            AddCompany,
        }

        /// <summary>
        /// Start with these default file names.
        /// </summary>
        private static string lastOpenedSetupFile = "Default.ipo";
        private static string lastOpenedGridLayoutFile = "Layout.dat";
    }
}
