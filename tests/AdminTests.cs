/*
 * Exercises the admin pages end to end over HTTP through the shared site fixture, posting forms as
 * the logged-in admin and then checking both the returned page text and the rows in the database.
 * The tests lean on seeded data: manager 1, system article 1, article class 2 with child class 3,
 * download class 6 and the class alias "news". Tests that change shared rows, the manager account
 * and the contact record, put the old values back in finally blocks so later tests in the same
 * collection still see the seed.
 */
using System.Net;
using Xunit;

// Admin area: login, frame, password, articles, classes, downloads, ads, contact, messages.
[Collection("site")]
public class AdminTests
{
    private readonly SiteFixture site;
    public AdminTests(SiteFixture site) { this.site = site; }

    /// <summary>
    /// Reads one value as text so numbers and strings compare alike; a null result becomes an empty
    /// string.
    /// </summary>
    private string Db(string sql) => Convert.ToString(site.Scalar(sql));

    [Fact]
    public void LoginLetsTheAdminInAndRefusesAWrongPassword()
    {
        HttpClient client = site.Client();
        HttpResponseMessage ok = client.PostAsync("/Login.aspx", new FormUrlEncodedContent(new Dictionary<string, string> { ["UserName"] = "admin", ["PassWord"] = "admin" })).Result;
        // A good login answers with a redirect to the admin home and a LoginUserId cookie carrying
        // manager id 1.
        Assert.Equal("/Default.aspx", ok.Headers.Location.OriginalString);
        Assert.Contains("LoginUserId=1", string.Join(";", ok.Headers.GetValues("Set-Cookie")));

        HttpResponseMessage wrong = site.Client().PostAsync("/Login.aspx", new FormUrlEncodedContent(new Dictionary<string, string> { ["UserName"] = "admin", ["PassWord"] = "nope" })).Result;
        Assert.Contains("用户名或密码错误", wrong.Content.ReadAsStringAsync().Result);
        // Contains is checked first because GetValues throws when the response has no Set-Cookie
        // header at all.
        Assert.False(wrong.Headers.Contains("Set-Cookie") && string.Join(";", wrong.Headers.GetValues("Set-Cookie")).Contains("LoginUserId"));
    }

    [Fact]
    public void AdminPagesSendAVisitorToTheLoginPage()
    {
        HttpResponseMessage response = site.Client().GetAsync("/Manage/Articles.aspx").Result;
        // Found is status 302: an admin page opened without a login redirects to the login form.
        Assert.Equal(HttpStatusCode.Found, response.StatusCode);
        Assert.Equal("/Login.aspx", response.Headers.Location.OriginalString);
    }

    [Fact]
    public void FrameMenuAndDefaultPasswordPrompt()
    {
        HttpClient admin = site.Admin();
        Assert.Contains("/Manage/main.aspx", site.Get(admin, "/Default.aspx"));
        Assert.Contains("/Manage/Setting/Class.aspx?Class=2", site.Get(admin, "/left.aspx"));
        // With the seeded password the main page offers no ChangePass link.
        Assert.DoesNotContain("ChangePass", site.Get(admin, "/Manage/main.aspx"));
        // Kept so the finally block can put the seeded value back whatever the assertion does.
        string hash = Db("SELECT PassWord FROM CYNONIA_Manage WHERE Id=1");
        // With this stored value the main page must link to the password change page.
        site.Scalar("UPDATE CYNONIA_Manage SET PassWord='079C0AA1AA551E68453C41E08F4A9531' WHERE Id=1");
        try
        {
            Assert.Contains("\"Setting/ChangePass.aspx\"", site.Get(admin, "/Manage/main.aspx"));
        }
        finally
        {
            site.Scalar("UPDATE CYNONIA_Manage SET PassWord='" + hash + "' WHERE Id=1");
        }
    }

