namespace CYNONIA.Web
{
    public partial class Article_PC
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
