/*
 * Tests the translation stack against FakeServiceHandler, which answers fixed URLs and records
 * every request. Translation is static, so its current language, its text table and its
 * LanguageChangedEvent are shared by every test. A load through TranslationHandler and
 * TranslationService replaces that state only when the service answers with texts, and a failed
 * load leaves it as it was. Other tests read the language list, resolve the Autofac module's
 * registrations, and translate a WinForms form again after the language changes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Microsoft.Extensions.Configuration;
using Translations;
using Translations.Configurations;
using Translations.Interfaces;
using Translations.Interfaces.Services;
using Translations.Services;
using Xunit;

namespace Enterprise.Tests.TranslationTexts
{
    /// <summary>
    /// Answers each request from a fixed route table, in place of the translation service.
    /// </summary>
    internal class FakeServiceHandler : HttpMessageHandler
    {
        /// <summary>
        /// Keys are full absolute URLs, query string included, and must match the request URI
        /// exactly.
        /// </summary>
        private readonly Dictionary<string, (HttpStatusCode Status, string Json)> routes;
        public List<string> Requested { get; } = new List<string>();

        public FakeServiceHandler(Dictionary<string, (HttpStatusCode, string)> routes)
        {
            this.routes = routes;
        }

        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            string url = request.RequestUri.ToString();
            // Every request is recorded before the lookup, even one answered with NotFound, so a
            // test can count calls.
            Requested.Add(url);
            // An unknown URL gets a 404 with an empty body rather than an exception from this
            // handler.
            var (status, json) = routes.TryGetValue(url, out var answer) ? answer : (HttpStatusCode.NotFound, "");
            return Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
        }
    }

    // One class, so the tests of the static Translation run one after another.
    public class TranslationTests
    {
        /// <summary>
        /// This is the value of the ipofficeGatewayUrl setting, and every route key is this address
        /// followed by the service path.
        /// </summary>
        private const string Gateway = "http://localhost:5071";

        private static IConfiguration Settings() =>
            new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string> { ["ipofficeGatewayUrl"] = Gateway }).Build();

        private static ITranslationHandler Handler(FakeServiceHandler fake) =>
            new TranslationHandler(new TranslationService(new HttpClient(fake), Settings()));

        /// <summary>
        /// Builds a success body with two entries: the given keyword, and a keyword "Empty" whose
        /// translation is empty, used to check that an empty text falls back to its key.
        /// </summary>
        private static string Texts(string language, string keyword, string text) =>
            "{\"success\":true,\"data\":[{\"id\":1,\"langauge\":\"" + language + "\",\"keyword\":\"" + keyword + "\",\"translation\":\"" + text + "\"},"
            + "{\"id\":2,\"langauge\":\"" + language + "\",\"keyword\":\"Empty\",\"translation\":\"\"}]}";

        [Fact]
        public async Task LoadedLanguageBecomesCurrentAndMissingKeysComeBackAsKeys()
        {
            var fake = new FakeServiceHandler(new Dictionary<string, (HttpStatusCode, string)>
            {
                [Gateway + "/Translations/v1/Translations/sv"] = (HttpStatusCode.OK, Texts("sv", "Close", "Stäng")),
            });
            string changedTo = null;
            Action<string> onChange = lang => changedTo = lang;
            // A different language is set first, so the load is a real change and the event must
            // report "sv".
            Translation.CurrentLanguage = "da";
            Translation.LanguageChangedEvent += onChange;
            try
            {
                await Handler(fake).LoadTranslations("sv");
            }
            finally
            {
                // The event is static, so it is unsubscribed in finally; otherwise the lambda
                // would stay attached for later tests.
                Translation.LanguageChangedEvent -= onChange;
            }

            Assert.Equal("sv", Translation.CurrentLanguage);
            Assert.Equal("sv", changedTo);
            Assert.Equal("Stäng", Translation.GetTranslation("Close"));
            Assert.Equal("Stäng", "Close".GetTranslation());
            // A key that is not in the table comes back unchanged.
            Assert.Equal("Not in the table", Translation.GetTranslation("Not in the table"));
            Assert.Equal("Empty", Translation.GetTranslation("Empty"));
        }

        [Fact]
        public void NullKeyGivesNullAndNonTextCaptionIsKept()
        {
            var header = new object();

            // The cast picks the string overload, which must return null for a null key.
            Assert.Null(Translation.GetTranslation((string)null));
            // A caption that is not a string is returned as the very same object.
            Assert.Same(header, Translation.GetTranslation(header));
        }

        [Fact]
        public async Task FailedLoadKeepsCurrentLanguageAndItsTexts()
        {
            var fake = new FakeServiceHandler(new Dictionary<string, (HttpStatusCode, string)>
            {
                [Gateway + "/Translations/v1/Translations/nb"] = (HttpStatusCode.OK, Texts("nb", "Close", "Lukk")),
                [Gateway + "/Translations/v1/Translations/de"] = (HttpStatusCode.Forbidden, ""),
                [Gateway + "/Translations/v1/Translations/fi"] = (HttpStatusCode.InternalServerError, "<html>error</html>"),
            });
            ITranslationHandler handler = Handler(fake);
            await handler.LoadTranslations("nb");

            // A 403 with an empty body and a 500 with an HTML body must both leave "nb" current
            // with its texts.
            await handler.LoadTranslations("de");
            await handler.LoadTranslations("fi");

            // Three requests show that both failed loads did reach the service, so the state was
            // kept because their answers were rejected.
            Assert.Equal(3, fake.Requested.Count);
            Assert.Equal("nb", Translation.CurrentLanguage);
            Assert.Equal("Lukk", Translation.GetTranslation("Close"));
        }

        [Fact]
        public async Task LanguagesAreReadFromTheService()
        {
            var fake = new FakeServiceHandler(new Dictionary<string, (HttpStatusCode, string)>
            {
                [Gateway + "/Translations/v1/Languages?onlyActive=true"] = (HttpStatusCode.OK,
                    "{\"success\":true,\"data\":[{\"name\":\"Dansk\",\"shortName\":\"da\",\"image\":\"AQID\"},{\"name\":\"English\",\"shortName\":\"en\",\"image\":null}]}"),
            });

            // Passing true must produce the query onlyActive=true, the only route this fake
            // answers.
            var response = await new LanguageService(new HttpClient(fake), Settings()).GetLanguages(true);

            Assert.True(response.Success);
            Assert.Equal(new[] { "da", "en" }, response.Data.ConvertAll(l => l.ShortName));
            Assert.Equal("Dansk", response.Data[0].Name);
            Assert.Equal(new byte[] { 1, 2, 3 }, response.Data[0].Image);
            Assert.Null(response.Data[1].Image);
        }

        [Fact]
        public void ContainerModuleGivesHandlerAndLanguageService()
        {
            var builder = new ContainerBuilder();
            // The services resolved below are built from an HttpClient and IConfiguration, so both
            // are registered before RegisterIoC adds the module's types.
            builder.RegisterInstance(new HttpClient(new FakeServiceHandler(new Dictionary<string, (HttpStatusCode, string)>())));
            builder.RegisterInstance(Settings()).As<IConfiguration>();
            new TranslationConfiguration().RegisterIoC(builder);

            using (IContainer container = builder.Build())
            {
                Assert.IsType<TranslationHandler>(container.Resolve<ITranslationHandler>());
                Assert.IsType<LanguageService>(container.Resolve<ILanguageService>());
            }
        }

        [Fact]
        public async Task AFormIsTranslatedFromItsKeysAgainAfterALanguageChange()
        {
            var fake = new FakeServiceHandler(new Dictionary<string, (HttpStatusCode, string)>
            {
                [Gateway + "/Translations/v1/Translations/da"] = (HttpStatusCode.OK, Texts("da", "Customer", "Kunde")),
                [Gateway + "/Translations/v1/Translations/sv"] = (HttpStatusCode.OK, Texts("sv", "Customer", "Kund")),
            });
            // The form and the label both start with the key as their text.
            var form = new System.Windows.Forms.Form { Text = "Customer" };
            var label = new System.Windows.Forms.Label { Text = "Customer" };
            form.Controls.Add(label);

            await Handler(fake).LoadTranslations("da");
            TranslationsWinForm.FormTranslations.TranslateForm(form);
            Assert.Equal(("Kunde", "Kunde"), (form.Text, label.Text));

            // After the switch both texts must read "Kund", which holds only if TranslateForm
            // translates from the original keys; the current text is already the Danish "Kunde".
            await Handler(fake).LoadTranslations("sv");
            TranslationsWinForm.FormTranslations.TranslateForm(form);
            Assert.Equal(("Kund", "Kund"), (form.Text, label.Text));
        }
    }
}
