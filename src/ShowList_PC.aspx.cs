/*
 * Renders one page of the picture list for a category and the category and its child classes. The
 * id query value is tried first as a class alias limited to the StructorPic class type, and then
 * as an integer. The resolved id drives the class name, the breadcrumb path, the record filter and
 * the pager links. The first top ad, the current page of ShowList rows and every StructorPic class
 * are also passed to th before ShowList_PC.html is displayed.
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
using LibHelper;
using CYNONIA.BLL;
using CYNONIA.Model;
using System.Data.SqlClient;
namespace CYNONIA.Web
{
    public class ShowList_PC : LibHelper.PageBase
    {
        private int id;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            CYNONIA.BLL.ShowList bbu = new CYNONIA.BLL.ShowList();
            #region 获取类别id

            string alias = LibHelper.GetRequest.GetString("id", LibHelper.Method.Get, "");
            BLL.CommonClass cls = new BLL.CommonClass();
            cls.SetClstType("AllClass");
            // Single quotes are doubled so the alias stays inside the SQL string literal; the
            // enum's GetHashCode value stands in for its number in the ClassType comparison.
            DataTable clsdt = cls.GetList(" [Alias]='" + (alias ?? "").Replace("'", "''") + "' and [ClassType]=" + ClassType.StructorPic.GetHashCode()).Tables[0];
            if (clsdt.Rows.Count != 0)
            {
                id = Convert.ToInt32(clsdt.Rows[0]["id"]);
            }
            else
            {
                // No class has this alias, so id is read as an integer; a missing or non-numeric
                // value gives 0.
                id = GetRequest.GetInt32("id", Method.Get, 0);
            }
            #endregion

            th.Put("ClassName", ClassControl.GetClassName(id, "AllClass"));	//类别名
            //类别栏目  
            string classpath = ClassControl.GetClassPath(id, "products-", ".html", "-&gt;", "AllClass", ClassType.StructorPic);
            th.Put("ClassPath", classpath);

            //栏目广告
            string arttopAD = ""; //文章页面顶部广告
            List<CYNONIA.Model.AD> arttopADList = new CYNONIA.BLL.AD().GetModelList("[AdType]=" + AdType.ArtTopAD.GetHashCode() + "");
            if (arttopADList.Count > 0)
            {
                // Only the first ArtTopAD ad is used: show type 1 builds an image link from
                // LinkUrl, PicAlt and a PicUrl under /uploads/ShowUrl/, and any other type emits
                // the stored Code unchanged.
                if (arttopADList[0].AdShowType == 1)
                    arttopAD = "<a href=\"" + arttopADList[0].LinkUrl + "\" target=\"_blank\"><img src=\"/uploads/ShowUrl/" + arttopADList[0].PicUrl + "\" alt=\"" + arttopADList[0].PicAlt + "\" border=\"0\" /></a>";
                else
                    arttopAD = arttopADList[0].Code;
            }
            th.Put("ShowAD", arttopAD);

            #region 分页并绑定
            int pagesize = 12;

            string strWhere = "";  //查询条件
            string classidlist = ClassControl.GetChildStr(id, "AllClass");  //类别id及其子类字符串

            // With id 0 the filter stays empty, so records from all classes are counted and
            // listed.
            if (id != 0)
                strWhere = "[ShowClassId] in(" + classidlist + ")";
            int count = bbu.GetRecordCount(strWhere);
            // The same count, page size and "page" key feed both the page index and the pager
            // string, so they agree; 30 records at 12 per page fill pages of 12, 12 and 6.
            int[] pageindex = CommonLib.GetPagerIndex(count, pagesize, "page");
            string pager = CommonLib.GetPagerString("products-" + id + ".html", count, pagesize, "page", "NowPage");
            DataRowCollection rows = bbu.GetListByPage(strWhere, "[Id] Desc", pageindex[0], pageindex[1]).Tables[0].Rows;

            th.Put("ShowList", rows);
            th.Put("Pager", pager);
            #endregion
            //产品分类
            List<CYNONIA.Model.CommonClass> Cinfo = cls.GetModelList("[ClassType]=" + ClassType.StructorPic.GetHashCode() + "");
            th.Put("ProClass",Cinfo);
            th.Display("ShowList_PC.html");
        }
    }
}
