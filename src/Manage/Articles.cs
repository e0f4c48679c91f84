/*
 * Admin page for managing articles, dispatched by the Action query value: "Add" and "Edit" show
 * the edit panel on first load and save form data on postback, "Del" removes an article, and any
 * other value shows the list panel. On the first load, the form content is placed in protected
 * string fields, and GetArticleList returns the table rows as HTML. Saves go through the Article
 * business object and then call MsgBox with a message and Articles.aspx as the target.
 * GetArticleList also writes the pager markup into Pager as a side effect, so it must run on the
 * same request that renders that cell.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;
using System.Data;

namespace CYNONIA.Web.Manage
{
    /// <summary>
    /// 内容管理
    /// </summary>
    public class Articles : System.Web.UI.Page
    {
        /// <summary>
        /// Business objects kept for the page's lifetime: bshowlist supplies the product link
        /// lists, barticle handles article reads and writes, and ballclass resolves class names in
        /// the list.
        /// </summary>
        private CYNONIA.BLL.ShowList bshowlist = new CYNONIA.BLL.ShowList();//商品
        private CYNONIA.BLL.Article barticle = new CYNONIA.BLL.Article();//文章
        private CYNONIA.BLL.CommonClass ballclass = new CYNONIA.BLL.CommonClass();//分类
        private CYNONIA.BLL.Labels blabels = new CYNONIA.BLL.Labels();//标签
        /// <summary>
        /// Protected fields that Page_Load fills on the first load of Add and Edit, so that the
        /// edit form can render them.
        /// </summary>
        protected string productids;
        /// <summary>
        /// The two-element default array is replaced whenever StringFromProduct is called.
        /// </summary>
        protected string[] products = new string[2];//商品链接
        protected string articleClass;//文章分类
        protected string labelstr;
        protected string articlecontent;
        protected string title;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_show;
        protected System.Web.UI.HtmlControls.HtmlTableCell Pager;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div_edit;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Called before the switch, so it runs for every action, including deletes and the
            // plain list view.
            LibHelper.CommonLib.GetRoleUser();
            // The empty filter loads every show-list record on each request, although only the
            // first loads of Add and Edit use them.
            List<CYNONIA.Model.ShowList> showListCollection = bshowlist.GetModelList("");
            // Convert.ToInt32 returns 0 for a missing id, so a request without id looks up article
            // 0.
            int id = Convert.ToInt32(Request.QueryString["id"]);
            // The default class selector has nothing selected (0); the first load of Edit rebuilds
            // it with the article's class selected.
            articleClass = LibHelper.ClassControl.getclsHtml("AllClass", ClassType.WebSite, "articleClassId", 0, "span");
            // The comparison is case-sensitive; a missing or unknown Action goes to the default
            // list view.
            switch (Request.QueryString["Action"])
            {
                #region 添加文章
                case "Add":
                    if (!IsPostBack)
                    {
                        div_edit.Visible = true;
                        div_show.Visible = false;
                        // An empty id string means no product is preselected.
                        products = ClassControl.StringFromProduct(showListCollection,"");
                        articleClass = LibHelper.ClassControl.getclsHtml("AllClass", ClassType.WebSite, "articleClassId", 0, "span");
                        
                    }
                    else //提交添加文章
                    {
                        // A new article starts with ReadCount 0 and LinkShowIds " ". Title and
                        // content fall back to " " when they are not posted.
                        CYNONIA.Model.Article article = new CYNONIA.Model.Article();
                        article.AddTime = System.DateTime.Now;
                        article.ArtContent = LibHelper.GetRequest.GetString("ArtContent", Method.Post," ");
                        article.ReadCount = 0;
                        article.ArticleClassId = LibHelper.ClassControl.GetSelectId(Request.Form["articleClassId"]);
                        article.Title = LibHelper.GetRequest.GetString("title", Method.Post, " ");
                        article.LinkShowIds = " ";
                        barticle.Add(article);
                        LibHelper.CommonLib.MsgBox("添加成功", "Articles.aspx", true);
                    }
                    break;
                #endregion
                #region 修改文章
                case "Edit":
                    // The article is loaded on both the first load and the postback. Fields the
                    // postback doesn't assign, such as ReadCount and IsSys, keep their stored
                    // values through Update.
                    CYNONIA.Model.Article act = barticle.GetModel(id);//文章模型
                    if (act == null)
                        LibHelper.CommonLib.MsgBox("参数错误");
                    if (IsPostBack)// 提交修改文章
                    {
                        // AddTime is reset on every edit, so the list's date column shows the last
                        // save. LinkShowIds is overwritten with " " each time.
                        act.AddTime = System.DateTime.Now;
                        act.ArtContent = LibHelper.GetRequest.GetString("ArtContent", Method.Post, " ");
                        act.ArticleClassId = LibHelper.ClassControl.GetSelectId(Request.Form["articleClassId"]);
                        act.Title = LibHelper.GetRequest.GetString("title", Method.Post, " ");
                        act.LinkShowIds = " ";
                        barticle.Update(act);
                        LibHelper.CommonLib.MsgBox("修改成功", "Articles.aspx", true);
                    }
                    else
                    {
                        // ArticleClassId is nullable, and .Value requires the stored article to
                        // have a class id.
                        articleClass = LibHelper.ClassControl.getclsHtml("AllClass", ClassType.WebSite, "articleClassId", act.ArticleClassId.Value, "span");
                        div_edit.Visible = true;
                        div_show.Visible = false;
                        products = LibHelper.ClassControl.StringFromProduct(showListCollection, "");
                        articlecontent = act.ArtContent;
                        title = act.Title;
                        productids = act.LinkShowIds;
                        // This second call uses the article's stored ids, so its result replaces
                        // the one from the call above.
                        products = LibHelper.ClassControl.StringFromProduct(showListCollection, productids);//切换显示列表
                    }
                    break;
                #endregion
                #region 删除文章
                case "Del":
                    // For a missing article the null-conditional gives null, which is not == true,
                    // so the delete goes ahead with that id.
                    bool issys = new CYNONIA.BLL.Article().GetModel(id)?.IsSys == true;
                    if (issys)
                        LibHelper.CommonLib.MsgBox("系统文章不能删除", "", true);
                    else
                    {
                        new CYNONIA.BLL.Article().Delete(id);
                        LibHelper.CommonLib.MsgBox("删除成功", "Articles.aspx", true);
                    }
                    break;
                #endregion
                default:
                    div_edit.Visible = false;
                    div_show.Visible = true;
                    break;
            }
        }
        /// <summary>
        /// 获取内容管理列表
        /// </summary>
        protected string GetArticleList()
        {
            // The always-true base lets every optional filter be appended with " And".
            string strWhere = "  1=1";
            if (!string.IsNullOrEmpty(Request["sKey"]))//关键词
            {
                // Single quotes are doubled so the keyword stays inside the literal; for example,
                // O'Neil becomes '%O''Neil%'.
                strWhere += " And [Title] Like '%" + Request["sKey"].Replace("'", "''") + "%'";
            }
            int ClassId = LibHelper.ClassControl.GetSelectId(Request["articleClassId"]);
            if (ClassId != 0)
            {
                // The string returned for the chosen class goes directly inside In(...).
                string strClassId = LibHelper.ClassControl.GetChildStr(ClassId, "AllClass");
                strWhere += " And [ArticleClassId] In(" + strClassId + ")";
            }
            // The count uses the same filter as the page query, so the pager and the rows agree.
            int RecordCount = barticle.GetRecordCount(strWhere);
            int PageSize = 10;
            // The two returned values are passed as the paging bounds to GetListByPage below.
            int[] PageIndex = LibHelper.CommonLib.GetPagerIndex(RecordCount, PageSize, "page");
            Pager.InnerHtml = LibHelper.CommonLib.GetPagerString("Articles.aspx", RecordCount, PageSize, "page", "NowPage");
            // Rows are ordered newest first by descending Id.
            DataTable dt = barticle.GetListByPage(strWhere, "[Id] Desc", PageIndex[0], PageIndex[1]).Tables[0];
            string htmlStr = string.Empty;
            for (var i = 0; i < dt.Rows.Count; i++)
            {
                htmlStr += "<tr>";
                htmlStr += "<td>" + dt.Rows[i]["id"] + "</td>";
                // The title is HTML-encoded before output; the numeric id is inserted as is.
                htmlStr += "<td><a href=\"/article-" + dt.Rows[i]["id"] + ".html\"  target=\"_blank\" >" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["Title"])) + "</a></td>";
                // Class id 0 shows the "no class" text without a lookup; any other id costs one
                // class query per row.
                htmlStr += "<td>" + (Convert.ToInt32(dt.Rows[i]["ArticleClassId"]) == 0 ? "暂无分类" : HttpUtility.HtmlEncode(ballclass.GetModel(Convert.ToInt32(dt.Rows[i]["ArticleClassId"])).ClassName)) + "</td>";
                htmlStr += "<td>" + Convert.ToDateTime(dt.Rows[i]["AddTime"]).ToString("yyyy-MM-dd") + "</td>";
                htmlStr += "<td> ";
                htmlStr += "<a href=\"Articles.aspx?Action=Edit&Id=" + dt.Rows[i]["id"] + "\">修改</a> ";
                // Only non-system rows get a delete link; the Del action checks IsSys again on the
                // server.
                if (!Convert.ToBoolean(dt.Rows[i]["IsSys"]))
                {
                    htmlStr += " <a onclick=\"return del();\"  href=\"Articles.aspx?Action=Del&Id=" + dt.Rows[i]["id"] + "\">删除</a> ";
                }
                htmlStr+=" </td>";
            }
            return htmlStr;

        }
    }
}
