namespace CYNONIA.Web.Manage.ManTemplate
{
    public partial class TemplateManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ui_TempSelect;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_addtem;
        protected global::System.Web.UI.WebControls.FileUpload ICO;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_show;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell Pager;
    }
}
