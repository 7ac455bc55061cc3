/*
 * Edits the HubSpot app of one operator and its four URLs: redirect, install, success and error.
 * LoadData fetches the app by WloperatorId and then its URLs by the app's Id. It copies each URL
 * type into a string property bound to the view. SaveData validates, creates or updates the app,
 * and then writes the four strings back into Urls and saves each row. The app must be saved first,
 * because new URL rows take App.Id as their AppId. Busy state is raised around the server calls
 * and cleared in finally blocks.
 */
using Caliburn.Micro;
using CommonDTO;
using HubSpot.Interfaces.Services;
using HubSpot.Presentations;
using HubSpotIntegration.Contracts.Enums;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Translations;
using WPFDialogs.Interfaces;
using WpfControls;
using WpfControls.Layout;

namespace HubSpot.ViewModels
{
    public class WhitelabelAppViewModel : CommonDetailsViewModel
    {
        private readonly IAppService appService;
        private readonly IAppUrlService appUrlService;
        private readonly IDialogHandler dialogHandler;
        private App app;
        /// <summary>
        /// Starts as an empty list, so AddOrUpdateUrl and SetUrls work before any load. SaveUrls
        /// changes this list in place, and that raises no change notification for Urls.
        /// </summary>
        private List<AppUrl> urls = new List<AppUrl>();
        private string installUrl;
        private string redirectUrl;
        private string successUrl;
        private string errorUrl;

        public WhitelabelAppViewModel(IAppService appService, IAppUrlService appUrlService, IDialogHandler dialogHandler, IConfiguration configuration, IEventAggregator eventAggregator)
            : base(configuration, eventAggregator)
        {
            this.appService = appService;
            this.appUrlService = appUrlService;
            this.dialogHandler = dialogHandler;
        }

        public App App
        {
            get { return app; }
            set
            {
                if (app == value)
                    return;
                app = value;
                NotifyOfPropertyChange(() => App);
            }
        }

        public List<AppUrl> Urls
        {
            get { return urls; }
            set
            {
                // Lists compare by reference, so assigning the same list object again is ignored.
                if (urls == value) 
                    return;
                urls = value;
                NotifyOfPropertyChange(() => Urls);
            }
        }

        public string InstallUrl
        {
            get { return installUrl; }
            set
            {
                // Strings compare by value, so assigning identical text raises no PropertyChanged.
                if (installUrl == value) 
                    return;

                installUrl = value;
                NotifyOfPropertyChange(() => InstallUrl);
            }
        }

        public string RedirectUrl
        {
            get { return redirectUrl; }
            set
            {
                if (redirectUrl == value) 
                    return;

                redirectUrl = value;
                NotifyOfPropertyChange(() => RedirectUrl);
            }
        }

        public string SuccessUrl
        {
            get { return successUrl; }
            set
            {
                if (successUrl == value)
                    return;

                successUrl = value;
                NotifyOfPropertyChange(() => SuccessUrl);
            }
        }

        public string ErrorUrl
        {
            get { return errorUrl; }
            set
            {
                if (errorUrl == value)
                    return;

                errorUrl = value;
                NotifyOfPropertyChange(() => ErrorUrl);
            }
        }

