/*
 * Builds the mobile article page from article-list classes and their articles. With no Id in the
 * query string it selects the top-level classes; with an Id it selects only that class. For each
 * selected class it loads the articles whose ArticleClassId is in the class's ChildStr and appends
 * a collapsible block of title links. The class list goes into th as "lc" and the generated HTML
 * as "aList" before article.html is displayed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LibHelper;
using CYNONIA.Model;
using CYNONIA.BLL;
using System.Collections.Generic;
namespace CYNONIA.Web
{
    public class Article_3G : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            CYNONIA.BLL.Article bll = new CYNONIA.BLL.Article();
            CYNONIA.BLL.CommonClass bcc = new CYNONIA.BLL.CommonClass();
            bcc.SetClstType("AllClass");


            int tempId = GetRequest.GetInt32("Id", Method.Get, 0);
            // 0 is the fallback given to GetInt32, and it adds the Depth filter. For example, Id=0
            // gives "Depth=0 And ClassType=N", while Id=7 gives "ClassType=N And Id=7".
            string top = (tempId == 0 ? "Depth=0 And " : "");


            string strCC = top + "ClassType=" + LibHelper.ClassType.ArticleList.GetHashCode() + (tempId == 0 ? "" : " And Id=" + tempId);

            List<CYNONIA.Model.CommonClass> ccList = bcc.GetModelList(strCC);
            th.Put("lc", ccList);
            string aList = "";
            for (int i = 0; i < ccList.Count; i++)
            {
                string str = ccList[i].ChildStr;
                // ChildStr is pasted inside IN (...) unchanged, so it must already be a
                // comma-separated list of class ids.
                string where = "ArticleClassId in (" + str + ")";


                List<CYNONIA.Model.Article> agArrayList = bll.GetModelList(where);
                aList += "<div data-role=collapsible data-collapsed=false><h3>" + ccList[i].ClassName + "</h3>";

                foreach (CYNONIA.Model.Article amd in agArrayList)
                {
                    aList += "<p><a href=/ArticleList_3G.aspx?Id=" + amd.id + ">" + amd.Title + "</a></p>";
                }
                aList += "</div>";

            }

            th.Put("aList", aList);
            th.Display("article.html");
        }
    }
}
