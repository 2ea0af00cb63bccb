/*
 * Drives the Unit Master page end to end. Browser posts the page's forms and reads the returned
 * HTML, and each test checks both the rendered grid and the rows Database reads back from MariaDB.
 * xUnit builds a new instance for each test, so the constructor empties both tables before every
 * test. Units get increasing ids in insertion order, which is the order Database.Units returns
 * them.
 */
namespace UnitMaster.Tests;

/// <summary>Each job of the Unit Master page, through the site as it is served; every test starts from empty tables.</summary>
public class UnitMasterTests
{
    private readonly Browser browser = new();

    public UnitMasterTests() => Database.Clear();

    [Fact]
    public async Task WithoutSignInThePageSendsToTheSignInPage()
    {
        await browser.Get("MasterForms/UnitMaster.aspx");

        // HttpClient follows the redirect, so Url is the final page's address.
        Assert.EndsWith("/frmLogin.aspx", browser.Url.AbsolutePath);
    }

    [Fact]
    public async Task AfterSignInThePageListsTheUnits()
    {
        Database.AddUnit("kg", "Kilogram");
        Database.AddUnit("ltr", "Litre");

        await browser.SignIn();

        Assert.EndsWith("/MasterForms/UnitMaster.aspx", browser.Url.AbsolutePath);
        // The grid lists the units in insertion order, kg then ltr.
        Assert.Equal(["kg", "ltr"], browser.Units().Select(u => u.Name));
        Assert.Contains("<td>Kilogram</td>", browser.Html);
    }

    [Fact]
    public async Task AddSavesTheUnitAndShowsIt()
    {
        await browser.SignIn();
        // Without scripts, opening the popup takes a server round trip, and Shows then finds its
        // panel rendered with display:block.
        await browser.Post(new() { ["btnAddUnit"] = "Add" });
        Assert.True(browser.Shows("pnlNewUnit"));

        // The popup's fields are posted together with the Save button, as a browser would submit
        // the open form.
        await browser.Post(new() { ["txtUnit"] = "box", ["txtDescription"] = "Box of ten", ["btnSaveUnit"] = "Save" });

        Assert.Equal("Unit Information Saved Successfully.", browser.Alert());
        Assert.False(browser.Shows("pnlNewUnit"));
        Assert.Equal(["box"], browser.Units().Select(u => u.Name));
        Assert.Equal(["box|Box of ten"], Database.Units());
    }

    [Fact]
    public async Task CancelClosesThePopupAndSavesNothing()
    {
        await browser.SignIn();
        await browser.Post(new() { ["btnAddUnit"] = "Add" });

        // The Cancel button is posted as a server click, and the typed values must not reach the
        // table.
        await browser.Post(new() { ["txtUnit"] = "box", ["txtDescription"] = "Box", ["btnCancel"] = "Cancel" });

        Assert.False(browser.Shows("pnlNewUnit"));
        Assert.Empty(Database.Units());
    }

    [Fact]
    public async Task ViewFillsThePopupAndUpdateSavesTheChange()
    {
        Database.AddUnit("kg", "Kilogram");
        Database.AddUnit("mtr", "Metre");
        await browser.SignIn();

        // The link's postback target is read from the grid, so the test does not depend on which
        // row index the server gives mtr.
        await browser.PostBack(browser.Target("mtr"));

        Assert.True(browser.Shows("pnlUpdateUnit"));
        Assert.Equal("mtr", browser.TextArea("txtUpdateUnit"));
        Assert.Equal("Metre", browser.TextArea("txtUpdateDesc"));

        await browser.Post(new() { ["txtUpdateUnit"] = "m", ["txtUpdateDesc"] = "Meter", ["btnUpdateUnit"] = "Update" });

        Assert.Equal("Record Updated Successfully.", browser.Alert());
        Assert.False(browser.Shows("pnlUpdateUnit"));
        Assert.Equal(["kg", "m"], browser.Units().Select(u => u.Name));
        Assert.Equal(["kg|Kilogram", "m|Meter"], Database.Units());
    }

