/*
 * Checks the public mobile pages against rows the tests write straight into the SQLite file:
 * classes, articles, products, items, contact fields and messages. Private helpers build this
 * data. Insert returns the new Id, Class keeps ParentStr, ChildStr and Depth consistent across a
 * class tree, and Product fills a ShowList row. WithContact swaps fields of contact row 1 for a
 * single page load and then puts the old values back. Pages are fetched with fresh anonymous
 * clients, and expected HTML is matched as exact substrings, so attribute quoting and ordering
 * matter.
 */
using Xunit;

// 手机（3G）页面
[Collection("site")]
public class MobileTests
{
    private readonly SiteFixture site;
    public MobileTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// RETURNING Id makes SQLite hand back the new key, which arrives as a long; Convert narrows it
    /// to int.
    /// </summary>
    private int Insert(string sql) => Convert.ToInt32(site.Scalar(sql + " RETURNING Id"));

    // 分类（type 1 文章，2 产品），parent 为 0 时为顶级；补上各上级的 ChildStr
    private int Class(string name, int type, int parent)
    {
        // A new class's ParentStr is its parent's ParentStr plus the parent's Id, or just the
        // parent's Id when the parent's ParentStr is '0'. For example, parent 5 with ParentStr '0'
        // gives '5', and a child of class 8 whose ParentStr is '5' gives '5,8'.
        string parentStr = parent == 0 ? "0" : (string)site.Scalar("SELECT CASE ParentStr WHEN '0' THEN '' ELSE ParentStr || ',' END || Id FROM CYNONIA_AllClass WHERE Id=" + parent);
        // Depth is the number of ancestors: '5' gives 1 and '5,8' gives 2, while a top-level class
        // gets 0.
        int depth = parent == 0 ? 0 : parentStr.Split(',').Length;
        int id = Insert($"INSERT INTO CYNONIA_AllClass (ClassName, ClassType, ParentID, ParentStr, ChildStr, Depth) VALUES ('{name}', {type}, {parent}, '{parentStr}', '', {depth})");
        // The new id is appended to the ChildStr of the new row itself and of every ancestor,
        // found by wrapping ParentStr in commas and matching ',Id,'. For example, new id 9 under
        // '5,8' updates rows 5, 8 and 9, adding '9' to an empty ChildStr or ',9' to a filled one.
        // A top-level class wraps '0', which can match only a row with Id 0.
        site.Scalar($"UPDATE CYNONIA_AllClass SET ChildStr = ChildStr || CASE ChildStr WHEN '' THEN '' ELSE ',' END || {id} WHERE Id={id} OR ',{parentStr},' LIKE '%,' || Id || ',%'");
        return id;
    }

    /// <summary>
    /// ShowInfo wraps the title in a paragraph so the detail page's description can be recognised,
    /// and AddTime is fixed so its date text can be asserted.
    /// </summary>
    private int Product(string title, int classId, string showUrl = "", int readCount = 0) =>
        Insert($"INSERT INTO CYNONIA_ShowList (Title, ShowClassId, ShowUrl, ShowInfo, ShowType, ReadCount, AddTime) VALUES ('{title}', {classId}, '{showUrl}', '<p>{title}说明</p>', 1, {readCount}, '2014-05-06 10:00:00')");

    // 临时改写联系方式1的字段，打开页面后恢复
    private string WithContact(string path, params (string, string)[] values)
    {
        // Builds the saved state as a ready-made SET list such as "[Tel]='021'". SQLite's quote()
        // escapes the text and writes NULL for null values, so restoring brings back exactly what
        // was stored.
        string saved = (string)site.Scalar("SELECT " + string.Join(" || ',' || ", values.Select(v => $"'[{v.Item1}]=' || quote([{v.Item1}])")) + " FROM CYNONIA_Contact WHERE Id=1");
        site.Scalar("UPDATE CYNONIA_Contact SET " + string.Join(",", values.Select(v => $"[{v.Item1}]='{v.Item2}'")) + " WHERE Id=1");
        // The finally block restores the contact row even when the request throws.
        try { return site.Get(site.Client(), path); }
        finally { site.Scalar("UPDATE CYNONIA_Contact SET " + saved + " WHERE Id=1"); }
    }

