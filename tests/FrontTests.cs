/*
 * Opens the public PC pages anonymously by the short addresses the site links to, such as
 * articles-news.html or download-6.html, after inserting rows straight into the database. Helpers
 * add classes, articles and downloads and return their new ids; rows are never removed, so
 * assertions look for titles and ids a test made itself. Expectations also rely on seed rows:
 * class 2 (news) with child 3, class 1, product class 5, download class 6, products 1 and 2 and
 * the ad pictures ad2 to ad4.
 */
using System.Text.RegularExpressions;
using Xunit;

// PC front pages, opened by the addresses the code links to.
[Collection("site")]
public class FrontTests
{
    private readonly SiteFixture site;
    public FrontTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// RETURNING Id makes the insert itself yield the new row id, so one call does both insert and
    /// lookup.
    /// </summary>
    private int Insert(string sql) => Convert.ToInt32(site.Scalar(sql + " RETURNING Id"));

    /// <summary>A class of its own (root, or under parent whose ChildStr it joins).</summary>
    private int NewClass(string name, int type, string alias = "-1", int parent = 0)
    {
        // Only one level deep: ParentStr is just the parent id and Depth is 0 or 1.
        int id = Insert($"INSERT INTO CYNONIA_AllClass (ClassName, Alias, ClassType, ParentID, ParentStr, Depth) VALUES ('{name}', '{alias}', {type}, {parent}, '{parent}', {(parent == 0 ? 0 : 1)})");
        // ChildStr starts with the class's own id, and RootId is set to that id, for a child too.
        site.Scalar($"UPDATE CYNONIA_AllClass SET ChildStr = '{id}', RootId = {id} WHERE Id = {id}");
        if (parent != 0)
            site.Scalar($"UPDATE CYNONIA_AllClass SET ChildStr = ChildStr || ',{id}', Child = 1 WHERE Id = {parent}");
        return id;
    }

    /// <summary>
    /// Values go into the SQL unescaped, so titles and content must hold no quote; the fixed
    /// AddTime shows as 2014-05-06, and a blank LinkShowIds links no products.
    /// </summary>
    private int NewArticle(string title, int classId, string content = "<p>正文</p>", string links = " ") =>
        Insert($"INSERT INTO CYNONIA_Article (Title, ArtContent, ArticleClassId, LinkShowIds, AddTime) VALUES ('{title}', '{content}', {classId}, '{links}', '2014-05-06 07:08:09')");

    /// <summary>
    /// Quotes in the name are doubled so a name like O'Neil stays one SQL literal.
    /// </summary>
    private int NewDown(string name, int classId) =>
        Insert($"INSERT INTO CYNONIA_Down (DownName, DownClassType, DownVer, AddTime, FacePic) VALUES ('{name.Replace("'", "''")}', {classId}, '2.0', '2014-05-06 00:00:00', 'd1.jpg')");

    [Fact]
    public void ArticleListShowsClassAdArticlesAndSubclasses()
    {
        int news = NewArticle("子分类里的新闻", 3);
        // The alias news leads to class 2, whose list also takes in articles of its child class 3.
        string page = site.Get(site.Client(), "/articles-news.html");
        Assert.Contains("<h1>新闻动态</h1>", page);
        Assert.Contains("<a href=\"articles-2.html\">新闻动态</a>", page);
        Assert.Contains("/uploads/ShowUrl/ad2.jpg", page);
        Assert.Contains($"<a href=\"article-{news}.html\">子分类里的新闻</a> <span>2014-05-06</span>", page);
        Assert.Contains("<a href=\"article-4.html\">行业展会邀请函</a>", page);
        Assert.Contains("<a href=\"articles-3.html\">公司新闻</a>", page);
        // An article of class 1 does not show on the news list.
        Assert.DoesNotContain("article-1.html\">公司简介", page);
    }

