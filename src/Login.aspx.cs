/*
 * On a POST, hashes the posted password and looks for a loaded manager row with that user name and
 * hash; a match puts the manager id in the session and a LoginUserId cookie and redirects to the
 * admin home, otherwise an error box sends the user back to the login page.
 */
using System;
using System.Web;
using LibHelper;

namespace CYNONIA.Web
{
    /// <summary>
    /// 管理员登录：用户名和密码（md5）与 CYNONIA_Manage 比对，通过后转到后台首页
    /// </summary>
    public class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.HttpMethod != "POST")
                return;
            string userName = GetRequest.GetString("UserName", Method.Post, "");
            string passWord = CommonLib.md5(GetRequest.GetString("PassWord", Method.Post, ""), 32);
            foreach (CYNONIA.Model.Manage manage in new CYNONIA.BLL.Manage().GetModelList(""))
            {
                if (manage.UserName == userName && manage.PassWord == passWord)
                {
                    Session["LoginUserId"] = manage.id;
                    Response.Cookies.Add(new HttpCookie("LoginUserId", manage.id.ToString()));
                    // Response.Redirect ends the response, so the error box below is reached only
                    // when no row matched.
                    Response.Redirect("/Default.aspx");
                }
            }
            CommonLib.MsgBox("用户名或密码错误", "/Login.aspx");
        }
    }
}
