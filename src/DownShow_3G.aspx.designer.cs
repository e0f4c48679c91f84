namespace CYNONIA.Web
{
    public partial class DownShow_3G
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
