/*
 * Lists the downloads for the class given by the query-string id, narrowed by a posted class
 * choice and a name keyword, twenty per page. It renders DownList_PC.html with the class menu,
 * path, class selector and pager.
 */
using System;
using System.Data;
using System.Web;
using CYNONIA.BLL;
using LibHelper;

namespace CYNONIA.Web
{
    /// <summary>
    /// 下载列表显示页面
    /// </summary>
    public partial class DownList_PC : PageBase
    {
        protected string downType;
        protected int id;
        protected void Page_Load(object sender, EventArgs e)
        {
           
            Down Down_Bll = new CYNONIA.BLL.Down();
            id = GetRequest.GetInt32("id", Method.Get, 0);

            string Myjzmenu = ClassControl.GetClassByNowIDForSec(id, "", "downloads-", ".html", "AllClass", ClassType.DownClass);
            th.Put("MenuList", Myjzmenu);

            string classpath = ClassControl.GetClassPath(id, "/downloads-", ".html", "-&gt;", "AllClass", ClassType.DownClass);
            th.Put("ClassPath", classpath);
            string ChildSql = ClassControl.GetChildStr(id, "AllClass");
            downType = ClassControl.getclsHtml("AllClass", ClassType.DownClass, "ShowClassId", 0, "span");

            int pageSize = 20;
            // An id of 0 matches every download; otherwise the id list from GetChildStr fills the
            // IN clause.
            string qwhere = (id == 0 ? "1=1" : "[DownClassType] in(" + ChildSql + ")");
            if (ClassControl.GetSelectId(Request.Form["ShowClassId"]) != 0) qwhere += " and [DownClassType] =" + ClassControl.GetSelectId(Request.Form["ShowClassId"]);           
            // The keyword from form field T1 is wrapped in % wildcards with single quotes doubled,
            // so it's becomes like '%it''s%'.
            if (!string.IsNullOrEmpty(GetRequest.GetString("T1",Method.Form,""))) qwhere += " and [DownName] like '%" + GetRequest.GetString("T1", Method.Form, " ").Replace("'", "''") + "%' ";

            string classname = ClassControl.GetClassName(id, "AllClass");
            th.Put("ClassName", string.IsNullOrEmpty(classname) ? "下载分类" : classname);

           
            int recordCount = Down_Bll.GetRecordCount(qwhere);
            // The two numbers GetPagerIndex returns for the current page are passed as the paging
            // arguments of GetListByPage, and the pager links point at downloads-{id}.html.
            int[] pageIndex = CommonLib.GetPagerIndex(recordCount, pageSize, "page");
            string showpage = CommonLib.GetPagerString("downloads-" + id + ".html", recordCount, pageSize, "page", "NowPage");
            DataRowCollection download = Down_Bll.GetListByPage(qwhere, "[Id] Desc", pageIndex[0], pageIndex[1]).Tables[0].Rows;
            th.Put("downlist", download);
            th.Put("Pager", showpage);
            th.Put("downType", downType);                    
            th.Display("DownList_PC.html");
        }
    }
}
