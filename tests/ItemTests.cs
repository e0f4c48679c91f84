/*
 * Drives the admin item pages end to end. Each test opens a page through the shared site fixture
 * and posts its form with the page's hidden fields. It then checks both the reply text and the
 * CYNONIA_Item row with direct SQL. All tests here share one running site and database through the
 * "site" collection, so rows they add stay for later tests. For that reason the refusal tests
 * compare row counts before and after rather than expecting an empty table.
 */
using Xunit;

// PC items (Manage/Setting/NewItem.aspx) and 3G items (Manage/Setting/Item3G.aspx)
[Collection("site")]
public class ItemTests
{
    /// <summary>
    /// Each constant serves twice: as the page fetched for its hidden fields and as the base of the
    /// Action query string that the form is posted to.
    /// </summary>
    private const string NewItem = "/Manage/Setting/NewItem.aspx", Item3G = "/Manage/Setting/Item3G.aspx";
    private readonly SiteFixture site;
    public ItemTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// Each row gives the Action, the name field and choice field that form posts, the chosen
    /// value, then the expected ClassType, ClassId, ShowId and sitemap link. For example, the
    /// Art_Add_List row expects the stored string "1|3|3|1" and a link to article-3.html. The
    /// Url_Add row expects ClassId and ShowId 0 and the address itself as the link.
    /// </summary>
    [Theory]
    [InlineData("Art_Add_List", "ItemName", "ckbl", "3", 1, 3, 3, "article-3.html")]
    [InlineData("Art_Add_Type", "ItemName", "ckb1", "2", 1, 2, 0, "articles-2.html")]
    [InlineData("Pro_Add_Seach", "ItemName_Pro", "ckb_Pros", "2", 2, 5, 2, "Show_PC.aspx?Id=2")]
    [InlineData("Pro_Add_Type", "ItemName_Pro", "ckb1_Pro", "4", 2, 4, 0, "products-4.html")]
    [InlineData("Down_Add", "txt_Down", "ckb_Down", "6", 3, 6, 0, "downloads-6.html")]
    [InlineData("Url_Add", "txt_URL", "OutLinkUrl", "http://help.example/", 4, 0, 0, "http://help.example/")]
    public void PcItemIsAddedFromItsFormAndLinkedOnPcPages(string action, string nameField, string choice, string value, int classType, int classId, int showId, string link)
    {
        // The name is built from the action so each row's item is distinct and can be found again
        // by ItemName.
        string name = "PC栏目" + action;
        Assert.Contains("栏目添加成功", site.Submit(site.Admin(), NewItem, NewItem + "?Action=" + action, null, null, (nameField, name), (choice, value)));
        // SQLite's || concatenation packs four columns into one string so a single Scalar call
        // checks them all; the trailing 1 is the SiteType of a PC item.
        Assert.Equal($"{classType}|{classId}|{showId}|1", site.Scalar($"SELECT ClassType||'|'||ClassId||'|'||ShowId||'|'||SiteType FROM CYNONIA_Item WHERE ItemName='{name}'"));
        // The sitemap is fetched with an anonymous client, so the link must be visible to a
        // visitor who is not logged in.
        Assert.Contains($"<a href=\"{link}\">{name}</a>", site.Get(site.Client(), "/SiteMap_PC.aspx"));
    }

    [Fact]
    public void SearchShowsMatchingArticlesInItsTab()
    {
        // The returned page must list only matching articles as ckbs checkboxes, and must both
        // define and call func_Art_Seach.
        string page = site.Submit(site.Admin(), NewItem, NewItem + "?Action=Art_Seach", null, null, ("txt_seach", "展会"));
        Assert.Contains("name=\"ckbs\" />行业展会邀请函", page);
        Assert.DoesNotContain("name=\"ckbs\" />企业文化", page);
        Assert.Contains("func_Art_Seach();", page);
        Assert.Contains("function func_Art_Seach()", page);
    }

