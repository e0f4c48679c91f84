/*
 * Shows one download record, read by the numeric id query value. The class of the record
 * (DownClassType) feeds the class menu, class name, class HTML and breadcrumb path, and the cover
 * picture is served from /uploads/Down_FacePic/. Every load of the page also adds one to the
 * record's download count and saves it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LibHelper;
using CYNONIA.Controller;
using CYNONIA.BLL.Extend;

namespace CYNONIA.Web
{
    public class DownShow_PC : LibHelper.PageBase
    {
        protected HtmlForm form1;
        protected int id;
        protected string downType;
        protected void Page_Load(object sender, EventArgs e)
        {
            id = LibHelper.GetRequest.GetInt32("id", LibHelper.Method.Get, 0);
            BLL.Down bdown = new BLL.Down();
            CYNONIA.Model.Down mdown = bdown.GetModel(id);
            if (mdown == null) { LibHelper.CommonLib.MsgBox("找不到相关信息", "", true); }
            int pid = Convert.ToInt32(mdown.DownClassType);
            // DownClassType 0 means no class was chosen, and the message then points the user to
            // the site root.
            if (pid == 0)
            {
                LibHelper.CommonLib.MsgBox("该软件未选择分类，请先到后台选择分类", "/", true);
            }
            downType = LibHelper.ClassControl.getclsHtml("AllClass", LibHelper.ClassType.Down, "ShowClassId", pid, "span");
            string menulist = LibHelper.ClassControl.GetClassMenuList(pid, "", "downloads-", ".html", "AllClass", ClassType.Down, true);
            th.Put("MenuList", menulist);
            th.Put("mDown", mdown);
            // The null-conditional leaves ClassName null when no class row matches the id.
            th.Put("ClassName", new CYNONIA.BLL.CommonClass().GetModel(Convert.ToInt32(mdown.DownClassType))?.ClassName);
            th.Put("downType", downType);
            string path = LibHelper.ClassControl.GetClassPath(pid, "downloads-", ".html", "-&gt;", "AllClass", ClassType.Down);
            th.Put("ClassPath", path);
            th.Put("FacePic", "/uploads/Down_FacePic/" + mdown.FacePic);
            // The counter goes up on every page view, not on the file transfer itself, and the
            // whole model is written back through Update.
            mdown.DownNum = mdown.DownNum + 1;
            bdown.Update(mdown);
            th.Put("Id", id);
            th.Display("DownShow_PC.html");
        }
    }
}
