/*
 * Lets the logged-in manager change the password and optionally the user name. On save, the
 * manager id comes from the LoginUserId cookie. The new password must be non-empty and typed the
 * same in both boxes, and only its md5 result is stored.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYNONIA.BLL;
using LibHelper;
using CYNONIA.BLL.Extend;
using CYNONIA.Controller;
using CYNONIA.Model;

namespace CYNONIA.Web.Manage.Setting
{
    public class ChangePass : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txt_usn;
        protected TextBox txt_pwd;
        protected TextBox txt_pwd1;
        protected Button btn_save;
        protected void Page_Load(object sender, EventArgs e)
        {
            LibHelper.CommonLib.GetRoleUser();
        }
        protected void btn_save_Click(object sender, EventArgs e)
        {
            int myid = Convert.ToInt32(LibHelper.CookiesHelper.GetCookiesValue("LoginUserId"));
            if (!string.IsNullOrEmpty(txt_pwd.Text))
            {
                // The two boxes are compared exactly, with no trimming, before the manager record
                // is loaded.
                if (txt_pwd.Text == txt_pwd1.Text)
                {
                    BLL.Manage bManage = new BLL.Manage();
                    Model.Manage model = bManage.GetModel(myid);
                    model.PassWord = LibHelper.CommonLib.md5(txt_pwd.Text, 32);
                    // A blank user name box keeps the current name, and otherwise the trimmed text
                    // replaces it.
                    if (!string.IsNullOrEmpty(txt_usn.Text))
                        model.UserName = txt_usn.Text.Trim();
                    bManage.Update(model);
                }
                else
                {
                    LibHelper.CommonLib.MsgBox("两次密码输入不一致");
                }

            }
            else
            {
                LibHelper.CommonLib.MsgBox("请输入要修改的密码");
            }
            LibHelper.CommonLib.MsgBox("修改成功", "ChangePass.aspx");


        }
    }
}