    [Fact]
    public void ArticlePageShowsArticleCountsTheReadAndLinksProducts()
    {
        // 80 characters, longer than the 70 that the summary keeps.
        string text = string.Concat(Enumerable.Repeat("一二三四五六七八九十", 8));
        int id = NewArticle("长文章", 2, "<p>" + text + "</p>", "1,2,");
        string page = site.Get(site.Client(), $"/article-{id}.html");
        Assert.Contains("<h1>长文章</h1>", page);
        Assert.Contains("<p>" + text + "</p>", page);
        // Opening the page counts the read, so the first view shows 1.
        Assert.Contains("发布时间：2014-05-06 阅读：1 次", page);
        Assert.Equal(1L, site.Scalar($"SELECT ReadCount FROM CYNONIA_Article WHERE Id = {id}"));
        // The summary is the first 70 characters of the body text followed by three dots.
        Assert.Contains(">" + text.Substring(0, 70) + "...<", page);
        // LinkShowIds 1,2, with its trailing comma still links products 1 and 2.
        Assert.Contains("<a href=\"Show_PC.aspx?Id=1\">激光打印机</a>", page);
        Assert.Contains("<a href=\"Show_PC.aspx?Id=2\">扫描仪</a>", page);
        Assert.Contains("/uploads/ShowUrl/ad3.jpg", page);
        Assert.Contains("<a href=\"articles-1.html\">关于我们</a></li>", page);

        int about = NewArticle("关于我们的新文章", 1);
        // The side list of class 1 articles includes one just added.
        Assert.Contains($"<li><a href=\"article-{about}.html\">关于我们的新文章</a></li>", site.Get(site.Client(), $"/article-{about}.html"));
    }

    [Theory]
    [InlineData("/article-999999.html", "找不到相关信息")]
    [InlineData("/download-2.html", "该软件未选择分类，请先到后台选择分类")]
    [InlineData("/download-999999.html", "找不到相关信息")]
    public void MissingRowGivesItsMessage(string path, string message)
    {
        // Each missing or classless row answers with a script alert carrying its message.
        Assert.Contains("alert(\"" + message + "\")", site.Get(site.Client(), path));
    }

    [Fact]
    public void ProductListShowsTwelveAPageAdAndClasses()
    {
        int cls = NewClass("测试产品类", 2);
        // Thirteen products, the last one without a picture.
        for (int i = 1; i <= 13; i++)
            Insert($"INSERT INTO CYNONIA_ShowList (Title, ShowClassId, ShowUrl, AddTime) VALUES ('测试产品{i}号', {cls}, {(i < 13 ? $"'p{i}.jpg'" : "NULL")}, '2014-01-01')");
        string page = site.Get(site.Client(), $"/products-{cls}.html");
        // Twelve fit on a page, so one of the thirteen is left for page 2.
        Assert.Equal(12, Regex.Matches(page, "测试产品\\d+号</a>").Count);
        Assert.Contains("/uploads/ShowUrl/p12.jpg", page);
        // A product without a picture must not produce an empty image path.
        Assert.DoesNotContain("/uploads/ShowUrl/\"", page);
        Assert.Contains("/uploads/ShowUrl/ad4.jpg", page);
        Assert.Contains($"<a href=\"products-{cls}.html\">测试产品类</a>", page);
        Assert.Contains("<a href=\"products-5.html\">办公设备</a>", page);
        Assert.Contains($"products-{cls}.html?page=2", page);
    }

