/*
 * Drives the company master page through a signed-in Browser: a company is saved with an uploaded
 * logo, then viewed, edited, exported, paged and deleted; every check before a save is tried in
 * turn; and a non-administrator finds the name and logo locked. Company builds a valid form that
 * each case changes in part. Logo reads the image path the page renders.
 */
using System;
using Xunit;

namespace Enterprise.Tests
{
    public class CompanyMasterTests
    {
        /// <summary>
        /// The bytes uploaded as logo.png, and again as logo.gif to test the type check.
        /// </summary>
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        private static (string, string)[] Company(string name, params (string, string)[] changes)
        {
            // The GSTIN starts with 27, which the checks below show belongs to maharashtra. The
            // phone holds 12 digits with spaces, "-" and a leading "+", inside ValidatePhoneNo's 6
            // to 15.
            var fields = new System.Collections.Generic.List<(string, string)> { ("txtCompanyName", name), ("txtGSTNo", "27AAACS1234K1Z5"),
                ("txtRegistrationDate", "15/08/2019"), ("txtServiceTaxCategory", "Services"), ("txtPanNo", "AAACS1234K"), ("txtCINNo", "U12345MH2019PTC123456"),
                ("txtPincode", "400001"), ("txtCity", "mum"), ("txtState", "maharashtra"), ("txtMobile", "9876543210"), ("txtPhone", "+91 22-2345 6789") };
            // Browser.Fields applies changes in order, so a change added after the defaults
            // overrides the default of the same name.
            fields.AddRange(changes);
            return fields.ToArray();
        }

