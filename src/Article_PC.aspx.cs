/*
 * Renders one article page. It loads the article by query-string Id, adds one to its read count
 * and saves it, then fills th with the title, content, class path, a short description, a side
 * list chosen by class, related ShowList items and one advert before displaying Article_PC.html.
 * The count is saved before it is put, so the page shows a count that includes this visit.
 */
using System;
using System.Data;
using System.Web;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;
using System.Collections.Generic;

namespace CYNONIA.Web
{
    /// <summary>
    /// 文章单页显示页面
    /// </summary>
    public partial class Article_PC : PageBase
    {
        protected  string NewsLabels;
        protected void Page_Load(object sender, EventArgs e)
        {
            int Id = LibHelper.GetRequest.GetInt32("Id", LibHelper.Method.Get, 0);         
            CYNONIA.BLL.Article TpArticle_Bll = new CYNONIA.BLL.Article();
            CYNONIA.Model.Article MTpArticle = TpArticle_Bll.GetModel(Id);
            if (MTpArticle == null) { LibHelper.CommonLib.MsgBox("找不到相关信息", "", true); }
            int classId = (int)MTpArticle.ArticleClassId;
            th.Put("ClassName", LibHelper.ClassControl.GetClassName(classId, "AllClass"));
            // The path is built with the articles- prefix, the .html suffix and "-&gt;", the
            // HTML-escaped form of "->", as its separator.
            string classpath = LibHelper.ClassControl.GetClassPath(classId, "articles-", ".html", "-&gt;", "AllClass", ClassType.Article);            

            //阅读次数+1
            MTpArticle.ReadCount = MTpArticle.ReadCount + 1;
            TpArticle_Bll.Update(MTpArticle);

            th.Put("ClassPath", classpath);
            th.Put("ClassId", classId);
            th.Put("Id", Id);
            th.Put("Title", MTpArticle.Title);
            th.Put("ArtContent", MTpArticle.ArtContent);
            th.Put("AddTime", MTpArticle.AddTime.ToString("yyyy-MM-dd"));
            th.Put("LinkShowIds", MTpArticle.LinkShowIds);
            th.Put("ReadCount", MTpArticle.ReadCount);
            //-关键字Description
            string Discripts = "";
            string ClearHtmlStr = LibHelper.CommonLib.ClearHTML(MTpArticle.ArtContent);
            // Plain text over 70 characters is cut and marked: a 100-character body becomes 70
            // characters plus "...", 73 in all, while 70 or fewer pass unchanged.
            if (ClearHtmlStr.Length > 70)
            {
                Discripts = ClearHtmlStr.Substring(0, 70) + "...";
            }
            else
            {
                Discripts = ClearHtmlStr;
            }
            th.Put("Description", Discripts);

            // Class 1 gets its ten newest articles by descending Id, and any other class gets its
            // sibling classes instead.
            if (classId == 1)
            {
                //-最新动态
                List<CYNONIA.Model.Article> albList2 = TpArticle_Bll.DataTableToList(TpArticle_Bll.GetListByPage("[ArticleClassId]=" + classId, "Id Desc", 0, 10).Tables[0]);
                th.Put("AboutUs", albList2);
            }
            else
            {
                //-同级分类
                CYNONIA.BLL.CommonClass Class_Bll = new CYNONIA.BLL.CommonClass();
                Class_Bll.SetClstType("AllClass");
                CYNONIA.Model.CommonClass MClass = Class_Bll.GetModel(classId);
                // With no class record, parentId stays 0, so the query lists the classes with
                // ParentId 0 other than the current one.
                int parentId = 0;
                if (MClass != null)
                {
                    parentId = MClass.ParentID.Value;
                }
                // GetHashCode on this enum yields its underlying number, so the filter compares
                // ClassType with the article class code.
                string stepWhere = "[Id]<>" + classId + " And [ParentId]=" + parentId + " And [ClassType]=" + Convert.ToString(ClassType.Article.GetHashCode());
                List<CYNONIA.Model.CommonClass> stepList = Class_Bll.GetModelList(stepWhere);
                th.Put("MyStepClass", stepList);
            }
            //-看了又看
            string[] ids;
            string zwhere;
            bool ShowLiks;
            CYNONIA.BLL.ShowList ProList_Bll = new CYNONIA.BLL.ShowList();
            zwhere = MTpArticle.LinkShowIds.Trim();
            ShowLiks = true;
            if (!string.IsNullOrEmpty(zwhere))
            {
                // A trailing comma is dropped, so "3,7," becomes "3,7" and splitting yields no
                // empty last piece.
                if (zwhere.EndsWith(","))
                {
                    zwhere = zwhere.Substring(0, zwhere.Length - 1);
                }
                ids = zwhere.Split(',');
                for (int i = 0; i <= ids.GetUpperBound(0); i++)
                {
                    int linkId;
                    // Any blank or non-integer piece turns ShowLiks off, so only a comma list of
                    // integers reaches the IN query below.
                    if (string.IsNullOrEmpty(ids[i].Trim()) || !int.TryParse(ids[i].Trim(), out linkId))
                    {
                        ShowLiks = false;
                    }
                }
            }
            else
            {
                ShowLiks = false;
            }
            th.Put("ShowLiks", ShowLiks);
            if (ShowLiks)
            {               
                List<CYNONIA.Model.ShowList> dtmsList = ProList_Bll.GetModelList(" [id] in (" + zwhere + ")");
                th.Put("dtms",dtmsList);
            }
            // This counts the pieces of the untrimmed original string: "3,7," gives 3 and an empty
            // string gives 1.
            th.Put("linkids", MTpArticle.LinkShowIds.Split(',').Length);

            string artad = "";
            List<CYNONIA.Model.AD> ad_listart = new CYNONIA.BLL.AD().GetModelList("[AdType]=" + LibHelper.AdType.SN.GetHashCode().ToString());
            if (ad_listart.Count > 0)
            {
                // Only the first SN advert is used: show type 1 builds a 325×325 image link from
                // /uploads/ShowUrl/, and any other type outputs its Code as is. With no adverts,
                // ArtAD stays empty.
                if (ad_listart[0].AdShowType == 1)
                {
                    artad = "<a href=\"" + ad_listart[0].LinkUrl + "\" target=\"_blank\"><img  width=\"325\" height=\"325\" src=\"/uploads/ShowUrl/" + ad_listart[0].PicUrl + "\" alt=\"" + ad_listart[0].PicAlt + "\" border=\"0\" /></a>";
                }
                else
                    artad = ad_listart[0].Code;
            }
            th.Put("ArtAD", artad);
            
            th.Display("Article_PC.html");
        }

    }
}
