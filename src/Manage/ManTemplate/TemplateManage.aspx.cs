/*
 * Runs the template admin page, choosing a branch from the Action query value. Setup downloads an
 * archive and an icon whose decoded URLs must start with the market prefix, unpacks the archive
 * under /Template/ and records a non-3G template row. Add loads a remote template listing into
 * ui_TempSelect. Del removes a template's folder, icon and row, and EditDef moves the default flag
 * to another row. Any other Action shows div_show. GetTemList renders the paged table rows, whose
 * links come back to this page with Action=Del or Action=EditDef; every branch uses the shared bt
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using CYNONIA.BLL;
using CYNONIA.Model;
using System.Data;
using LibHelper;
using System.Net;
namespace CYNONIA.Web.Manage.ManTemplate
{
    public partial class TemplateManage : System.Web.UI.Page
    {
        /// <summary>
        /// The business object shared by every Action branch and by GetTemList.
        /// </summary>
        private CYNONIA.BLL.Template bt = new CYNONIA.BLL.Template();
        protected string vTemplateName;//模版名称
        protected string vTemplatePath;//模版路径 

        protected void Page_Load(object sender, EventArgs e)
        {    
            string Action = Request.QueryString["Action"];
            // A missing or empty id gives 0; a non-numeric id makes Convert.ToInt32 throw a
            // FormatException.
            int ID = string.IsNullOrEmpty(Request.QueryString["id"]) ? 0 : Convert.ToInt32(Request.QueryString["id"]);
            switch (Action)
            {
                case "Setup":

                    string urldownload = LibHelper.GetRequest.GetString("Setup", LibHelper.Method.Get,"");
                    string templateicourl = LibHelper.GetRequest.GetString("ICO", LibHelper.Method.Get, "");
                    string templatenamestr = LibHelper.GetRequest.GetString("TemplateName", LibHelper.Method.Get, "");
                    string logsizestr = LibHelper.GetRequest.GetString("LogoSize", LibHelper.Method.Get, "");

                    // Each value is passed through DesDecode, and any NUL characters are stripped
                    // before the prefix check, so the check sees the cleaned text.
                    urldownload = LibHelper.CommonLib.DesDecode(urldownload).Replace("\0","");

                    templateicourl = LibHelper.CommonLib.DesDecode(templateicourl).Replace("\0", "");
                    templatenamestr = LibHelper.CommonLib.DesDecode(templatenamestr).Replace("\0", "");
                    logsizestr = LibHelper.CommonLib.DesDecode(logsizestr).Replace("\0", "");
                    //只从模版市场下载
                    const string market = "http://www.theme-market.example/";
                    if (!urldownload.StartsWith(market, StringComparison.OrdinalIgnoreCase) || !templateicourl.StartsWith(market, StringComparison.OrdinalIgnoreCase))
                        LibHelper.CommonLib.MsgBox("模版地址错误", "TemplateManage.aspx", true);

                   // Looks for an existing non-3G template of the same name. Single quotes are
                   // doubled so that a name such as O'Neil becomes O''Neil inside the SQL literal.
                   List<CYNONIA.Model.Template>  template=new CYNONIA.BLL.Template().GetModelList("[TemplateName]='"+templatenamestr.Replace("'", "''")+"' And [Is3G]=False");
                   if (template.Count > 0)
                   {
                       LibHelper.CommonLib.MsgBox("该模版已经安装，如需重新安装请先执行删除", "TemplateManage.aspx", true);
                   }

                  using (WebClient client = new WebClient())
                  {
                   // Splitting on both slash kinds makes the last element the bare file name; for
                   // example, ".../files/blue.rar" gives "blue.rar".
                   string[] storefile = urldownload.Split('/', '\\');
                   string[] iconfile = templateicourl.Split('/', '\\');
                   string storefilepath = Server.MapPath("/Template/Download/") + storefile[storefile.Length - 1];
                   client.DownloadFile(urldownload, storefilepath);
                    string iconfilepath=Server.MapPath("/uploads/TemplateICO/")+iconfile[iconfile.Length-1];
                    client.DownloadFile(templateicourl, iconfilepath);
                    // The archive is unpacked into /Template/. Del later deletes /Template/ plus
                    // TemplatePath, which is the archive name without ".rar".
                    LibHelper.CommonLib.UnRARFile(storefilepath, Server.MapPath("/Template/"));

                    CYNONIA.Model.Template model = new CYNONIA.Model.Template();
                    model.ICO =iconfile[iconfile.Length-1];
                   model.Is3G=false;
                    model.IsDefault = false ;
                    model.TemplateName = templatenamestr;
                    // Replace removes every case-sensitive ".rar" occurrence, so "blue.rar"
                    // becomes "blue", while "BLUE.RAR" stays unchanged.
                    model.TemplatePath = storefile[storefile.Length - 1].Replace(".rar", "");
                    model.LogoSize = logsizestr;
                    bt.Add(model);

                    // The downloaded archive is removed after the row is added. A failure here is
                    // ignored, so the new row stays either way.
                    try
                    {
                        System.IO.File.Delete(Server.MapPath("/Template/Download/" + storefile[storefile.Length - 1]));
                    }
                    catch { }
                    LibHelper.CommonLib.MsgBox("安装成功", "TemplateManage.aspx", true);
                  }
                    break;
                case "Add":
                    div_addtem.Visible = false;
                    div_show.Visible = false;
                    ui_TempSelect.Visible = true;

                   // Settings row 1 supplies the account values sent to the market listing.
                   CYNONIA.Model.Setting SettingModel=new CYNONIA.BLL.Setting().GetModel(1);
                 string host=Request.Url.Host;
                   // The request carries the page number, PC model, host and user name, plus m: a
                   // 32-character md5 of user name, host, password and SN concatenated in that
                   // order. The returned HTML becomes the panel's content.
                   ui_TempSelect.InnerHtml =LibHelper.CommonLib.GetHTMLByGet("http://www.theme-market.example/User/TemplateAPI.aspx?&Page=" + Request.QueryString["Page"] + "&TempModel=PC&Domain=" + host + "&UserName=" + SettingModel.CYNONIA_UserName + "&m=" + LibHelper.CommonLib.md5(SettingModel.CYNONIA_UserName + host + SettingModel.CYNONIA_PassWord + SettingModel.CYNONIA_SN, 32),"utf-8");
                    break;
                case "Del":
                    // The row is loaded first so that its folder and icon names are known before
                    // it is deleted.
                    CYNONIA.Model.Template model_Del = bt.GetModel(ID);
                    // File and folder errors are swallowed, so the row is still deleted when the
                    // folder or icon is already gone.
                    try
                    {
                        System.IO.Directory.Delete(Server.MapPath("/Template/" + model_Del.TemplatePath), true);
                        System.IO.File.Delete(Server.MapPath("/uploads/TemplateICO/" + model_Del.ICO));
                    }
                    catch { }
                    bt.Delete(ID);
                    LibHelper.CommonLib.MsgBox("删除成功", "TemplateManage.aspx", true);
                    break;
                case "EditDef":
                    // The current default is cleared only when exactly one non-3G default row
                    // exists; with zero or several such rows, the existing flags are left as they
                    // are.
                    System.Data.DataSet ds_Def = bt.GetList(" [IsDefault]=true and Is3G=false ");
                    if (ds_Def.Tables[0].Rows.Count == 1)
                    {
                        int id_old = (int)ds_Def.Tables[0].Rows[0]["Id"];
                        CYNONIA.Model.Template model_old = bt.GetModel(id_old);
                        // An empty ICO is filled with a fallback path before Update.
                        if (string.IsNullOrEmpty(model_old.ICO))
                            model_old.ICO = "/uploads/TemplateICO/index.jpg";
                        model_old.IsDefault = false;
                        bt.Update(model_old);
                    }
                    // The new default is set after the old one is cleared. If ID is the old
                    // default, it is cleared and then set again, ending as the default.
                    CYNONIA.Model.Template model_Def = bt.GetModel(ID);
                    model_Def.IsDefault = true;
                    if (string.IsNullOrEmpty(model_Def.ICO))
                        model_Def.ICO = "/uploads/TemplateICO/index.jpg";
                    bt.Update(model_Def);
                    LibHelper.CommonLib.MsgBox("设置成功", "TemplateManage.aspx", true);
                    break;
                default:
                    ui_TempSelect.Visible = false;
                    div_addtem.Visible = false;
                    div_show.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// 生成分类表格
        /// </summary>
        protected string GetTemList()
        {
            // Restricts the listing to non-3G templates; the same filter drives both the count and
            // the page query.
            string where = "Is3G=0 ";
            int recordCount = bt.GetRecordCount(where);
            int pageSize = 15;
            // The two bounds passed to GetListByPage come from the record count, 15 rows per page
            // and the "page" query key.
            int[] arr_Index = LibHelper.CommonLib.GetPagerIndex(recordCount, pageSize, "page");
            // As a side effect, the pager markup is written into the Pager cell while the rows are
            // built.
            Pager.InnerHtml = LibHelper.CommonLib.GetPagerString("TemplateManage.aspx", recordCount, pageSize, "page", "NowPage");
            System.Data.DataTable dt = bt.GetListByPage(where, "[Id] Desc", arr_Index[0], arr_Index[1]).Tables[0];
            string returnstr = string.Empty;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<tr>";
                returnstr += "<td align=\"center\">" + dt.Rows[i]["TemplateName"] + "</td>";
                returnstr += "<td align=\"center\"> <img width=\"100\" height=\"100\" src=\"/uploads/TemplateICO/" + dt.Rows[i]["ICO"] + "\"></td>";
                // The flag is compared as text because a boolean converts to "True" or "False".
                string IsDefault_show = dt.Rows[i]["IsDefault"].ToString();
                returnstr += "<td align=\"center\">" + dt.Rows[i]["LogoSize"] + "</td>";
                returnstr += "<td align=\"center\">" + (IsDefault_show == "True" ? "默认模板" : "备用模板") + "</td>";
                returnstr += "<td align=\"center\">";
                // The delete link is emitted only for non-default rows, so the default template
                // cannot be deleted from this table.
                if (Convert.ToBoolean(dt.Rows[i]["IsDefault"]) == false)
                    returnstr += " <a onclick=\"return del();\"  href=\"TemplateManage.aspx?Action=Del&Id=" + dt.Rows[i]["id"] + "\">删除</a> ";
                returnstr += (IsDefault_show == "True" ? "" : "<a href=\"TemplateManage.aspx?Action=EditDef&Id=" + dt.Rows[i]["id"] + "\">设为默认</a> ");
                returnstr += " </td>";
                returnstr += "</tr>";
            }

            return returnstr;
        }
    }
}