        private string Logo(Browser browser)
        {
            return System.Text.RegularExpressions.Regex.Match(browser.Html, "<img id=\"imgCompany\" src=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void ACompanyIsAddedWithALogoViewedEditedExportedAndDeleted()
        {
            Browser browser = Browser.Open("CompanyMaster.aspx");
            browser.Upload("btnSave", "imgUpload", "logo.png", Png, Company("Sunrise Traders"));
            Assert.Equal("Record added successfully !", browser.Message());
            // After the link columns the row runs from Company Name to Website. The blank cells
            // are the registration number, contact person, address, email and website, none of
            // which was typed.
            Assert.Contains(new[] { "SUNRISE TRADERS", "27AAACS1234K1Z5", "", "15/08/2019", "SERVICES", "AAACS1234K", "U12345MH2019PTC123456", "", "", "400001",
                "MUM - MUMBAI", "Maharashtra", "9876543210", "+91 22-2345 6789", "", "" }, browser.GridRows());
            // Cell 15 of the header row is Website, which fixes where the row ends.
            Assert.Equal("Website", browser.GridRows()[0][15]);

            browser.Link(browser.RowLink("SUNRISE TRADERS", "View"));
            Assert.True(browser.IsDisabled("txtGSTNo"));
            Assert.Null(browser.Value("btnUpdate"));
            string logo = Logo(browser);
            // The logo is saved under images/CompanyLogo. A browser that has not signed in fetches
            // it, and the test expects image/jpeg back for the uploaded PNG.
            Assert.StartsWith("images/CompanyLogo", logo);
            Browser image = new Browser();
            image.Get(logo);
            Assert.Equal("image/jpeg", image.Response.Content.Headers.ContentType.MediaType);

            browser.Link(browser.RowLink("SUNRISE TRADERS", "Edit"));
            Assert.Equal("MUM - MUMBAI", browser.Value("txtCity"));
            // No file is sent with the update, so the logo path must stay the same, as checked
            // below.
            browser.Click("btnUpdate", ("txtWebsite", "sunrise.example"), ("txtName", "Meera Shah"));
            Assert.Equal("Record added successfully !", browser.Message());
            browser.Link(browser.RowLink("SUNRISE TRADERS", "View"));
            Assert.Equal("SUNRISE.EXAMPLE", browser.Value("txtWebsite"));
            Assert.Equal("MEERA SHAH", browser.Value("txtName"));
            Assert.Equal(logo, Logo(browser));

            browser.Click("btnCancel");
            Assert.Equal("", browser.Value("txtCompanyName"));
            Assert.False(browser.IsDisabled("txtGSTNo"));

            // The export starts with SL# and keeps CompanyID, but leaves out the Company Logo
            // column that GetCompanyDetail returns.
            browser.Link("lnkExport");
            Assert.Contains("CompanyMaster.xls", browser.Response.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<th>SL#</th><th>CompanyID</th><th>Company Name</th>", browser.Html);
            Assert.Contains("SUNRISE TRADERS", browser.Html);
            Assert.DoesNotContain("Company Logo", browser.Html);

            browser = Browser.Open("CompanyMaster.aspx");
            // GetCompanyDetail orders by name, so ten Branch Company rows and the seeded company
            // push this company off page one. The test then deletes it from page 2.
            for (int i = 10; i < 20; i++)
            {
                browser.Click("btnSave", Company("Branch Company " + i));
            }
            Assert.DoesNotContain("SUNRISE TRADERS", browser.Html);
            browser.Link("grdMasterView", "Page$2");
            browser.Link(browser.RowLink("SUNRISE TRADERS", "Delete"));
            Assert.Equal("Record deleted successfully !", browser.Message());
            Assert.DoesNotContain("SUNRISE TRADERS", browser.Html);
        }

        [Fact]
        public void TheCompanyIsCheckedBeforeItIsSaved()
        {
            Browser browser = Browser.Open("CompanyMaster.aspx");
            (string Message, (string, string)[] Fields)[] cases =
            {
                ("Please Check  Company Name !", Company("")),
                ("Please Check GST !", Company("Checked Co", ("txtGSTNo", ""))),
                ("Please Check Pincode !", Company("Checked Co", ("txtPincode", "-400001"))),
                ("Please Check City !", Company("Checked Co", ("txtCity", ""))),
                ("Please Check State !", Company("Checked Co", ("txtState", ""))),
                ("Please Check  Phone No !", Company("Checked Co", ("txtPhone", "12-34"))),
                ("Please Check Mobile No !", Company("Checked Co", ("txtMobile", "98765"))),
                ("Please Check State Name !", Company("Checked Co", ("txtState", "Atlantis"))),
                ("GSTIN is not in the correct format !", Company("Checked Co", ("txtGSTNo", "27AAACS1234K1X5"))),
                ("GSTIN must be 15 characters long !", Company("Checked Co", ("txtGSTNo", "27AAACS1234K1Z"))),
                ("GSTIN does not belong to the selected state !", Company("Checked Co", ("txtGSTNo", "24AAACS1234K1Z5"))),
                ("Please Check City Name !", Company("Checked Co", ("txtCity", "XYZ - NOWHERE"))),
                ("Company Name already exists !", Company("ceasefire industries ltd")),
            };
            // One browser runs every case, so each click posts the form left by the last answer
            // with that case's fields typed over it. The case order follows the page's checks: an
            // empty GSTIN fails before its length is tested. "12-34" holds 4 digits, "98765" holds
            // 5 instead of 10, and "1X5" breaks the pattern's fixed Z.
            foreach (var check in cases)
            {
                browser.Click("btnSave", check.Fields);
                Assert.Equal(check.Message, browser.Message());
            }

            // The bytes are the same as the upload that was accepted, so the rejection follows the
            // file name alone, and no company is saved.
            browser.Upload("btnSave", "imgUpload", "logo.gif", Png, Company("Checked Co"));
            Assert.Equal("Ony JPG/JPEG/PNG allowed !", browser.Message());
            Assert.DoesNotContain("CHECKED CO", browser.Html);
        }

        [Fact]
        public void AnOrdinaryEmployeeCannotChangeTheCompanyNameOrLogo()
        {
            // E001 is an ordinary employee in the seeded data, and only the name and logo inputs
            // are disabled for them.
            Browser browser = Browser.Open("CompanyMaster.aspx", "E001", "e001pass");
            Assert.True(browser.IsDisabled("txtCompanyName"));
            Assert.True(browser.IsDisabled("imgUpload"));
            Assert.False(browser.IsDisabled("txtGSTNo"));
        }
    }
}
