/*
 * Builds the article list page for one article class. The class id is resolved first by treating
 * the id query value as an alias and otherwise as a number. That id then drives the class name and
 * breadcrumb path, an IN filter built from GetChildStr, the paged article list ordered by
 * descending Id, and the menu of child or sibling classes. The first picture-type ad is added as
 * well. Each result goes to th under a named key, and the method ends by calling Display with
 * ArticleList_PC.html.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using LibHelper;
using CYNONIA.BLL;
using CYNONIA.Model;
using CYNONIA.Controller;
using CYNONIA.BLL.Extend;

namespace CYNONIA.Web
{
    public class ArticleList_PC : LibHelper.PageBase
    {
        private int id;
        protected HtmlForm form1;
        private BLL.Article barticle = new BLL.Article();
        protected void Page_Load(object sender, EventArgs e)
        {
            string alias = LibHelper.GetRequest.GetString("id", LibHelper.Method.Get, "");
            BLL.CommonClass aliasClass = new BLL.CommonClass();
            aliasClass.SetClstType("AllClass");
            // Single quotes in the alias are doubled before it is spliced into the filter text.
            // The Article enum value's GetHashCode supplies the number compared with ClassType.
            DataTable aliasTable = aliasClass.GetList(" [Alias]='" + alias.Replace("'", "''") + "' and [ClassType]=" + LibHelper.ClassType.Article.GetHashCode()).Tables[0];
            // A matching alias row wins; otherwise id is read as an integer with default 0. For
            // example, articles-news.html, rewritten to ?id=news, resolves through its alias row,
            // while articles-12.html with no alias named 12 gives id 12.
            if (aliasTable.Rows.Count != 0)
                id = Convert.ToInt32(aliasTable.Rows[0]["id"]);
            else
                id = LibHelper.GetRequest.GetInt32("id", LibHelper.Method.Get, 0);
            th.Put("ClassName", LibHelper.ClassControl.GetClassName(id, "AllClass"));
            string path = LibHelper.ClassControl.GetClassPath(id, "articles-", ".html", "-&gt;", "AllClass", ClassType.Article);
            th.Put("ClassPath", path);
            string myChildClass = LibHelper.ClassControl.GetChildStr(id, "AllClass");
            string ArtAD = "";
            List<CYNONIA.Model.AD> list = new BLL.AD().GetModelList("[AdType]=" + LibHelper.AdType.Pic.GetHashCode());

            if (list.Count > 0)
            {
                // Only the first ad in the list is used. AdShowType 1 yields an image link to a
                // file under /uploads/ShowUrl/, and any other value emits the stored Code
                // unchanged.
                if (list[0].AdShowType == 1)
                {
                    ArtAD = "<a href=\"" + list[0].LinkUrl + "\" target=\"_blank\"><img src=\"/uploads/ShowUrl/" + list[0].PicUrl + "\" alt=\"" + list[0].PicAlt + "\" border=\"0\" /></a>";
                }
                else
                    ArtAD = list[0].Code;
            }
            th.Put("ArtAD", ArtAD);


            int PageSize = 20;
            string where = "";
            // With id 0 the filter stays empty, so the count and the listed page cover all
            // articles.
            if (id != 0)
                where = "[ArticleClassId] in(" + myChildClass + ")";
            int RecordCount = barticle.GetRecordCount(where);
            // GetPagerIndex takes the page number from the page query value, and its two results
            // go straight to GetListByPage as its last two arguments.
            int[] pagerIndex = LibHelper.CommonLib.GetPagerIndex(RecordCount, PageSize, "page");
            // Pager links use the articles-{id}.html form, which the request rewrite in Global
            // maps back to this page.
            string PagerStr = LibHelper.CommonLib.GetPagerString("articles-" + id + ".html", RecordCount, PageSize, "page", "NowPage");
            DataRowCollection ListArticle = barticle.GetListByPage(where, "[Id] Desc", pagerIndex[0], pagerIndex[1]).Tables[0].Rows;
            th.Put("ArticleList", ListArticle);
            th.Put("Pager", PagerStr);

            BLL.CommonClass bclass = new BLL.CommonClass();
            bclass.SetClstType("AllClass");
            CYNONIA.Model.CommonClass classmodel = bclass.GetModel(id);
            int ParentID = 0;
            if (classmodel != null)
            {
                // A class with nonzero Child lists its own children, and a leaf lists its
                // siblings. For example, leaf 7 under parent 3 gives [ParentId]=3. When GetModel
                // finds no class, MyStepClass is never set.
                if (classmodel.Child != 0)
                {
                    //如果是父分类
                    where = "[ParentId]=" + classmodel.id + " And [ClassType]=" + LibHelper.ClassType.Article.GetHashCode().ToString();
                }
                else
                {
                    ParentID = Convert.ToInt32(classmodel.ParentID);
                    where = "[ParentId]=" + ParentID + " And [ClassType]=" + LibHelper.ClassType.Article.GetHashCode().ToString();
                }
                th.Put("MyStepClass", bclass.GetModelList(where));
            }
            th.Display("ArticleList_PC.html");
        }
    }
}