    [Fact]
    public void HomeLinksEachItemAsItsStyleSays()
    {
        // The seven SiteType 2 items cover ShowStyle 2 (one article or product chosen by ShowId),
        // ShowStyle 1 (a class, or all classes when ClassId is 0) and ShowStyle 0 with ClassType 4
        // (an outside address). The single SiteType 1 item must not appear; blank text columns
        // hold one space.
        site.Scalar("INSERT INTO CYNONIA_Item (ItemName, ClassId, ClassType, ShowId, ShowStyle, OutLinkUrl, FacePic, Orders, SiteType) VALUES "
            + "('手机项文章', 21, 1, 31, 2, ' ', 'i1.jpg', 0, 2), ('手机项产品', 22, 2, 32, 2, ' ', ' ', 0, 2),"
            + "('手机项文章类', 23, 1, 0, 1, ' ', ' ', 0, 2), ('手机项全部文章', 0, 1, 0, 1, ' ', ' ', 0, 2),"
            + "('手机项产品类', 24, 2, 0, 1, ' ', ' ', 0, 2), ('手机项全部产品', 0, 2, 0, 1, ' ', ' ', 0, 2),"
            + "('手机项链接', 0, 4, 0, 0, 'http://m.example.com/', ' ', 0, 2), ('电脑项', 25, 1, 0, 1, ' ', ' ', 0, 1)");
        string page = site.Get(site.Client(), "/Index_3G.aspx");
        // Only the item with a non-blank FacePic renders its icon, followed by a line break and
        // its name.
        Assert.Contains("<a href=\"/ArticleList_3G.aspx?Id=31\"><img src=\"/uploads/ItemICO/i1.jpg\" alt=\"手机项文章\" /><br />手机项文章</a>", page);
        Assert.Contains("<a href=\"/ProductDetail.aspx?Id=32\">手机项产品</a>", page);
        Assert.Contains("<a href=\"/Article_3G.aspx?Id=23\">手机项文章类</a>", page);
        Assert.Contains("<a href=\"/Article_3G.aspx\">手机项全部文章</a>", page);
        Assert.Contains("<a href=\"/ProductList_3G.aspx?Id=24\">手机项产品类</a>", page);
        Assert.Contains("<a href=\"/Product_3G.aspx\">手机项全部产品</a>", page);
        Assert.Contains("<a href=\"http://m.example.com/\">手机项链接</a>", page);
        Assert.DoesNotContain("电脑项", page);
    }

    [Fact]
    public void ArticleClassesListTheirArticlesOrTheOneGiven()
    {
        int top = Class("手机文章类", 1, 0), child = Class("手机文章子类", 1, top);
        int a1 = Insert($"INSERT INTO CYNONIA_Article (Title, ArticleClassId, AddTime) VALUES ('手机文章一', {top}, '2014-05-06')");
        int a2 = Insert($"INSERT INTO CYNONIA_Article (Title, ArticleClassId, AddTime) VALUES ('手机文章二', {child}, '2014-05-06')");
        string all = site.Get(site.Client(), "/Article_3G.aspx");
        // Without an Id, only the top class gets a heading, and it lists the articles of its
        // subclass as well as its own.
        Assert.Contains($"<h3>手机文章类</h3><p><a href=/ArticleList_3G.aspx?Id={a1}>手机文章一</a></p><p><a href=/ArticleList_3G.aspx?Id={a2}>手机文章二</a></p></div>", all);
        Assert.DoesNotContain("<h3>手机文章子类</h3>", all);
        // With an Id, only that class's heading and its articles are shown.
        string one = site.Get(site.Client(), "/Article_3G.aspx?Id=" + child);
        Assert.Contains($"<h3>手机文章子类</h3><p><a href=/ArticleList_3G.aspx?Id={a2}>手机文章二</a></p></div>", one);
        Assert.DoesNotContain("<h3>手机文章类</h3>", one);
    }

    [Fact]
    public void ArticlePageShowsTheArticle()
    {
        int id = Insert("INSERT INTO CYNONIA_Article (Title, ArtContent, ArticleClassId, AddTime) VALUES ('手机看文章', '<p>正文<b>加粗</b></p>', 1, '2014-05-06 10:00:00')");
        string page = site.Get(site.Client(), "/ArticleList_3G.aspx?Id=" + id);
        Assert.Contains("<h2>手机看文章</h2>", page);
        Assert.Contains("<p>正文<b>加粗</b></p>", page);
        Assert.Contains("2014-05-06", page);
    }

    [Fact]
    public void ProductTreeNestsOnlyBelowTopLevel()
    {
        // The tree has two top product classes with a two-level chain under the second, plus an
        // article class that must be left out.
        int first = Class("手机产品类一", 2, 0), second = Class("手机产品类二", 2, 0);
        int child = Class("手机产品子类", 2, second), grandchild = Class("手机产品孙类", 2, child);
        Class("手机文章顶类", 1, 0);
        string page = site.Get(site.Client(), "/Product_3G.aspx");
        // Only the second top class gets a nested ul, and each deeper level nests inside its
        // parent's li.
        Assert.Contains($"<li><a href=/ProductList_3G.aspx?Id={first}>手机产品类一</a></li><li><a href=/ProductList_3G.aspx?Id={second}>手机产品类二</a>"
            + $"<ul><li><a href=/ProductList_3G.aspx?Id={child}>手机产品子类</a><ul><li><a href=/ProductList_3G.aspx?Id={grandchild}>手机产品孙类</a></li></ul></li></ul></li>", page);
        Assert.DoesNotContain("手机文章顶类", page);
    }

