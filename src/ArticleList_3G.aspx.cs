/*
 * Loads the article whose Id comes from the query string through the business-layer Article class.
 * It puts the resulting model into th under the key "art" and then has th display a_details.html,
 * with no further checks or processing of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;

namespace CYNONIA.Web
{
    /// <summary>
    /// 文章详细显示页面
    /// </summary>
    public partial class ArticleList_3G : PageBase
    {
        private CYNONIA.BLL.Article barticle = new CYNONIA.BLL.Article();
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-numeric Id gives 0, which finds no article.
            int id = LibHelper.GetRequest.GetInt32("Id", Method.Get, 0);
            CYNONIA.BLL.Article barticle = new CYNONIA.BLL.Article();
            CYNONIA.Model.Article art = barticle.GetModel(id);
            th.Put("art", art);

            th.Display("a_details.html");
        }
    }
}
