/*
 * Resolves a short link: it looks up the "a" query value in the ShortURL table and redirects to
 * the stored RelUrl, or writes an error text when the value is empty or not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LibHelper;
using System.Text;
using System.Data;
using CYNONIA.BLL;
using CYNONIA.DBUtility;
using CYNONIA.Model;

namespace CYNONIA.Web.URL
{
    public class Default : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
       protected void Page_Load(object sender, EventArgs e)
        {
            string urlA = LibHelper.GetRequest.GetString("a", Method.Get, "");
            if (string.IsNullOrEmpty(urlA))
            {
                Response.Write("参数地址错误");
                Response.End();
            }
            else
            {
                CYNONIA.BLL.ShortURL shortUrlBll = new CYNONIA.BLL.ShortURL();
                // Single quotes are doubled so the value stays inside the SQL literal.
                List<CYNONIA.Model.ShortURL> shortUrlList = shortUrlBll.GetModelList("[ShortUrl]='" + urlA.Replace("'", "''") + "' ");//查询数据库
                if (shortUrlList.Count <= 0)
                {
                    Response.Write("参数地址错误");
                    Response.End();
                }
                else
                {
                    // If several rows share the short code, the first one returned wins.
                    Response.Redirect(shortUrlList[0].RelUrl);
                    Response.End();
                }
            }
        }
    }
}
