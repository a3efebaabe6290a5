/*
 * Exercises the qualification master page. One test runs a qualification through add, view, edit,
 * cancel, paging, search, delete and export. The other checks that both code and name are required
 * and that a code can't be reused whatever its case. Each step depends on the page and data left
 * by the steps before it.
 */
using Xunit;

namespace Enterprise.Tests
{
    public class QualificationMasterTests
    {
        private const string Page = "Master/QualificationMaster.aspx";

        [Fact]
        public void AQualificationIsAddedSearchedViewedEditedExportedAndDeleted()
        {
            Browser browser = Browser.Open(Page);
            browser.Click("btnSave", ("txtQualificationCode", "mba"), ("txtQualificationName", "Master of Business"));
            Assert.Equal("Record added successfully !", browser.Message());
            // Code and name are stored upper-cased and a new record is active, shown as Yes. The
            // active check box isn't on the page in add mode.
            Assert.Contains(new[] { "MBA", "MASTER OF BUSINESS", "Yes" }, browser.GridRows());
            Assert.DoesNotContain("chkIsActive", browser.Html);

            browser.Link(browser.RowLink("MBA", "View"));
            Assert.True(browser.IsDisabled("txtQualificationCode"));
            Assert.True(browser.IsDisabled("chkIsActive"));
            Assert.Null(browser.Value("btnUpdate"));

            browser.Link(browser.RowLink("MBA", "Edit"));
            // Passing null for chkIsActive submits the form without the box ticked, which makes
            // the record inactive so it shows No.
            browser.Click("btnUpdate", ("txtQualificationName", "Master of Business Administration"), ("chkIsActive", null));
            Assert.Equal("Record updated successfully !", browser.Message());
            Assert.Contains(new[] { "MBA", "MASTER OF BUSINESS ADMINISTRATION", "No" }, browser.GridRows());

            browser.Link(browser.RowLink("MBA", "Edit"));
            browser.Click("btnCancel");
            Assert.Equal("", browser.Value("txtQualificationName"));
            Assert.Null(browser.Value("btnUpdate"));

            // The ten diplomas D10 to D19 push the MBA row off the first grid page, so it only
            // appears after the Page$2 postback.
            for (int i = 10; i < 20; i++)
            {
                browser.Click("btnSave", ("txtQualificationCode", "D" + i), ("txtQualificationName", "Diploma " + i));
            }
            Assert.DoesNotContain("MASTER OF BUSINESS", browser.Html);
            browser.Link("grdMasterView", "Page$2");
            Assert.Contains("MASTER OF BUSINESS", browser.Html);

            // The lower-case search 'mb' still finds the upper-cased MBA record.
            browser.Click("btnSearch", ("txtSearch", "mb"));
            Assert.Equal(2, browser.GridRows().Count);
            browser.Link(browser.RowLink("MBA", "Delete"));
            Assert.Equal("Record deleted successfully !", browser.Message());
            Assert.DoesNotContain("MASTER OF BUSINESS", browser.Html);

            // The export follows the 'd1' search, so the sheet holds the D10 to D19 diplomas.
            browser.Click("btnSearch", ("txtSearch", "d1"));
            browser.Link("lnkExport");
            Assert.Contains("QualificationMaster.xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<td>10</td><td>", browser.Html);
            Assert.Contains("DIPLOMA 19", browser.Html);
        }

        [Fact]
        public void AQualificationNeedsANameAndAnUnusedCode()
        {
            Browser browser = Browser.Open(Page);
            browser.Click("btnSave", ("txtQualificationCode", "BSC"), ("txtQualificationName", ""));
            Assert.Equal("Please Check Qualification Name !", browser.Message());
            browser.Click("btnSave", ("txtQualificationCode", ""), ("txtQualificationName", "Science"));
            Assert.Equal("Please Check Qualification Code !", browser.Message());
            browser.Click("btnSave", ("txtQualificationCode", "BSC"), ("txtQualificationName", "Science"));
            // 'bsc' clashes with the saved 'BSC' because codes are upper-cased before saving, so
            // the second save reports a duplicate key.
            browser.Click("btnSave", ("txtQualificationCode", "bsc"), ("txtQualificationName", "Science again"));
            Assert.Contains("duplicate key", browser.Message());
        }
    }
}
