/*
 * Drives the financial-year master page end to end through the Browser helper: one test takes a
 * start year through add, view, edit, cancel, paging, search, delete and export, and the other
 * checks the unchosen-year and duplicate-year messages. Each step works on the page and data the
 * step before it left behind, so the steps can't be reordered freely.
 */
using Xunit;

namespace Enterprise.Tests
{
    public class FinancialYearMasterTests
    {
        private const string Page = "Master/FinancialYearMaster.aspx";

        [Fact]
        public void AYearIsAddedSearchedViewedEditedExportedAndDeleted()
        {
            Browser browser = Browser.Open(Page);
            browser.Click("btnSave", ("ddlStartYear", "2024"));
            Assert.Equal("Record added successfully !", browser.Message());
            // The grid lists the year after the chosen start year as the end year, so saving 2024
            // gives the row 2024, 2025.
            Assert.Contains(new[] { "2024", "2025" }, browser.GridRows());

            browser.Link(browser.RowLink("2024", "View"));
            Assert.Equal("2024", browser.Value("ddlStartYear"));
            // View mode shows the record read-only: the drop-down is disabled and no update button
            // is rendered.
            Assert.Matches("<select[^>]*disabled", browser.Html);
            Assert.Null(browser.Value("btnUpdate"));

            browser.Link(browser.RowLink("2024", "Edit"));
            browser.Click("btnUpdate", ("ddlStartYear", "2027"));
            Assert.Equal("Record updated successfully !", browser.Message());
            Assert.Contains(new[] { "2027", "2028" }, browser.GridRows());
            Assert.DoesNotContain(new[] { "2024", "2025" }, browser.GridRows());

            browser.Link(browser.RowLink("2027", "Edit"));
            browser.Click("btnCancel");
            Assert.Equal("--Select--", browser.Value("ddlStartYear"));
            Assert.Null(browser.Value("btnUpdate"));

            // Adds the ten years 2015 to 2024. 2024 is free again because the earlier update moved
            // that record to 2027, so eleven years now exist and the 2027 row is expected on the
            // second grid page.
            for (int year = 2015; year < 2025; year++)
            {
                browser.Click("btnSave", ("ddlStartYear", year.ToString()));
            }
            Assert.DoesNotContain(new[] { "2027", "2028" }, browser.GridRows());
            browser.Link("grdMasterView", "Page$2");
            Assert.Contains(new[] { "2027", "2028" }, browser.GridRows());

            browser.Click("btnSearch", ("txtSearch", "2027"));
            browser.Link(browser.RowLink("2027", "Delete"));
            Assert.Equal("Record deleted successfully !", browser.Message());
            Assert.DoesNotContain(new[] { "2027", "2028" }, browser.GridRows());

            // The export follows the current search. '201' keeps 2015 to 2019 and drops 2024, so
            // the sheet holds the 2019, 2020 row and no 2024.
            browser.Click("btnSearch", ("txtSearch", "201"));
            browser.Link("lnkExport");
            Assert.Contains("FinancialYearMaster.xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<td>2019</td><td>2020</td>", browser.Html);
            Assert.DoesNotContain("2024", browser.Html);
        }

        [Fact]
        public void AYearMustBeChosenAndNotTaken()
        {
            Browser browser = Browser.Open(Page);
            browser.Click("btnSave", ("ddlStartYear", "--Select--"));
            Assert.Equal("Please Check Start Year !", browser.Message());
            browser.Click("btnSave", ("ddlStartYear", "2030"));
            browser.Click("btnSave", ("ddlStartYear", "2030"));
            // Saving a year that already exists returns an error whose text contains 'duplicate
            // key'.
            Assert.Contains("duplicate key", browser.Message());
        }
    }
}
