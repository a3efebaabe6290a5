/*
 * Drives the department master page through a signed-in Browser. A department is added with a head
 * picked by employee code; the head's email is looked up; the department is viewed, edited, paged,
 * searched, deleted and exported. A second test checks the two required fields.
 */
using Xunit;

namespace Enterprise.Tests
{
    public class DepartmentMasterTests
    {
        private const string Page = "GSISNEW/Master/DepartmentMaster.aspx";

        [Fact]
        public void ADepartmentIsAddedWithAHeadSearchedViewedEditedExportedAndDeleted()
        {
            Browser browser = Browser.Open(Page);
            // The head, typed as e001, is stored and listed in the CODE - NAME form that
            // GetDepartmentMaster builds. The add form has no active box, yet the row shows Yes.
            browser.Click("btnSave", ("txtDepartmentName", "Accounts"), ("txtShortName", "acc"), ("txtDepartmentHead", "e001"), ("txtDepartmentHeadEMail", "accounts@ceasefire.example"));
            Assert.Equal("Record added successfully !", browser.Message());
            Assert.Contains(new[] { "ACCOUNTS", "ACC", "E001 - RAVI KUMAR", "accounts@ceasefire.example", "Yes" }, browser.GridRows());
            Assert.DoesNotContain("chkIsActive", browser.Html);

            // btnDepartment looks up the head typed as CODE - NAME and fills in that employee's
            // office email.
            browser.Click("btnDepartment", ("txtDepartmentHead", "E002 - ANITA SHARMA"));
            Assert.Equal("anita@ceasefire.example", browser.Value("txtDepartmentHeadEMail"));
            browser.Click("btnCancel");

            // Cancel cleared the form, so View refills it from the saved row, where the head is
            // still the first one.
            browser.Link(browser.RowLink("ACCOUNTS", "View"));
            Assert.Equal("E001 - RAVI KUMAR", browser.Value("txtDepartmentHead"));
            Assert.True(browser.IsDisabled("txtDepartmentName"));
            Assert.True(browser.IsDisabled("chkIsActive"));
            Assert.Null(browser.Value("btnUpdate"));

            browser.Link(browser.RowLink("ACCOUNTS", "Edit"));
            // Null unticks the active box, so the row turns No.
            browser.Click("btnUpdate", ("txtDepartmentHead", "E002 - ANITA SHARMA"), ("txtDepartmentHeadEMail", "anita.accounts@ceasefire.example"), ("chkIsActive", null));
            Assert.Equal("Record updated successfully !", browser.Message());
            Assert.Contains(new[] { "ACCOUNTS", "ACC", "E002 - ANITA SHARMA", "anita.accounts@ceasefire.example", "No" }, browser.GridRows());

            // ABROAD DESK sorts before ACCOUNTS, so ten such rows push ACCOUNTS to page 2.
            for (int i = 10; i < 20; i++)
            {
                browser.Click("btnSave", ("txtDepartmentName", "Abroad Desk " + i), ("txtShortName", "AB" + i));
            }
            Assert.DoesNotContain("ACCOUNTS", browser.Html);
            browser.Link("grdMasterView", "Page$2");
            Assert.Contains("ACCOUNTS", browser.Html);

            // The header plus ACCOUNTS, and its Delete link still works on the filtered grid.
            browser.Click("btnSearch", ("txtSearch", "acc"));
            Assert.Equal(2, browser.GridRows().Count);
            browser.Link(browser.RowLink("ACCOUNTS", "Delete"));
            Assert.Equal("Record deleted successfully !", browser.Message());
            Assert.DoesNotContain("ACCOUNTS", browser.Html);

            browser.Click("btnSearch", ("txtSearch", "ab1"));
            // The export follows the ab1 search, which all ten new rows match, so the serial
            // numbers reach 10.
            browser.Link("lnkExport");
            Assert.Contains("DepartmentMaster.xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<td>10</td><td>", browser.Html);
            Assert.Contains("ABROAD DESK 19", browser.Html);
        }

        [Fact]
        public void ADepartmentNeedsANameAndAShortName()
        {
            Browser browser = Browser.Open(Page);
            // Each required field left empty gets its own message, and the name is checked before
            // the short name.
            browser.Click("btnSave", ("txtDepartmentName", ""), ("txtShortName", "HR"));
            Assert.Equal("Please Check Department Name !", browser.Message());
            browser.Click("btnSave", ("txtDepartmentName", "Human Resources"), ("txtShortName", ""));
            Assert.Equal("Please Check Short Name !", browser.Message());
        }
    }
}