    [Fact]
    public void ProductPageCountsTheReadAndBuildsFlashADFromShortLinks()
    {
        // ShowUrl holds one picture per line as picture|CYNONIA|link, the lines joined by
        // char(10).
        int id = Insert("INSERT INTO CYNONIA_ShowList (Title, ShowClassId, ShowUrl, ShowInfo, AddTime) VALUES ('测试扫描仪', 5, 'p2.jpg|CYNONIA|/products-4.html' || char(10) || 'p3.jpg|CYNONIA|/nolink', '<p>说明</p>', '2014-01-01')");
        string page = site.Get(site.Client(), $"/Show_PC.aspx?Id={id}");
        Assert.Equal(1L, site.Scalar($"SELECT ReadCount FROM CYNONIA_ShowList WHERE Id = {id}"));
        Assert.Contains("分类：办公设备 发布时间：2014-01-01 浏览：1 次", page);
        // The entry linking to products-4.html goes into the flash block with the short link
        // /url/?a=prod4.
        Assert.Contains("<div class=\"flash\"><a href=\"/url/?a=prod4\" target=\"_blank\"><img src=\"/uploads/ShowUrl/p2.jpg\" width=\"400\"", page);
        Assert.DoesNotContain("p3.jpg\" width=\"400\"", page);
        // The entry whose link /nolink has no short form stays out of the flash and keeps its
        // plain link.
        Assert.Contains("<a href=\"/nolink\"><img src=\"/uploads/ShowUrl/p3.jpg\"", page);
        Assert.Contains("<p>说明</p>", page);
        Assert.Contains("<a href=\"products-4.html\">产品中心</a>", page);
    }

    [Fact]
    public void DownloadListShowsClassMenuAndNarrowsByPickedClass()
    {
        // Type 3 makes a download class, so it shows in the download menu and class picker.
        int cls = NewClass("测试下载类", 3);
        int mine = NewDown("本类软件", cls);
        int other = NewDown("别类软件", 6);
        HttpClient client = site.Client();
        string page = site.Get(client, $"/downloads-{cls}.html");
        Assert.Contains($"<li class=\"now\"><a href=\"downloads-{cls}.html\">测试下载类</a></li>", page);
        Assert.Contains($"<a href=\"/downloads-{cls}.html\">测试下载类</a>", page);
        Assert.Contains($"<option value=\"{cls}\">测试下载类</option>", page);
        Assert.Contains($"<a href=\"download-{mine}.html\">本类软件</a>", page);
        // The download of the other class is left out.
        Assert.DoesNotContain("别类软件", page);
        Assert.Contains($"<a href=\"downloads-{cls}.html?page=1\" class=\"NowPage\">", page);

        // Posting ShowClassId to downloads-0.html narrows the list to that class; T1 is the empty
        // search text.
        page = site.Post(client, "/downloads-0.html", new Dictionary<string, string> { ["ShowClassId"] = cls.ToString(), ["T1"] = "" });
        Assert.Contains("本类软件", page);
        Assert.DoesNotContain("别类软件", page);
    }

    [Fact]
    public void DownloadPageCountsTheDownloadAndShowsClass()
    {
        int id = NewDown("测试驱动", 6);
        string page = site.Get(site.Client(), $"/download-{id}.html");
        // Opening the page counts a download, so DownNum is 1 after the first view.
        Assert.Equal(1L, site.Scalar($"SELECT DownNum FROM CYNONIA_Down WHERE Id = {id}"));
        Assert.Contains("<h1>测试驱动</h1>", page);
        Assert.Contains("<li class=\"now\"><a href=\"downloads-6.html\">软件下载</a></li>", page);
        Assert.Contains("当前位置：<a href=\"downloads-6.html\">软件下载</a>", page);
        Assert.Contains("<img src=\"/uploads/Down_FacePic/d1.jpg\"", page);
        Assert.Contains("<li>下载次数：1</li>", page);

        // a download whose class is gone still shows
        Assert.Contains("<h1>无类驱动</h1>", site.Get(site.Client(), $"/download-{NewDown("无类驱动", 999999)}.html"));
    }