    [Fact]
    public void ChangePasswordStoresTheHashAndRefusesEmptyOrMismatch()
    {
        HttpClient admin = site.Admin();
        const string page = "/Manage/Setting/ChangePass.aspx";
        Assert.Contains("请输入要修改的密码", site.PostBack(admin, page, ("txt_usn", ""), ("txt_pwd", ""), ("txt_pwd1", ""), ("btn_save", "保存")));
        Assert.Contains("两次密码输入不一致", site.PostBack(admin, page, ("txt_usn", ""), ("txt_pwd", "a1"), ("txt_pwd1", "a2"), ("btn_save", "保存")));
        // Both refused posts leave the stored password as seeded.
        Assert.Equal("218F60A4646382DF68F2993D74C3FB8C", Db("SELECT PassWord FROM CYNONIA_Manage WHERE Id=1"));
        try
        {
            // A non-empty txt_usn renames the account in the same post that changes the password.
            Assert.Contains("修改成功", site.PostBack(admin, page, ("txt_usn", "boss"), ("txt_pwd", "secret"), ("txt_pwd1", "secret"), ("btn_save", "保存")));
            Assert.Equal("boss|5EBE2294ECD0E0F08EAB7690D2A6EE69", Db("SELECT UserName||'|'||PassWord FROM CYNONIA_Manage WHERE Id=1"));
        }
        finally
        {
            // Restores the seeded account so later tests that log in as admin still succeed.
            site.Scalar("UPDATE CYNONIA_Manage SET UserName='admin', PassWord='218F60A4646382DF68F2993D74C3FB8C' WHERE Id=1");
        }
    }

    [Fact]
    public void ArticlesAreAddedListedEditedAndDeleted()
    {
        HttpClient admin = site.Admin();
        Assert.Contains("添加成功", site.PostBack(admin, "/Manage/Articles.aspx?Action=Add", ("title", "后台新文章"), ("articleClassId", "3"), ("ArtContent", "<p>正文</p>")));
        // Tests in one collection run one at a time, so the largest id is the row just added.
        string id = Db("SELECT max(Id) FROM CYNONIA_Article");
        // IsSys is 0 for articles added through the form, which is what lets the delete below go
        // through.
        Assert.Equal("后台新文章|3|<p>正文</p>|0", Db("SELECT Title||'|'||ArticleClassId||'|'||ArtContent||'|'||IsSys FROM CYNONIA_Article WHERE Id=" + id));
        // class 2's filter takes its child class 3 in; the keyword narrows by title
        Assert.Contains("后台新文章", site.Get(admin, "/Manage/Articles.aspx?articleClassId=2"));
        // Class 1 is not an ancestor of class 3, so the new article is left out of its list.
        Assert.DoesNotContain("后台新文章", site.Get(admin, "/Manage/Articles.aspx?articleClassId=1"));
        // The keyword 展会 does not occur in the title, so the article drops out.
        Assert.DoesNotContain("后台新文章", site.Get(admin, "/Manage/Articles.aspx?sKey=" + Uri.EscapeDataString("展会")));

        // The edit moves the article to class 1 and replaces title and body in one post.
        Assert.Contains("修改成功", site.PostBack(admin, "/Manage/Articles.aspx?Action=Edit&Id=" + id, ("title", "改过的文章"), ("articleClassId", "1"), ("ArtContent", "新正文")));
        Assert.Equal("改过的文章|1|新正文", Db("SELECT Title||'|'||ArticleClassId||'|'||ArtContent FROM CYNONIA_Article WHERE Id=" + id));

        Assert.Contains("删除成功", site.Get(admin, "/Manage/Articles.aspx?Action=Del&Id=" + id));
        Assert.Equal("0", Db("SELECT count(*) FROM CYNONIA_Article WHERE Id=" + id));
    }

    [Fact]
    public void SystemArticleIsNotDeleted()
    {
        // Article 1 is seeded as a system article; the page refuses and the row stays.
        Assert.Contains("系统文章不能删除", site.Get(site.Admin(), "/Manage/Articles.aspx?Action=Del&Id=1"));
        Assert.Equal("1", Db("SELECT count(*) FROM CYNONIA_Article WHERE Id=1"));
    }

    /// <summary>
    /// Fields the class form posts besides name, parent and alias; the button field tells the page
    /// which action was pressed.
    /// </summary>
    private static readonly (string, string)[] AddFields = { ("txt_Page_title", ""), ("txt_Page_key", ""), ("txt_Page_directions", ""), ("btn_Add", "添加") };
    private static readonly (string, string)[] EditFields = { ("txt_Alias_edit", ""), ("txt_Page_title_edit", ""), ("txt_Page_key_edit", ""), ("txt_Page_directions_edit", ""), ("btn_Edit", "修改") };

