/*
 * Admin start page that calls CommonLib.GetRoleUser first, then checks manager record 1 for a
 * password still at its initial value.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;


namespace CYNONIA.Web.Manage
{
    public partial class main : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CommonLib.GetRoleUser();           

            CYNONIA.BLL.Manage mg_Bll = new CYNONIA.BLL.Manage();
            CYNONIA.Model.Manage mg = mg_Bll.GetModel(1);
            // A match shows a prompt to set the admin password and points to
            // Setting/ChangePass.aspx.
            if (mg.PassWord == "079C0AA1AA551E68453C41E08F4A9531") { CommonLib.MsgBox("您还未设置默认密码，请先设置管理密码", "Setting/ChangePass.aspx", true); }
        }
    }
}
