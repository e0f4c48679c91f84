namespace CYNONIA.Web.Manage.Setting
{
    public partial class Item3G
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.FileUpload Pic_URL;

        protected global::System.Web.UI.WebControls.FileUpload Pic_Art;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Art_ClassType;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Art_List;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Pager;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Art_Seach;

        protected global::System.Web.UI.WebControls.FileUpload Pic_Pro;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Pro_ClassType;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Pro_List;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl Pager_Pro;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div_Pro_Seach;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl bodyui_script;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ui_script;
    }
}
