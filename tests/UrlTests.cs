/*
 * Checks that /url/ answers a stored short code with a 302 redirect to its relative address, and
 * answers a missing, unknown or apostrophe-bearing code with an error text.
 */
using Xunit;

[Collection("site")]
public class UrlTests
{
    private readonly SiteFixture site;
    public UrlTests(SiteFixture site) { this.site = site; }

    [Fact]
    public void ShortLinkRedirectsToItsAddress()
    {
        // The row must exist before the request, since the redirect target is read from it.
        site.Scalar("INSERT INTO CYNONIA_ShortURL (ShortUrl, RelUrl) VALUES ('t1', '/article-3.html')");
        HttpResponseMessage response = site.Client().GetAsync("/url/?a=t1").Result;
        Assert.Equal(System.Net.HttpStatusCode.Found, response.StatusCode);
        Assert.Equal("/article-3.html", response.Headers.Location.OriginalString);
    }

    [Theory]
    [InlineData("/url/")]
    [InlineData("/url/?a=nosuch")]
    [InlineData("/url/?a=x'y")]
    public void EmptyOrUnknownCodeIsRefused(string path)
    {
        // All three inputs must yield the same text.
        Assert.Equal("参数地址错误", site.Get(site.Client(), path));
    }
}
