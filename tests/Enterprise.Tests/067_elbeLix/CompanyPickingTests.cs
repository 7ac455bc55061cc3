/*
 * Tests of elbeLix company picking. They cover the text a Company shows and a Lucene index built
 * in a temporary directory. They also check RadCompanyCombo selection by item and by key through
 * its CompanySearchControl, and RibbonCompanyComboBox rebinding when the company list is
 * refreshed. Each test builds its own objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using elbeLix;
using Xunit;

namespace Enterprise.Tests.ElbeLix
{
    public class CompanyPickingTests
    {
        [Fact]
        public void CompanyShowsNameAndIdMarksInactiveAndBlankEntryIsEmpty()
        {
            // The format is "Name : Id"; passing false as the third argument appends " *".
            Assert.Equal("Acme : 5", new Company(5, "Acme").ToString());
            Assert.Equal("Acme : 5 *", new Company(5, "Acme", false).ToString());
            // Id -1 with a blank name shows as an empty string.
            Assert.Equal(string.Empty, new Company(-1, " ").ToString());
        }

        [Fact]
        public void LuceneSearchFindsNamesWrittenWithOrWithoutPunctuation()
        {
            // A fresh Guid per run keeps each run's index separate; the finally deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "elbelix-lucene-" + Guid.NewGuid().ToString("N"));
            var companies = new List<Company> { new Company(1, "Nord-Tele A/S"), new Company(2, "Beta Foods"), new Company(3, "Nordic Systems") };
            try
            {
                LuceneCompanySearch.BootStrap(companies, dir, 10);

                // "nordtele" has to match "Nord-Tele A/S" despite the hyphen; only the first hit
                // is checked, while "beta" must give exactly company 2.
                var joined = LuceneCompanySearch.Current.Search("nordtele");
                var byWord = LuceneCompanySearch.Current.Search("beta");

                Assert.Equal(1, joined.First().Id);
                Assert.Equal(new[] { 2 }, byWord.Select(c => c.Id).ToArray());
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void CompanyComboShowsTheCompanyAssignedAsSelectedItem()
        {
            using (var combo = new RadCompanyCombo())
            {
                var acme = new Company(5, "Acme");
                combo.SelectedItem = acme;

                Assert.Same(acme, combo.SelectedItem);
                Assert.Equal("Acme : 5", combo.Text);
            }
        }

        [Fact]
        public void CompanyComboSelectsTheCompanyOfTheKeyAssignedAsSelectedValue()
        {
            using (var combo = new RadCompanyCombo())
            {
                var beta = new Company(6, "Beta");
                // SelectedValue 6 is resolved against this control's Companies list; customcombo
                // links the control back to the combo.
                combo.DropDownControl = new CompanySearchControl { Companies = new List<Company> { new Company(5, "Acme"), beta }, customcombo = combo };
                combo.SelectedValue = 6;

                Assert.Same(beta, combo.SelectedItem);
                Assert.Equal("Beta : 6", combo.Text);
                Assert.Equal(6, combo.SelectedValue);
            }
        }

        [Fact]
        public void RibbonComboRebindsToTheRefreshedCompanyOrClearsWhenItIsGone()
        {
            var combo = new RibbonCompanyComboBox();
            combo.SetSelectedItemRaw(new Company(5, "Acme"));

            var renamed = new Company(5, "Acme Holding");
            // The refreshed list holds a new instance with the same id 5, and the combo switches
            // to it and shows the new name.
            combo.OnCompanyRefreshed(new List<Company> { new Company(6, "Beta"), renamed });
            Assert.Same(renamed, combo.SelectedItem);
            Assert.Equal("Acme Holding : 5", combo.Text);

            // With id 5 gone from the list, the selection is cleared.
            combo.OnCompanyRefreshed(new List<Company> { new Company(6, "Beta") });
            Assert.Null(combo.SelectedItem);
            Assert.Equal(140, combo.Size.Width);
        }
    }
}