    [Fact]
    public async Task DeleteRemovesTheCheckedUnits()
    {
        Database.AddUnit("kg");
        Database.AddUnit("ltr");
        Database.AddUnit("mtr");
        await browser.SignIn();

        await browser.Delete("kg", "mtr");

        Assert.Equal("Record Deleted Successfully.", browser.Alert());
        Assert.Equal(["ltr"], browser.Units().Select(u => u.Name));
        // AddUnit's default empty description is stored, which is why the remaining row reads
        // "ltr|".
        Assert.Equal(["ltr|"], Database.Units());
    }

    [Fact]
    public async Task AColumnHeaderSortsByItAndAgainTheOtherWay()
    {
        Database.AddUnit("ltr");
        Database.AddUnit("mtr");
        Database.AddUnit("kg");
        await browser.SignIn();

        // Inserted as ltr, mtr, kg. The first header click gives mtr, ltr, kg, and the second
        // click reverses it to kg, ltr, mtr.
        await browser.PostBack("gdvUnits", "Sort$UnitNm");
        Assert.Equal(["mtr", "ltr", "kg"], browser.Units().Select(u => u.Name));

        await browser.PostBack("gdvUnits", "Sort$UnitNm");
        Assert.Equal(["kg", "ltr", "mtr"], browser.Units().Select(u => u.Name));
    }

    [Fact]
    public async Task ThePagerMovesToTheNextPage()
    {
        // This adds eleven units, u10 to u20. The first page shows ten of them, and page 2 holds
        // only u20.
        for (int i = 10; i <= 20; i++)
        {
            Database.AddUnit("u" + i);
        }
        await browser.SignIn();
        Assert.Equal(10, browser.Units().Count);

        await browser.PostBack("gdvUnits", "Page$2");

        Assert.Equal(["u20"], browser.Units().Select(u => u.Name));
    }

    [Fact]
    public async Task ANameThatExistsOrADescriptionTooLongIsRefusedOnAddAndOnUpdate()
    {
        Database.AddUnit("kg", "Kilogram");
        Database.AddUnit("ltr", "Litre");
        await browser.SignIn();

        await browser.Post(new() { ["btnAddUnit"] = "Add" });
        await browser.Post(new() { ["txtUnit"] = "kg", ["txtDescription"] = "Again", ["btnSaveUnit"] = "Save" });
        Assert.Equal("Unit Already Exist!", browser.Alert());
        // The test expects a 501-character description to get the not-saved alert.
        await browser.Post(new() { ["txtUnit"] = "box", ["txtDescription"] = new string('x', 501), ["btnSaveUnit"] = "Save" });
        Assert.Equal("Unit Information Not Saved.", browser.Alert());

        await browser.PostBack(browser.Target("ltr"));
        await browser.Post(new() { ["txtUpdateUnit"] = "l", ["txtUpdateDesc"] = new string('x', 501), ["btnUpdateUnit"] = "Update" });
        Assert.Equal("Record Not Updated.", browser.Alert());
        // Renaming ltr to kg collides with the existing kg and gets the same alert as on add.
        await browser.Post(new() { ["txtUpdateUnit"] = "kg", ["txtUpdateDesc"] = "Changed", ["btnUpdateUnit"] = "Update" });
        Assert.Equal("Unit Already Exist!", browser.Alert());

        // None of the four refused attempts changed a row.
        Assert.Equal(["kg|Kilogram", "ltr|Litre"], Database.Units());
        // The test expects the site to hold a single connection after the refused saves and
        // updates.
        Assert.Equal(1, Database.SiteConnections());
    }

    [Fact]
    public async Task AUnitInUseStaysWhileTheOtherCheckedOneIsDeleted()
    {
        Database.AddUnit("kg");
        // The item row references ltr, which marks that unit as in use.
        Database.AddItem(Database.AddUnit("ltr"));
        await browser.SignIn();

        await browser.Delete("kg", "ltr");

        // kg is deleted, and the alert names only ltr, which stays in both the grid and the table.
        Assert.Equal("Cannot Delete ltr Because It is in used", browser.Alert());
        Assert.Equal(["ltr"], browser.Units().Select(u => u.Name));
        Assert.Equal(["ltr|"], Database.Units());
    }
}
