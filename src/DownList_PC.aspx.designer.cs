namespace CYNONIA.Web
{
    public partial class DownList_PC
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