    [Fact]
    public void ItemIsRenamedReorderedAndDeleted()
    {
        // The row is inserted directly with only a name and SiteType 1, and max(Id) then finds it;
        // this relies on tests in one xUnit collection running one after another.
        site.Scalar("INSERT INTO CYNONIA_Item (ItemName, SiteType) VALUES ('待改栏目', 1)");
        long id = (long)site.Scalar("SELECT max(Id) FROM CYNONIA_Item");
        HttpClient admin = site.Admin();
        // The list renders one text box per item, named after its Id, and the Save post must use
        // those names.
        Assert.Contains("name=\"txt_ItemName_" + id + "\"", site.Get(admin, NewItem));
        Assert.Contains("保存成功", site.Submit(admin, NewItem, NewItem + "?Action=Save&Id=" + id, null, null, ("txt_ItemName_" + id, "已改栏目"), ("txt_Orders_" + id, "9")));
        Assert.Equal("已改栏目|9", site.Scalar($"SELECT ItemName||'|'||Orders FROM CYNONIA_Item WHERE Id={id}"));
        Assert.Contains("删除成功", site.Submit(admin, NewItem, NewItem + "?Action=Del&Id=" + id, null, null));
        // ExecuteScalar yields null when the query returns no row, which is how the deletion is
        // confirmed.
        Assert.Null(site.Scalar($"SELECT Id FROM CYNONIA_Item WHERE Id={id}"));
    }

    [Fact]
    public void MobileItemIsAddedWithItsIcon()
    {
        // These are the same picture bytes that Submit uploads, so the saved icon can be compared
        // byte for byte.
        byte[] icon = File.ReadAllBytes(Path.Combine(site.Site, "uploads", "TemplateICO", "index.jpg"));
        Assert.Contains("栏目添加成功", site.Submit(site.Admin(), Item3G, Item3G + "?Action=Url_Add", "Pic_URL", "icon.jpg", ("txt_URL", "3G帮助"), ("OutLinkUrl", "http://help.example/")));
        long id = (long)site.Scalar("SELECT Id FROM CYNONIA_Item WHERE ItemName='3G帮助' AND SiteType=2 AND ClassType=4 AND OutLinkUrl='http://help.example/'");
        // The stored FacePic and the saved file name are both built from the new Id; for example,
        // Id 12 gives Item_12_ICO.jpg under uploads/ItemICO.
        Assert.Equal($"Item_{id}_ICO.jpg", site.Scalar($"SELECT FacePic FROM CYNONIA_Item WHERE Id={id}"));
        Assert.Equal(icon, File.ReadAllBytes(Path.Combine(site.Site, "uploads", "ItemICO", $"Item_{id}_ICO.jpg")));
    }

    [Theory]
    [InlineData(NewItem, 1)]
    [InlineData(Item3G, 2)]
    public void ItemNameWithQuotesStaysInItsBox(string page, int siteType)
    {
        // RETURNING Id makes the INSERT hand back the new key through ExecuteScalar. The double
        // quotes in the name must come out as &quot; inside the value attribute.
        long id = (long)site.Scalar($"INSERT INTO CYNONIA_Item (ItemName, SiteType) VALUES ('新\"品\"', {siteType}) RETURNING Id");
        Assert.Contains($"value=\"新&quot;品&quot;\" name=\"txt_ItemName_{id}\"", site.Get(site.Admin(), page));
        site.Scalar($"DELETE FROM CYNONIA_Item WHERE Id={id}");
    }

    [Theory]
    [InlineData(NewItem, "Art_Add_Type", "ckb1", "1")]
    [InlineData(Item3G, "Pro_Add_List", "ckb_Prol", "1")]
    public void ItemWithoutNameIsRefused(string page, string action, string choice, string value)
    {
        // The count is taken first because the table is shared; a refused post must leave it
        // unchanged.
        long before = (long)site.Scalar("SELECT count(*) FROM CYNONIA_Item");
        Assert.Contains("请先填写栏目名称", site.Submit(site.Admin(), page, page + "?Action=" + action, null, null, (choice, value)));
        Assert.Equal(before, site.Scalar("SELECT count(*) FROM CYNONIA_Item"));
    }

    [Theory]
    [InlineData(NewItem)]
    [InlineData(Item3G)]
    public void LinkItemWithoutAddressIsRefused(string page)
    {
        long before = (long)site.Scalar("SELECT count(*) FROM CYNONIA_Item");
        // A name is given but OutLinkUrl is empty, so only the missing address triggers the
        // refusal.
        Assert.Contains("栏目名称或URL不能有为空", site.Submit(site.Admin(), page, page + "?Action=Url_Add", null, null, ("txt_URL", "空链接"), ("OutLinkUrl", "")));
        Assert.Equal(before, site.Scalar("SELECT count(*) FROM CYNONIA_Item"));
    }
}