    /// <summary>
    /// Class=1 adds an article class, matching the ClassType 1 checked below; ddl_cls is the parent
    /// id, 0 for the top level.
    /// </summary>
    private string AddClass(HttpClient admin, string name, string parent, string alias = "") =>
        site.PostBack(admin, "/Manage/Setting/Class.aspx?Class=1&Action=Add", AddFields.Concat(new[] { ("txt_clsName", name), ("ddl_cls", parent), ("txt_Alias", alias) }).ToArray());

    private string EditClass(HttpClient admin, string id, string name, string parent) =>
        site.PostBack(admin, "/Manage/Setting/Class.aspx?Class=1&Action=edit&Id=" + id, EditFields.Concat(new[] { ("txt_edit_clsName", name), ("ddl_edit_cls", parent) }).ToArray());

    /// <summary>
    /// Packs ParentID, ParentStr, ChildStr, Child and Depth of one class, e.g. a root A with
    /// children B and C and grandchild D under C reads 0|0|A,B,C,D|2|0: ChildStr holds the class
    /// itself and all its descendants, Child counts direct children.
    /// </summary>
    private string Tree(string id) => Db("SELECT ParentID||'|'||ParentStr||'|'||ChildStr||'|'||Child||'|'||Depth FROM CYNONIA_AllClass WHERE Id=" + id);
    /// <summary>
    /// The names used here are unique, so the lookup yields one id.
    /// </summary>
    private string IdOf(string name) => Db("SELECT Id FROM CYNONIA_AllClass WHERE ClassName='" + name + "'");

    [Fact]
    public void ClassTreeKeepsItsFieldsThroughAddMoveAndDelete()
    {
        HttpClient admin = site.Admin();
        Assert.Contains("添加成功", AddClass(admin, "树A", "0", "tree-a"));
        string a = IdOf("树A");
        AddClass(admin, "树B", a);
        AddClass(admin, "树C", a);
        string b = IdOf("树B"), c = IdOf("树C");
        AddClass(admin, "树D", c);
        string d = IdOf("树D");
        Assert.Equal($"0|0|{a},{b},{c},{d}|2|0", Tree(a));
        // D's ParentStr lists its ancestors from the root down, a then c, and its Depth is 2.
        Assert.Equal($"{c}|{a},{c}|{d}|0|2", Tree(d));
        Assert.Equal("tree-a|1", Db($"SELECT Alias||'|'||ClassType FROM CYNONIA_AllClass WHERE Id={a}"));

        // a class with children neither moves nor goes
        Assert.Contains("不能移动", EditClass(admin, c, "树C", "0"));
        Assert.Contains("含有下属分类", site.Get(admin, $"/Manage/Setting/Class.aspx?Action=del&Class=1&Id={c}"));

        // B leaves A (where its sibling C has a child) for E, then goes to the top
        AddClass(admin, "树E", "0");
        string e = IdOf("树E");
        Assert.Contains("分类修改成功", EditClass(admin, b, "树B2", e));
        // After the move B has E as its only ancestor and depth 1.
        Assert.Equal($"{e}|{e}|{b}|0|1", Tree(b));
        // A drops b from its ChildStr and its Child count falls from 2 to 1.
        Assert.Equal($"0|0|{a},{c},{d}|1|0", Tree(a));
        // E's ChildStr gains b and its Child becomes 1.
        Assert.Equal($"0|0|{e},{b}|1|0", Tree(e));
        // D is unchanged, since moving B does not touch the subtree of its sibling C.
        Assert.Equal($"{c}|{a},{c}|{d}|0|2", Tree(d));
        // Moving B to the top resets it to 0|0 with depth 0, and E is left holding only itself.
        Assert.Contains("分类修改成功", EditClass(admin, b, "树B2", "0"));
        Assert.Equal($"0|0|{b}|0|0", Tree(b));
        Assert.Equal($"0|0|{e}|0|0", Tree(e));

        // F's id begins with D's digits: deleting D leaves F in the child lists
        site.Scalar($"UPDATE sqlite_sequence SET seq={d}0 WHERE name='CYNONIA_AllClass'");
        // The sequence was set to D's id with a 0 appended, so F's id is D's digits plus one more,
        // e.g. D=57 makes the sequence 570 and F=571.
        AddClass(admin, "树F", c);
        string f = IdOf("树F");
        Assert.Contains("分类删除成功", site.Get(admin, $"/Manage/Setting/Class.aspx?Action=del&Class=1&Id={d}"));
        // Only the exact entry d leaves A's and C's lists; f survives although its digits start
        // with d, and C's Child stays 1 because F remains.
        Assert.Equal($"0|0|{a},{c},{f}|1|0", Tree(a));
        Assert.Equal($"{a}|{a}|{c},{f}|1|1", Tree(c));
    }

