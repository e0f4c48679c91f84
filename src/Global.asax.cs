/*
 * Hooks for the application and session lifetimes. At start, any host that is not local needs a
 * registration code in Setting row 1; if there is none, the request is redirected to
 * /install.aspx, and otherwise the code is cached in Application. Each new session gets Style 1.
 * Every request whose path looks like /prefix-value.html with a known prefix is rewritten to the
 * matching .aspx page, and /message.html goes to Talk_PC.aspx.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using CYNONIA.Model;
using CYNONIA.BLL;
using CYNONIA.BLL.Extend;

namespace CYNONIA.Web
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public Global()
        {
            InitializeComponent();
        }

        protected void Application_Start(Object sender, EventArgs e)
        {
            //初始化注册码
            string domain = System.Web.HttpContext.Current.Request.Url.Host.ToLower();
            if (domain.Contains("localhost") || domain.Contains("127.0.0.1") || domain.Contains("192.168."))
            {
                return;
            }
            else {
                BLL.Setting bsetting = new BLL.Setting();
                CYNONIA.Model.Setting msetting = bsetting.GetModel(1);
                if (string.IsNullOrEmpty(msetting.RegCode))
                {
                    Application["RegCode"] = "";
                    System.Web.HttpContext.Current.Response.Redirect("/install.aspx");
                }
                else
                {
                    Application["RegCode"] = msetting.RegCode;
                }
            }
        }

        protected void Session_Start(Object sender, EventArgs e)
        {
            Session["Style"] = 1;
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
            //伪静态地址，保留原有地址参数
            string[] rules = { "articles-", "ArticleList_PC.aspx?id=", "article-", "Article_PC.aspx?Id=", "products-", "ShowList_PC.aspx?id=", "downloads-", "DownList_PC.aspx?id=", "download-", "DownShow_PC.aspx?id=" };
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(Request.Path, @"^/([a-z]+-)([^/]+)\.html$");
            // A prefix that is not in the list gives -1, and -1 % 2 is -1 in C#, so only a found
            // even index passes. For example, /article-15.html matches article- at index 2 and
            // becomes /Article_PC.aspx?Id=15& followed by any original query.
            int i = Array.IndexOf(rules, m.Groups[1].Value);
            if (m.Success && i % 2 == 0)
                Context.RewritePath("/" + rules[i + 1] + m.Groups[2].Value + "&" + Request.Url.Query.TrimStart('?'));
            else if (Request.Path == "/message.html")
                Context.RewritePath("/Talk_PC.aspx" + Request.Url.Query);
        }

        protected void Application_EndRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_Error(Object sender, EventArgs e)
        {

        }

        protected void Session_End(Object sender, EventArgs e)
        {

        }

        protected void Application_End(Object sender, EventArgs e)
        {

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
