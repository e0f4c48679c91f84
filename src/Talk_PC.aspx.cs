/*
 * Saves a visitor message when the query has Action=Add, then renders one page of articles for a
 * category and its child classes. The message comes from the Contact, username and txtMsg form
 * fields. The id query value is tried first as a class alias with no class type filter, and then
 * as an integer. The resolved id drives the class name, the article breadcrumb, the filter and
 * pager links. The first top ad, the current page of 20 articles and the About Us list are passed
 * to th before Talk_PC.html is displayed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LibHelper;
using CYNONIA.BLL;
using CYNONIA.Model;
using System.Data.SqlClient;
namespace CYNONIA.Web
{
    public class Talk_PC : LibHelper.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        private CYNONIA.BLL.Article barticle = new CYNONIA.BLL.Article();//资讯
        private int id;
        protected void Page_Load(object sender, EventArgs e)
        {
            
             // The email value is read from the form field named Contact, not from a field named
             // Email.
             string Email=Request.Form["Contact"];
            string username=Request.Form["username"];
            string msg=Request.Form["txtMsg"];
            // The string == comparison is case-sensitive, so only the exact value "Add" takes the
            // save path.
            if (Request.QueryString["Action"] == "Add")
            {
                // A null or empty value in any of the three fields leads to the incomplete-form
                // message.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(msg))
                {
                    CommonLib.MsgBox("请将信息填写完整", "", true);
                }
                // The constructor receives name, contact and message in that order, plus the
                // literal string "none".
                CYNONIA.Model.Messages Mess = new CYNONIA.Model.Messages(username, Email, msg, "none");
                bool result = new CYNONIA.BLL.Messages().Add(Mess);
                // Success and failure show different messages, but both pass message.html to
                // MsgBox.
                if (result)
                    CommonLib.MsgBox("留言成功", "message.html", true);
                else
                    CommonLib.MsgBox("留言失败", "message.html", true);
            }
            #region 获取类别id

            string alias = LibHelper.GetRequest.GetString("id", LibHelper.Method.Get, "");
            BLL.CommonClass cls = new BLL.CommonClass();
            cls.SetClstType("AllClass");
            // Unlike the picture list, this lookup does not filter on ClassType, so a class of any
            // type with this alias matches.
            DataTable clsdt = cls.GetList(" [Alias]='" + (alias ?? "").Replace("'", "''") + "' ").Tables[0];
            if (clsdt.Rows.Count != 0)
            {
                id = Convert.ToInt32(clsdt.Rows[0]["id"]);
            }
            else
            {
                id = GetRequest.GetInt32("id", Method.Get, 0);
            }

            #endregion


            th.Put("ClassName", ClassControl.GetClassName(id, "AllClass"));	//类别名
            //类别栏目  
            string classpath = ClassControl.GetClassPath(id, "articles-", ".html", "-&gt;", "AllClass", ClassType.StructorArticle);
            th.Put("ClassPath", classpath);
            // The child id string is built here but used in the filter only when id is not 0.
            string classidlist = ClassControl.GetChildStr(id, "AllClass");  //类别id及其子类字符串



            //栏目广告
            string arttopAD = ""; //文章页面顶部广告
            List<CYNONIA.Model.AD> arttopADList = new CYNONIA.BLL.AD().GetModelList("[AdType]=" + AdType.ArtTopAD.GetHashCode() + "");
            if (arttopADList.Count > 0)
            {
                // Same ad rule as the picture list, but the result is passed under the ArtAD key.
                if (arttopADList[0].AdShowType == 1)
                    arttopAD = "<a href=\"" + arttopADList[0].LinkUrl + "\" target=\"_blank\"><img src=\"/uploads/ShowUrl/" + arttopADList[0].PicUrl + "\" alt=\"" + arttopADList[0].PicAlt + "\" border=\"0\" /></a>";
                else
                    arttopAD = arttopADList[0].Code;
            }
            th.Put("ArtAD", arttopAD);

            #region 分页并绑定
            int pagesize = 20;

            string strWhere = "";  //查询条件

            // With id 0 the filter stays empty, so articles from all classes are counted and
            // listed.
            if (id != 0)
            {
                strWhere = "[ArticleClassId] in(" + classidlist + ")";
            }
            int count = barticle.GetRecordCount(strWhere);
            int[] pageindex = CommonLib.GetPagerIndex(count, pagesize, "page");
            // Pager links are built from the numeric id, not the alias: for example, id 5 gives
            // "articles-5.html" as the link base.
            string pager = CommonLib.GetPagerString("articles-" + id + ".html", count, pagesize, "page", "NowPage");
            DataRowCollection rows = barticle.GetListByPage(strWhere, "[Id] Desc", pageindex[0], pageindex[1]).Tables[0].Rows;

            th.Put("ArticleList", rows);
            th.Put("Pager", pager);
            #endregion

            //关于我们
            // About Us is the first ten articles of class 1, newest first, whatever category is
            // being viewed.
            List<CYNONIA.Model.Article> AboutUs = barticle.DataTableToList(barticle.GetListByPage("[ArticleClassId]=1", "Id Desc", 0, 10).Tables[0]);
            th.Put("AboutUs", AboutUs);
            th.Display("Talk_PC.html");
        }
    }
}
