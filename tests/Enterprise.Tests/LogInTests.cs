/*
 * Checks sign-in: the right credentials land on the company master, and a wrong password or blank
 * field stays on the log-in page with a message. Each listed page also sends a visitor who hasn't
 * signed in to log-in.
 */
using Xunit;

namespace Enterprise.Tests
{
    public class LogInTests
    {
        [Fact]
        public void SigningInWithTheRightPasswordOpensCompanyMaster()
        {
            Browser browser = Browser.SignIn();

            Assert.EndsWith("/CompanyMaster.aspx", browser.Address.AbsolutePath);
            Assert.Contains("<h2>Company Master</h2>", browser.Html);
        }

        [Fact]
        public void AWrongPasswordOrAnEmptyFieldIsRefused()
        {
            Browser browser = Browser.SignIn("ADMIN", "wrong");
            Assert.EndsWith("/LogIn.aspx", browser.Address.AbsolutePath);
            Assert.Equal("Invalid Employee Code or Password !", browser.Message());

            // A blank password gets its own message, distinct from the wrong-password one.
            browser.Click("btnLogIn", ("txtEmployeeCode", "ADMIN"), ("txtPassword", ""));
            Assert.Equal("Please Check Employee Code and Password !", browser.Message());
        }

        [Theory]
        [InlineData("CompanyMaster.aspx")]
        [InlineData("Master/CityMaster.aspx")]
        [InlineData("Master/QualificationMaster.aspx")]
        [InlineData("Master/FinancialYearMaster.aspx")]
        [InlineData("GSISNEW/Master/DepartmentMaster.aspx")]
        [InlineData("Master/UserSession.aspx")]
        public void APageOpenedWithoutSigningInSendsTheVisitorToLogIn(string page)
        {
            // A fresh Browser is used instead of Open or SignIn, so no sign-in happens before the
            // request.
            Browser browser = new Browser();
            browser.Get(page);

            Assert.EndsWith("/LogIn.aspx", browser.Address.AbsolutePath);
        }
    }
}