    [Fact]
    public void ClassAliasMayNotBeANumberOrTakenTwice()
    {
        HttpClient admin = site.Admin();
        Assert.Contains("别名不能为数字", AddClass(admin, "数字别名", "0", "123"));
        // "news" is already the alias of a seeded class.
        Assert.Contains("该分类下已有该别名了", AddClass(admin, "重复别名", "0", "news"));
        // Neither refused post inserts a row.
        Assert.Equal("0", Db("SELECT count(*) FROM CYNONIA_AllClass WHERE ClassName IN ('数字别名','重复别名')"));
    }

    [Fact]
    public void ClassesAreReorderedAmongSiblingsAndAtTheTop()
    {
        HttpClient admin = site.Admin();
        AddClass(admin, "序P", "0");
        string p = IdOf("序P");
        foreach (string n in new[] { "序1", "序2", "序3" })
            AddClass(admin, n, p);
        // Lists the children of P in Orders order as one comma-joined string.
        string order() => Db($"SELECT group_concat(ClassName) FROM (SELECT ClassName FROM CYNONIA_AllClass WHERE ParentID={p} ORDER BY Orders)");
        Assert.Equal("序1,序2,序3", order());
        // The reorder page names each class by its id with a d2_ prefix.
        Assert.Contains($"d2_{IdOf("序1")}", site.Get(admin, "/Manage/Setting/Class.aspx?Action=classOrders&Class=1"));
        // upOrders=2 moves 序3 up two places: 序1,序2,序3 becomes 序3,序1,序2.
        site.Get(admin, $"/Manage/Setting/Class.aspx?Class=1&Action=newclassOrders&editId={IdOf("序3")}&upOrders=2&doOrders=");
        Assert.Equal("序3,序1,序2", order());
        // doOrders=1 then moves it down one: 序3,序1,序2 becomes 序1,序3,序2.
        site.Get(admin, $"/Manage/Setting/Class.aspx?Class=1&Action=newclassOrders&editId={IdOf("序3")}&upOrders=&doOrders=1");
        Assert.Equal("序1,序3,序2", order());

        string root = Db($"SELECT RootId FROM CYNONIA_AllClass WHERE Id={p}");
        // Top-level order is saved as RootId: cID carries the class's current root and OrderID the
        // new one.
        Assert.Contains("修改成功", site.PostBack(admin, "/Manage/Setting/Class.aspx?Class=1", ($"cID{p}", root), ($"OrderID{p}", "99"), ("btn_SaveTopOrders", "保存")));
        // All four rows, P and its three children, move to RootId 99, so the children follow their
        // top class.
        Assert.Equal("4", Db($"SELECT count(*) FROM CYNONIA_AllClass WHERE RootId=99"));
    }

