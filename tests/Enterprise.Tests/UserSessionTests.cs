/*
 * Tests the user-session page for the signed-in office: listing, narrowing by employee code,
 * killing and exporting its active sessions. It then checks that another office lists none and
 * that the advance payout page opens.
 */
using Xunit;

namespace Enterprise.Tests
{
    public class UserSessionTests
    {
        [Fact]
        public void TheAdminListsNarrowsKillsAndExportsTheOfficesActiveSessions()
        {
            // Signing in as E002 creates the active session that the list is then expected to show
            // next to the ADMIN one.
            Browser.SignIn("E002", "e002pass");
            Browser browser = Browser.Open("Master/UserSession.aspx");
            Assert.Equal("HO - HEAD OFFICE", browser.Value("txtOfficeName"));
            // Rows from GridRows(1) are read by column: index 1 is the employee code and index 2
            // the name. The length check skips shorter rows.
            Assert.Contains(browser.GridRows(1), row => row.Length > 2 && row[1] == "E002" && row[2] == "ANITA SHARMA");
            Assert.Contains(browser.GridRows(1), row => row.Length > 2 && row[1] == "ADMIN");

            browser.Click("btnSearch", ("txtUserName", "E002"));
            Assert.Equal(2, browser.GridRows(1).Count);

            browser.Link(browser.RowLink("E002", "Kill"));
            Assert.Equal("Session kill successfully !", browser.Message());
            Assert.DoesNotContain("ANITA SHARMA", browser.Html);

            browser.Click("btnSearch", ("txtUserName", ""));
            browser.Link("lnkExport");
            Assert.Contains("UserSession.xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<th>SL#</th><th>SessionID</th><th>Employee Code</th>", browser.Html);
            Assert.Contains("<td>ADMIN</td>", browser.Html);
        }

        [Fact]
        public void AnotherOfficeHasNoActiveSessions()
        {
            Browser browser = Browser.Open("Master/UserSession.aspx");
            browser.Click("btnSearch", ("txtOfficeName", "BR - BRANCH"));
            Assert.Empty(browser.GridRows(1));
            // With no sessions listed, the export link isn't rendered.
            Assert.Null(browser.Value("lnkExport"));
        }

        [Fact]
        public void AdvancePayoutOpens()
        {
            Browser browser = Browser.Open("Transaction/AdvancePayout.aspx");
            Assert.True(browser.Response.IsSuccessStatusCode);
            Assert.Contains("<h2>Advance Payout</h2>", browser.Html);
        }
    }
}
