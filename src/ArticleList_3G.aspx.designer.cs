namespace CYNONIA.Web
{
    public partial class ArticleList_3G
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
