namespace CYNONIA.Web
{
    public partial class ProductList_3G
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