    [Fact]
    public void DownloadsNeedAClassAndKeepTheirCoverPicture()
    {
        HttpClient admin = site.Admin();
        (string, string)[] fields = { ("DownName", "新驱动"), ("DownVer", "2.0"), ("DownMust", "Linux"), ("DownSpace", "3MB"), ("AddTime", "2014-05-06"), ("DownNum", "7"), ("DownUrl", "/d.zip"), ("ArtContent", "说明") };
        // DownClassType 0 means no class and is refused.
        Assert.Contains("请先选择分类", site.PostBack(admin, "/Manage/Down/Index.aspx?Action=Add", fields.Append(("DownClassType", "0")).ToArray()));
        // With a class and an uploaded cover the row is stored, and the picture is renamed
        // p_{id}_Down.jpg after the new id.
        Assert.Contains("添加成功", site.PostFile(admin, "/Manage/Down/Index.aspx?Action=Add", "FacePic", "cover.jpg", fields.Append(("DownClassType", "6")).ToArray()));
        string id = Db("SELECT max(Id) FROM CYNONIA_Down");
        Assert.Equal($"新驱动|6|2.0|7|2014-05-06|p_{id}_Down.jpg", Db($"SELECT DownName||'|'||DownClassType||'|'||DownVer||'|'||DownNum||'|'||substr(AddTime,1,10)||'|'||FacePic FROM CYNONIA_Down WHERE Id={id}"));
        Assert.True(File.Exists(Path.Combine(site.Site, "uploads", "Down_FacePic", $"p_{id}_Down.jpg")));
        Assert.Contains("新驱动", site.Get(admin, "/Manage/Down/Index.aspx"));

        // The edit posts no file, and FacePic keeps its old name.
        Assert.Contains("修改成功", site.PostBack(admin, $"/Manage/Down/Index.aspx?Action=Edit&Id={id}", fields.Append(("DownClassType", "6")).Select(f => f.Item1 == "DownName" ? (f.Item1, "新驱动2") : f).ToArray()));
        Assert.Equal($"新驱动2|p_{id}_Down.jpg", Db($"SELECT DownName||'|'||FacePic FROM CYNONIA_Down WHERE Id={id}"));

        // a cover that is no picture is refused, on add and on edit
        Assert.Contains("请上传图片", site.PostFile(admin, "/Manage/Down/Index.aspx?Action=Add", "FacePic", "cover.txt", fields.Append(("DownClassType", "6")).ToArray()));
        Assert.Contains("请上传图片", site.PostFile(admin, $"/Manage/Down/Index.aspx?Action=Edit&Id={id}", "FacePic", "cover.txt", fields.Append(("DownClassType", "6")).ToArray()));
        // Max Id is still the earlier row, so the refused add inserted nothing, and the refused
        // edit left the cover as it was.
        Assert.Equal($"{id}|p_{id}_Down.jpg", Db($"SELECT max(Id)||'|'||(SELECT FacePic FROM CYNONIA_Down WHERE Id={id}) FROM CYNONIA_Down"));
        // No text file was written to the upload folder either.
        Assert.Empty(Directory.GetFiles(Path.Combine(site.Site, "uploads", "Down_FacePic"), "*.txt"));

        Assert.Contains("删除成功", site.Get(admin, $"/Manage/Down/index.aspx?Action=Del&Id={id}"));
        Assert.Equal("0", Db($"SELECT count(*) FROM CYNONIA_Down WHERE Id={id}"));
    }

    [Fact]
    public void AdsAreAddedWithAPictureEditedAndDeleted()
    {
        HttpClient admin = site.Admin();
        (string, string)[] fields = { ("AdType", "3"), ("AdShowType", "1"), ("LinkUrl", "/x.html"), ("PicAlt", "新广告"), ("Code", "") };
        // The ad picture is uploaded in the fLinkUrl field and saved as p_{id}_I.jpg under
        // uploads/ShowUrl.
        Assert.Contains("添加成功", site.PostFile(admin, "/Manage/Setting/AdManagement.aspx?Action=Add", "fLinkUrl", "ad.jpg", fields));
        string id = Db("SELECT max(Id) FROM CYNONIA_AD");
        Assert.Equal($"p_{id}_I.jpg|新广告|3|1", Db($"SELECT PicUrl||'|'||PicAlt||'|'||AdType||'|'||AdShowType FROM CYNONIA_AD WHERE Id={id}"));
        Assert.True(File.Exists(Path.Combine(site.Site, "uploads", "ShowUrl", $"p_{id}_I.jpg")));
        Assert.Contains($"p_{id}_I.jpg", site.Get(admin, "/Manage/Setting/AdManagement.aspx"));

        // An edit without a file keeps PicUrl, and Code is stored as posted, markup included.
        Assert.Contains("修改成功", site.PostBack(admin, $"/Manage/Setting/AdManagement.aspx?Action=Edit&Id={id}", ("AdType", "4"), ("AdShowType", "2"), ("LinkUrl", "/y.html"), ("PicAlt", "改"), ("Code", "<b>码</b>")));
        Assert.Equal($"p_{id}_I.jpg|4|2|<b>码</b>", Db($"SELECT PicUrl||'|'||AdType||'|'||AdShowType||'|'||Code FROM CYNONIA_AD WHERE Id={id}"));

        Assert.Contains("删除成功", site.Get(admin, $"/Manage/Setting/AdManagement.aspx?Action=Del&Id={id}"));
        Assert.Equal("0", Db($"SELECT count(*) FROM CYNONIA_AD WHERE Id={id}"));
    }

