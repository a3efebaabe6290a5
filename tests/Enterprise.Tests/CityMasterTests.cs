/*
 * Drives the city master page through a signed-in Browser: a city is added, searched, exported,
 * viewed, edited, cancelled and deleted; the list is paged; the checks before a save are tried;
 * and a row already deleted by another session is deleted again. The tests rely on seeded data:
 * the states used here and a city coded MUM named MUMBAI.
 */
using Xunit;

namespace Enterprise.Tests
{
    public class CityMasterTests
    {
        private const string Page = "Master/CityMaster.aspx";

        [Fact]
        public void ACityIsAddedSearchedViewedEditedExportedAndDeleted()
        {
            Browser browser = Browser.Open(Page);
            // Lower-case input comes back as Gujarat, AMD and AHMEDABAD, so the state is matched
            // to its stored name and the code and name are upper-cased. The cells end with the
            // metro flag and then the active flag.
            browser.Click("btnSave", ("txtState", "gujarat"), ("txtCityCode", "amd"), ("txtCityName", "Ahmedabad"), ("chkMetroCity", "on"));
            Assert.Equal("Record added successfully !", browser.Message());
            Assert.Contains(new[] { "Gujarat", "AMD", "AHMEDABAD", "Yes", "Yes" }, browser.GridRows());

            browser.Click("btnSearch", ("txtSearch", "ahm"));
            // The header plus a single row: the search leaves only the new city.
            Assert.Equal(2, browser.GridRows().Count);
            // The export follows the search, so MUMBAI is missing from it. The export's first
            // header is SL#, which GetCityDetail does not return.
            browser.Link("lnkExport");
            Assert.Equal("application/vnd.ms-excel", browser.Response.Content.Headers.ContentType.MediaType);
            Assert.Contains("CityMaster.xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<th>SL#</th>", browser.Html);
            Assert.Contains("AHMEDABAD", browser.Html);
            Assert.DoesNotContain("MUMBAI", browser.Html);

            // A fresh sign-in reopens the page, so the search no longer filters the grid.
            browser = Browser.Open(Page);
            browser.Link(browser.RowLink("AMD", "View"));
            Assert.Equal("AHMEDABAD", browser.Value("txtCityName"));
            Assert.True(browser.IsDisabled("txtCityName"));
            // Value returns null when the page renders no such field, so View offers no Update
            // button.
            Assert.Null(browser.Value("btnUpdate"));

            browser.Link(browser.RowLink("AMD", "Edit"));
            Assert.False(browser.IsDisabled("txtCityName"));
            // Passing null leaves a box out of the post, as a browser does for an unticked box, so
            // both flags turn No.
            browser.Click("btnUpdate", ("txtCityName", "Amdavad"), ("chkIsActive", null), ("chkMetroCity", null));
            Assert.Equal("Record updated successfully !", browser.Message());
            Assert.Contains(new[] { "Gujarat", "AMD", "AMDAVAD", "No", "No" }, browser.GridRows());

            browser.Link(browser.RowLink("AMD", "Edit"));
            browser.Click("btnCancel");
            Assert.Equal("", browser.Value("txtCityCode"));
            Assert.NotNull(browser.Value("btnSave"));
            Assert.Null(browser.Value("btnUpdate"));

            // The Delete link carries the record's id, which RecordGridView passes to RowCommand
            // before it raises RowDeleting.
            browser.Link(browser.RowLink("AMD", "Delete"));
            Assert.Equal("Record deleted successfully !", browser.Message());
            Assert.DoesNotContain("AMDAVAD", browser.Html);
        }

        [Fact]
        public void TheListPagesTenCitiesAtATime()
        {
            // GetCityDetail orders by city name, so the ten KERALA TOWN rows sort before MUMBAI
            // and fill the first page of ten.
            Browser browser = Browser.Open(Page);
            for (int i = 10; i < 20; i++)
            {
                browser.Click("btnSave", ("txtState", "Kerala"), ("txtCityCode", "K" + i), ("txtCityName", "Kerala Town " + i));
            }
            Assert.Contains("KERALA TOWN 19", browser.Html);
            Assert.DoesNotContain("MUMBAI", browser.Html);

            // Page$2 is the argument a GridView pager link posts to show page 2.
            browser.Link("grdMasterView", "Page$2");
            Assert.Contains("MUMBAI", browser.Html);
            Assert.DoesNotContain("KERALA TOWN 19", browser.Html);
        }

        [Fact]
        public void ACityNeedsAKnownStateACodeAndANameAndAnUnusedCode()
        {
            Browser browser = Browser.Open(Page);
            // Each save spoils one value and expects that case's message, matched exactly, spacing
            // and case included. An unknown state gets different wording from an empty one, and
            // reusing MUM brings back the database's duplicate key text.
            browser.Click("btnSave", ("txtState", ""), ("txtCityCode", "X1"), ("txtCityName", "X"));
            Assert.Equal("Please Check  state name !", browser.Message());
            browser.Click("btnSave", ("txtState", "Goa"), ("txtCityCode", ""), ("txtCityName", "X"));
            Assert.Equal("Please Check  city code !", browser.Message());
            browser.Click("btnSave", ("txtState", "Goa"), ("txtCityCode", "X1"), ("txtCityName", ""));
            Assert.Equal("Please check city name !", browser.Message());
            browser.Click("btnSave", ("txtState", "Atlantis"), ("txtCityCode", "X1"), ("txtCityName", "X"));
            Assert.Equal("Please check state name !", browser.Message());
            browser.Click("btnSave", ("txtState", "Goa"), ("txtCityCode", "mum"), ("txtCityName", "X"));
            Assert.Contains("duplicate key", browser.Message());
        }

        [Fact]
        public void DeletingACityThatIsGoneAlreadyAsksForTheAdministrator()
        {
            // Both browsers list the city, so the second keeps a Delete link for a record the
            // first has already removed.
            Browser first = Browser.Open(Page);
            first.Click("btnSave", ("txtState", "Punjab"), ("txtCityCode", "ASR"), ("txtCityName", "Amritsar"));
            Browser second = Browser.Open(Page);
            first.Link(first.RowLink("ASR", "Delete"));

            second.Link(second.RowLink("ASR", "Delete"));
            Assert.Equal("Please contact to administrator !", second.Message());
        }
    }
}