    [Fact]
    public void ProductListLinksTheClassProducts()
    {
        int cls = Class("手机列表类", 2, 0);
        int p1 = Product("手机列表产品一", cls), p2 = Product("手机列表产品二", cls);
        Product("手机别类产品", Class("手机别类", 2, 0));
        string page = site.Get(site.Client(), "/ProductList_3G.aspx?Id=" + cls);
        Assert.Contains($"<a href=\"/ProductDetail.aspx?Id={p1}\">手机列表产品一</a>", page);
        Assert.Contains($"<a href=\"/ProductDetail.aspx?Id={p2}\">手机列表产品二</a>", page);
        Assert.DoesNotContain("手机别类产品", page);
    }

    [Fact]
    public void ProductDetailCountsTheViewAndShowsPictures()
    {
        int top = Class("手机详情类", 2, 0), child = Class("手机详情子类", 2, top);
        // ShowUrl holds newline-separated picture entries. "a.jpg|CYNONIA|/x" carries the link /x,
        // while "b.jpg" has no link and renders href "#". The view count starts at 7.
        int id = Product("手机详情产品", child, "a.jpg|CYNONIA|/x\nb.jpg", 7);
        string page = site.Get(site.Client(), "/ProductDetail.aspx?Id=" + id);
        // A single view raises 7 to 8, and the page already shows the raised count.
        Assert.Equal(8L, site.Scalar("SELECT ReadCount FROM CYNONIA_ShowList WHERE Id=" + id));
        Assert.Contains("浏览：8", page);
        // The breadcrumb runs from the top class to the child class, joined by an HTML-encoded
        // arrow.
        Assert.Contains($"<a href=\"products-{top}.html\">手机详情类</a>-&gt;<a href=\"products-{child}.html\">手机详情子类</a>", page);
        Assert.Contains("<a href=\"/x\"><img src=\"/uploads/ShowUrl/a.jpg\"", page);
        Assert.Contains("<a href=\"#\"><img src=\"/uploads/ShowUrl/b.jpg\"", page);
        Assert.Contains("<p>手机详情产品说明</p>", page);
        Assert.Contains("2014-05-06", page);
    }

    [Fact]
    public void ContactPageShowsContactOne()
    {
        string page = WithContact("/Contact.aspx", ("Tel", "021-1111"), ("Fax", "021-2222"), ("QQ", "33333"), ("Mail", "m@example.org"), ("Address", "手机测试路9号"));
        foreach (string value in new[] { "021-1111", "021-2222", "33333", "m@example.org", "手机测试路9号" })
            Assert.Contains(value, page);
    }

    [Fact]
    public void ServicePageSkipsEntriesWithoutComma()
    {
        // The setting is split on '#' and each entry read as "number,name". For example,
        // "400-1,手机客服甲" renders the name followed by a tel link to 400-1, while "400-9" has no
        // comma and is dropped.
        string page = WithContact("/service.aspx", ("ServiceTel", "400-1,手机客服甲#400-9#400-2,手机客服乙"));
        Assert.Contains("手机客服甲：<a href=\"tel:400-1\">400-1</a>", page);
        Assert.Contains("手机客服乙：<a href=\"tel:400-2\">400-2</a>", page);
        Assert.DoesNotContain("400-9", page);
    }

    /// <summary>
    /// Posts a plain form with a fixed phone number, without first fetching the page for hidden
    /// fields.
    /// </summary>
    private string Talk(string username, string msg) =>
        site.Post(site.Client(), "/talk.aspx", new Dictionary<string, string> { ["Contact"] = "13900000000", ["username"] = username, ["txtMsg"] = msg });

    [Fact]
    public void TalkStoresThePostedMessage()
    {
        Assert.Contains("数据添加成功", Talk("手机留言人", "手机留言内容"));
        Assert.Equal(1L, site.Scalar("SELECT COUNT(*) FROM CYNONIA_Messages WHERE MessageName='手机留言人' AND MessageTel='13900000000' AND MessageContent='手机留言内容'"));
    }

    [Fact]
    public void TalkStoresNothingWithoutName()
    {
        // With an empty name, the success text must be absent and no row may be stored.
        Assert.DoesNotContain("数据添加成功", Talk("", "手机无名留言"));
        Assert.Equal(0L, site.Scalar("SELECT COUNT(*) FROM CYNONIA_Messages WHERE MessageContent='手机无名留言'"));
    }

    [Theory]
    [InlineData("/DownList_3G.aspx")]
    [InlineData("/DownShow_3G.aspx")]
    public void DownloadPagesShowTheirForm(string path)
    {
        // These pages are only checked for rendering their form element.
        Assert.Contains("id=\"form1\"", site.Get(site.Client(), path));
    }
}