    [Fact]
    public void MessageBoardStoresAPostedMessageAndRefusesAnEmptyField()
    {
        int about = NewArticle("留言页的新文章", 1);
        HttpClient client = site.Client();
        string page = site.Get(client, "/message.html");
        Assert.Contains("<form method=\"post\" action=\"message.html?Action=Add\">", page);
        Assert.Contains($"<li><a href=\"article-{about}.html\">留言页的新文章</a> <span>2014-05-06</span>", page);
        Assert.Contains($"<ul class=\"side\"><li><a href=\"article-{about}.html\">留言页的新文章</a></li>", page);
        Assert.Contains("<img src=\"/uploads/ShowUrl/ad4.jpg\"", page);

        // A fresh name ties the stored row and the count below to this test alone.
        string name = "访客" + Guid.NewGuid().ToString("N").Substring(0, 8);
        var fields = new Dictionary<string, string> { ["Contact"] = "13800000000", ["username"] = name, ["txtMsg"] = "想了解打印机价格" };
        Assert.Contains("留言成功", site.Post(client, "/message.html?Action=Add", fields));
        Assert.Equal("想了解打印机价格", site.Scalar($"SELECT MessageContent FROM CYNONIA_Messages WHERE MessageName = '{name}' AND MessageTel = '13800000000'"));

        fields["txtMsg"] = "";
        Assert.Contains("请将信息填写完整", site.Post(client, "/message.html?Action=Add", fields));
        // The refused post added no row, so the count stays 1.
        Assert.Equal(1L, site.Scalar($"SELECT COUNT(*) FROM CYNONIA_Messages WHERE MessageName = '{name}'"));
    }

    [Fact]
    public void SiteMapListsAllClassesAndLabels()
    {
        int cls = NewClass("地图里的下载类", 3);
        string page = site.Get(site.Client(), "/SiteMap_PC.aspx");
        Assert.Contains("<a href=\"articles-3.html\">公司新闻</a>", page);
        Assert.Contains("<a href=\"products-5.html\">办公设备</a>", page);
        Assert.Contains($"<a href=\"downloads-{cls}.html\">地图里的下载类</a>", page);
        Assert.Contains("<span>打印机</span>", page);
    }

    [Theory]
    [InlineData(2)]
    [InlineData(9)]
    public void PagerShowsTheLastRowOnPageTwoOf21(int pageNo)
    {
        // Type 1 makes an article class.
        int cls = NewClass("分页测试", 1);
        int first = NewArticle("分页文章0", cls);
        for (int i = 1; i < 21; i++)
            NewArticle("分页文章" + i, cls);
        string page = site.Get(site.Client(), $"/articles-{cls}.html?page={pageNo}");
        // 21 articles at 20 a page leave exactly one on page 2, and page 9, past the end, shows
        // page 2 as well.
        Assert.Single(Regex.Matches(page, "分页文章\\d+</a>"));
        // That one row is the first inserted, so later articles are listed ahead of it.
        Assert.Contains($"<a href=\"article-{first}.html\">分页文章0</a>", page);
        Assert.Contains($"<a href=\"articles-{cls}.html?page=2\" class=\"NowPage\">2</a>", page);
    }

    [Fact]
    public void AliasIsFoundBeforeId()
    {
        int byId = NewClass("按编号的类", 1);
        // This class's alias is the other class's id.
        NewClass("按别名的类", 1, byId.ToString());
        // articles-{id}.html matches the alias before it is read as an id.
        Assert.Contains("<h1>按别名的类</h1>", site.Get(site.Client(), $"/articles-{byId}.html"));
    }

    [Theory]
    [InlineData("1,,2")]
    [InlineData("1,a")]
    public void LinkShowIdsWithAnEmptyOrNonNumberEntryShowsNoProducts(string links)
    {
        // The page still shows, but a LinkShowIds with an empty or non-numeric entry lists no
        // related products.
        int id = NewArticle("无相关产品", 2, links: links);
        string page = site.Get(site.Client(), $"/article-{id}.html");
        Assert.Contains("<h1>无相关产品</h1>", page);
        Assert.DoesNotContain("<li><a href=\"Show_PC.aspx?Id=", page);
    }

    [Fact]
    public void SearchTextWithAQuoteStaysInsideTheLiteral()
    {
        NewDown("O'Neil 工具", 6);
        NewDown("ONeil 工具", 6);
        // The posted search text holds a quote; only the name that truly contains O'Neil may
        // match.
        string page = site.Post(site.Client(), "/downloads-0.html", new Dictionary<string, string> { ["T1"] = "O'Neil" });
        Assert.Contains("O'Neil 工具</a>", page);
        // The name without the quote must not match.
        Assert.DoesNotContain("ONeil 工具", page);
    }
}