        /// <summary>
        /// A failed GetApp is taken to mean the operator has no app yet. A blank App with Id 0 and
        /// state Added is built so SaveData will create it rather than update it.
        /// </summary>
        public override async Task LoadData()
        {
            try
            {
                ShowBusyIndicator = true;
                var appResult = await appService.GetApp(WloperatorId);
                if (appResult.Success)
                {
                    App = appResult.Data;

                    // URLs are keyed by the app's own Id, not the operator id. If this call fails,
                    // Urls and the four strings keep their previous values and no error is shown.
                    var urlResult = await appUrlService.GetAppUrls(appResult.Data.Id);
                    if (urlResult.Success)
                    {
                        Urls = urlResult.Data;
                        // Must follow the Urls assignment, because SetUrls reads the four strings
                        // out of that list.
                        SetUrls();
                    }
                }
                else
                {
                    App = new App { Id = 0, WLOperatorId = WloperatorId, ObjectState = ObjectState.Added };
                }
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        public override async Task<bool> SaveData()
        {
            try
            {
                // Validation runs before the busy indicator is raised, so an invalid form returns
                // false without any server call.
                var errors = Validate();
                if (errors.Any())
                {
                    dialogHandler.ShowErrors("HubSpot App", errors);
                    return false;
                }

                ShowBusyIndicator = true;
                ResponseDTO<App> response;

                // Added is set only by LoadData for a missing app. Every other state goes to
                // UpdateApp.
                if (App.ObjectState == ObjectState.Added)
                {
                    response = await appService.CreateApp(App);
                }
                else
                {
                    response = await appService.UpdateApp(App);
                }

                // On failure the local App and URLs are left as they were, and nothing is sent for
                // the URLs.
                if (response.Success == false)
                {
                    dialogHandler.ShowErrors("HubSpot App", response.Errors);
                    return false;
                }

                // The response replaces the local app, and its Id becomes the AppId of any new URL
                // row. If that Id came back as 0, new rows would be sent with AppId 0.
                App = response.Data;
                // A URL failure returns false, but the app save that already succeeded is not
                // undone.
                var errorDic = await SaveUrls();
                if(errorDic.Any())
                {
                    dialogHandler.ShowErrors(errorDic, "HubSpot App");
                    return false;
                }

                return true;
            }
            finally
            {
                ShowBusyIndicator = false;
            }
        }

        /// <summary>
        /// Collects every failed rule instead of stopping at the first, so the dialog lists all
        /// missing fields. Codes 0 to 6 follow the order of the checks, and an AppId of 0 counts as
        /// unset.
        /// </summary>
        private List<ErrorDTO> Validate()
        {
            var errors = new List<ErrorDTO>();
            if (App.AppId == 0)
                errors.Add(new ErrorDTO(0, Translation.GetTranslation("App id must be set")));

            if (string.IsNullOrEmpty(App.ClientId))
                errors.Add(new ErrorDTO(1, Translation.GetTranslation("Client id must be set")));

            if (string.IsNullOrEmpty(App.ClientSecret))
                errors.Add(new ErrorDTO(2, Translation.GetTranslation("Client Secret must be set")));

            if (string.IsNullOrEmpty(RedirectUrl))
                errors.Add(new ErrorDTO(3, Translation.GetTranslation("Redirect url must be set")));

            if (string.IsNullOrEmpty(InstallUrl))
                errors.Add(new ErrorDTO(4, Translation.GetTranslation("Install url must be set")));

            if (string.IsNullOrEmpty(SuccessUrl))
                errors.Add(new ErrorDTO(5, Translation.GetTranslation("Success url must be set")));

            if (string.IsNullOrEmpty(ErrorUrl))
                errors.Add(new ErrorDTO(6, Translation.GetTranslation("Error url must be set")));

            return errors;
        }


        /// <summary>
        /// Pushes the four edited strings into Urls and then saves every row in the list, one
        /// awaited request at a time.
        /// </summary>
        private async Task<Dictionary<string, List<ErrorDTO>>> SaveUrls()
        {
            AddOrUpdateUrl(UrlType.Redirect_URL, RedirectUrl);
            AddOrUpdateUrl(UrlType.Install_URL, InstallUrl);
            AddOrUpdateUrl(UrlType.Success_URL, SuccessUrl);
            AddOrUpdateUrl(UrlType.Error_URL, ErrorUrl);

            var errors = new Dictionary<string, List<ErrorDTO>>();

            // Loops over a copy because the body removes and adds rows in Urls. A List enumerator
            // throws once its list is modified.
            foreach (var url in Urls.ToList())
            {
                ResponseDTO<AppUrl> response;
                // Any row not in the Added state goes to UpdateAppUrl, including loaded rows that
                // AddOrUpdateUrl did not touch.
                if (url.ObjectState == ObjectState.Added)
                {
                    response = await appUrlService.CreateAppUrl(url);
                }
                else
                {
                    response = await appUrlService.UpdateAppUrl(url);
                }

                if (response.Success == false)
                {
                    // Errors are keyed by the URL type's name so the dialog groups them per URL. A
                    // failed row stays in Urls as it was.
                    errors.Add(url.Type.ToString(), response.Errors);
                }
                else
                {
                    // The response row replaces the local one. A created row then holds the
                    // returned Id, so the next save updates it instead of creating it again. The
                    // replaced row moves to the end of the list.
                    Urls.Remove(url);
                    Urls.Add(response.Data);
                }
            }

            return errors;
        }

        /// <summary>
        /// A missing type is added in the Added state. An existing one is marked Modified even when its
        /// text did not change, so it is sent again, unless it was never created on the server,
        /// in which case it stays Added. Only the first row of a type is touched.
        /// </summary>
        private void AddOrUpdateUrl(UrlType type, string url)
        {
            if (Urls.Any(x => x.Type == type) == false)
            {
                // For example, the first save of a new app starts with empty Urls and adds four
                // rows, each with Id 0 and AppId equal to App.Id.
                Urls.Add(new AppUrl { Id = 0, AppId = App.Id, Type = type, ObjectState = ObjectState.Added, Url = url });
            }
            else
            {
                var redirect = Urls.Where(x => x.Type == type).FirstOrDefault();
                redirect.Url = url;
                redirect.ObjectState = redirect.Id == 0 ? ObjectState.Added : ObjectState.Modified;
            }
        }

        private void SetUrls()
        {
            // A missing type becomes an empty string rather than null. Validate treats both as
            // unset, so the form shows that URL as required.
            RedirectUrl = Urls.Where(x => x.Type == UrlType.Redirect_URL).FirstOrDefault()?.Url ?? "";
            InstallUrl = Urls.Where(x => x.Type == UrlType.Install_URL).FirstOrDefault()?.Url ?? "";
            SuccessUrl = Urls.Where(x => x.Type == UrlType.Success_URL).FirstOrDefault()?.Url ?? "";
            ErrorUrl = Urls.Where(x => x.Type == UrlType.Error_URL).FirstOrDefault()?.Url ?? "";
        }
    }
}