    [Fact]
    public void AdPictureMustBeAPicture()
    {
        HttpClient admin = site.Admin();
        Assert.Contains("请上传图片", site.PostFile(admin, "/Manage/Setting/AdManagement.aspx?Action=Add", "fLinkUrl", "ad.txt", ("AdType", "3"), ("AdShowType", "1"), ("LinkUrl", "/"), ("PicAlt", "文本"), ("Code", "")));
        // The refused post leaves no row behind.
        Assert.Equal("0", Db("SELECT count(*) FROM CYNONIA_AD WHERE PicAlt='文本'"));
    }

    [Fact]
    public void ContactKeepsItsFieldsServicePhonesAndLogo()
    {
        HttpClient admin = site.Admin();
        string form = site.Get(admin, "/Manage/Setting/Contact.aspx");
        // The form shows the seeded service phone under the name 售后客服.
        Assert.Contains("value=\"售后客服\" name=\"ServiceTelName\"", form);
        // Saved so the finally block can restore the seeded contact row.
        string old = Db("SELECT Tel||'|'||Fax||'|'||QQ||'|'||Mail||'|'||Address||'|'||ServiceTel||'|'||Logo FROM CYNONIA_Contact WHERE Id=1");
        File.Delete(Path.Combine(site.Site, "uploads", "3G_Logo.jpg"));
        // With the logo file deleted and the column blanked, the checks below pass only if this
        // upload writes both again.
        site.Scalar("UPDATE CYNONIA_Contact SET Logo=' ' WHERE Id=1");
        try
        {
            // ServiceTelName and ServiceTel are sent twice; the page stores each pair as tel,name
            // and joins the pairs with #, e.g. 111,甲#222,乙"二".
            Assert.Contains("修改成功", site.PostFile(admin, "/Manage/Setting/Contact.aspx", "SiteLogo", "logo.jpg",
                ("Tel", "021-1"), ("Fax", "021-2"), ("QQ", "888"), ("Mail", "a@b.c"), ("Address", "上海"),
                ("ServiceTelName", "甲"), ("ServiceTel", "111"), ("ServiceTelName", "乙\"二\""), ("ServiceTel", "222"), ("btn_save", "保存")));
            // A quote in a stored name is HTML-encoded back into the form value.
            Assert.Contains("value=\"乙&quot;二&quot;\" name=\"ServiceTelName\"", site.Get(admin, "/Manage/Setting/Contact.aspx"));
            Assert.Equal("021-1|021-2|888|a@b.c|上海|111,甲#222,乙\"二\"|3G_Logo.jpg", Db("SELECT Tel||'|'||Fax||'|'||QQ||'|'||Mail||'|'||Address||'|'||ServiceTel||'|'||Logo FROM CYNONIA_Contact WHERE Id=1"));
            Assert.True(File.Exists(Path.Combine(site.Site, "uploads", "3G_Logo.jpg")));
            // The public talk page shows the new logo.
            Assert.Contains("<img src=\"/uploads/3G_Logo.jpg\"", site.Get(site.Client(), "/talk.aspx"));
        }
        finally
        {
            string[] v = old.Split('|');
            site.Scalar($"UPDATE CYNONIA_Contact SET Tel='{v[0]}', Fax='{v[1]}', QQ='{v[2]}', Mail='{v[3]}', Address='{v[4]}', ServiceTel='{v[5]}', Logo='{v[6]}' WHERE Id=1");
        }
    }

    [Fact]
    public void MessagesAreListedAndDeleted()
    {
        // Inserted straight into the table so that only the admin list and delete are under test.
        site.Scalar("INSERT INTO CYNONIA_Messages (MessageName, MessageTel, MessageContent, Remark) VALUES ('访客甲', '13900000000', '后台留言', 'none')");
        string id = Db("SELECT max(Id) FROM CYNONIA_Messages");
        HttpClient admin = site.Admin();
        Assert.Contains("后台留言", site.Get(admin, "/Manage/Setting/Message.aspx"));
        Assert.Contains("删除成功", site.Get(admin, "/Manage/Setting/Message.aspx?Action=Del&Id=" + id));
        Assert.Equal("0", Db("SELECT count(*) FROM CYNONIA_Messages WHERE Id=" + id));
    }
}
