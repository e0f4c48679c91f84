/*
 * Covers template installing, switching the default and deleting, the settings and registration
 * pages, the first-request redirect captured by the fixture, and the upload control and its
 * handler. Template tests install from the market list by following its scraped Setup link, then
 * check database rows and files in the served copy. Their finally blocks reset the template table
 * so later tests in the shared site see the original default. Registration is checked by posting
 * the settings page three times and then reading the log in the fixture's run folder. The settings
 * row is compared before and after.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Templates and the theme market (Manage/ManTemplate/TemplateManage.aspx), system settings and
// registration (/Sys.aspx, /install.aspx), the upload control and its handler
[Collection("site")]
public class TemplateSysTests
{
    private const string Manage = "/Manage/ManTemplate/TemplateManage.aspx";
    private readonly SiteFixture site;
    public TemplateSysTests(SiteFixture site) { this.site = site; }

    /// <summary>Opens the market list and follows its install link.</summary>
    private string Install(HttpClient admin)
    {
        // The template name must be in the list before a link is taken; Regex.Match takes the
        // first Setup link it finds.
        string list = site.Get(admin, Manage + "?Action=Add");
        Assert.Contains("商务蓝", list);
        string link = Regex.Match(list, "href=\"(TemplateManage\\.aspx\\?Action=Setup[^\"]*)\"").Groups[1].Value;
        // The href is HTML-encoded, so it is decoded first, and it is relative to the ManTemplate
        // folder.
        return site.Get(admin, "/Manage/ManTemplate/" + WebUtility.HtmlDecode(link));
    }

    /// <summary>
    /// Is3G=0 limits the lookup to PC templates; the result is null when Blue is not installed.
    /// </summary>
    private object BlueId() => site.Scalar("SELECT Id FROM CYNONIA_Template WHERE TemplatePath='Blue' AND Is3G=0");

    [Fact]
    public void MarketTemplateIsInstalledSetAsDefaultAndDeleted()
    {
        HttpClient admin = site.Admin();
        string folder = Path.Combine(site.Site, "Template", "Blue"), icon = Path.Combine(site.Site, "uploads", "TemplateICO", "Blue.jpg");
        try
        {
            Assert.Contains("安装成功", Install(admin));
            long id = (long)BlueId();
            // IsDefault 0 shows that installing alone does not make the template the default.
            Assert.Equal("商务蓝|200*60|Blue.jpg|0", site.Scalar($"SELECT TemplateName||'|'||LogoSize||'|'||ICO||'|'||IsDefault FROM CYNONIA_Template WHERE Id={id}"));
            Assert.True(File.Exists(icon));
            Assert.Contains("TemplateManage.aspx?Action=EditDef&Id=" + id, site.Get(admin, Manage));

            // a front PC page renders from the new default: its template, replaced by a marker
            File.WriteAllText(Path.Combine(folder, "SiteMap_PC.html"), "商务蓝模板：{{ Setting.SiteName }}");
            Assert.Contains("设置成功", site.Get(admin, Manage + "?Action=EditDef&Id=" + id));
            Assert.Equal("商务蓝模板：示例科技", site.Get(site.Client(), "/SiteMap_PC.aspx"));
            // The default is switched back before the delete below.
            Assert.Contains("设置成功", site.Get(admin, Manage + "?Action=EditDef&Id=" + site.Scalar("SELECT Id FROM CYNONIA_Template WHERE TemplatePath='Default'")));

            Assert.Contains("删除成功", site.Get(admin, Manage + "?Action=Del&Id=" + id));
            Assert.Null(BlueId());
            Assert.False(Directory.Exists(folder));
            Assert.False(File.Exists(icon));
        }
        finally
        {
            // The SQLite comparison yields 1 or 0, so only the Default row is left as the PC
            // default, even when the test fails midway.
            site.Scalar("UPDATE CYNONIA_Template SET IsDefault=(TemplatePath='Default') WHERE Is3G=0");
        }
    }

    [Fact]
    public void InstalledTemplateIsRefused()
    {
        HttpClient admin = site.Admin();
        try
        {
            Assert.Contains("安装成功", Install(admin));
            // A second install of the same template must be refused and leave exactly one row.
            Assert.Contains("该模版已经安装", Install(admin));
            Assert.Equal(1L, site.Scalar("SELECT count(*) FROM CYNONIA_Template WHERE TemplatePath='Blue'"));
        }
        finally
        {
            site.Get(admin, Manage + "?Action=Del&Id=" + BlueId());
        }
    }

    [Theory]
    [InlineData("/Sys.aspx")]
    [InlineData("/install.aspx")]
    public void SettingsAreShown(string path)
    {
        string page = site.Get(site.Admin(), path);
        // The value attribute must hold the stored SiteTitle exactly as it appears in the
        // database.
        Assert.Contains("name=\"SiteTitle\" value=\"" + site.Scalar("SELECT SiteTitle FROM CYNONIA_Setting WHERE Id=1") + "\"", page);
        Assert.Contains("name=\"CYNONIA_SN\"", page);
    }

    [Fact]
    public void RegistrationIsRefusedAndNothingIsStored()
    {
        HttpClient admin = site.Admin();
        object before = site.Scalar("SELECT SiteTitle||'|'||CYNONIA_UserName||'|'||CYNONIA_SN||'|'||RegCode FROM CYNONIA_Setting WHERE Id=1");
        // The three posts are refused in turn: first with no user name, then with no serial
        // number, and finally with both given but failing verification.
        Assert.Contains("您还未填写用户名", site.PostBack(admin, "/Sys.aspx", ("CYNONIA_UserName", ""), ("SiteTitle", "新标题")));
        Assert.Contains("您还未填写授权号", site.PostBack(admin, "/Sys.aspx", ("CYNONIA_UserName", "demo"), ("SiteTitle", "新标题")));
        Assert.Contains("验证失败", site.PostBack(admin, "/Sys.aspx", ("CYNONIA_UserName", "demo"), ("CYNONIA_SN", "SN-0001"), ("SiteTitle", "新标题")));
        // The log shows that the site sent its registration-code request out during the last post.
        Assert.Contains("www.regserver.example/user/userregistered.aspx?Action=GetRegCode", File.ReadAllText(Path.Combine(site.Run, "standin.log")));
        // None of the posts may have changed the title or the registration columns.
        Assert.Equal(before, site.Scalar("SELECT SiteTitle||'|'||CYNONIA_UserName||'|'||CYNONIA_SN||'|'||RegCode FROM CYNONIA_Setting WHERE Id=1"));
    }

    [Fact]
    public void FirstRequestForAnotherHostGoesToInstall()
    {
        // Relies on First, which the fixture captured in its constructor using a non-local Host
        // header.
        Assert.Equal(HttpStatusCode.Found, site.First.StatusCode);
        Assert.Equal("/install.aspx", site.First.Headers.Location.OriginalString);
    }

    [Fact]
    public void UploadControlRendersAndItsHandlerSavesTheFile()
    {
        // Writes a page into the served copy that registers the upload user control with Index 2
        // and a folder, so its rendered script and its File2 ids can be checked.
        File.WriteAllText(Path.Combine(site.Site, "UploadDemo.aspx"), "<%@ Page Language=\"C#\" %>\n"
            + "<%@ Register TagPrefix=\"uc\" TagName=\"Uploadfiles\" Src=\"~/Controller/Upload/Uploadfiles.ascx\" %>\n"
            + "<form runat=\"server\"><textarea id=\"Pics\" name=\"Pics\"></textarea><uc:Uploadfiles ID=\"Upload2\" runat=\"server\" Index=\"2\" Uploadfolder=\"/uploads/demo\" /></form>");
        string page = site.Get(site.Client(), "/UploadDemo.aspx");
        Assert.Contains("$(\"#File2\").uploadify({", page);
        Assert.Contains("'folder': '/uploads/demo',", page);
        Assert.Contains("<input type=\"file\" name=\"File2\" id=\"File2\" />", page);
        Assert.Contains("<div id=\"fileQueue\"", page);

        // Builds the same fields the uploadify script posts: Filename, folder and the file itself
        // as Filedata.
        MultipartFormDataContent form = new MultipartFormDataContent { { new StringContent("notes.txt"), "Filename" }, { new StringContent("/uploads/demo"), "folder" }, { new ByteArrayContent("上传内容"u8.ToArray()), "Filedata", "notes.txt" } };
        string answer = site.Client().PostAsync("/Controller/Upload/Upload.ashx?ver=0.5", form).Result.Content.ReadAsStringAsync().Result;
        // The handler answers "1|name", where name is the saved file's name inside the posted
        // folder; for example, "1|abc.txt" is read back from uploads/demo/abc.txt.
        Assert.StartsWith("1|", answer);
        Assert.Equal("上传内容", File.ReadAllText(Path.Combine(site.Site, "uploads", "demo", answer.Split('|')[1])));
    }
}
