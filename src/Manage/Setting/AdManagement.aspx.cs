/*
 * Admin page for ads, chosen by the Action query value. Del removes a record by id. Add and Edit
 * show the edit panel, and on postback they save the posted fields plus an optional image under
 * /uploads/ShowUrl/. With no Action, the ad list panel stays visible, and GetAD builds its table
 * rows and the pager. Uploads pass only if the extension maps to an image MIME type, and stored
 * images are named p_{id}_I plus the original extension.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using CYNONIA.BLL;
using LibHelper;
using CYNONIA.BLL.Extend;
using System.IO;
using CYNONIA.Controller;
using CYNONIA.Model;



namespace CYNONIA.Web.Manage.Setting
{
    public class AdManagement : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HtmlGenericControl Edit;
        protected FileUpload fLinkUrl;
        protected HtmlGenericControl AD;
        protected HtmlTableCell Pager;
        protected string Code;
        protected string PicUrl;
        protected string LinkUrl;
        protected string PicAlt;
        protected int AdShowType = 1;
        protected int AdType = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every action goes through GetRoleUser before any record is read or changed.
            LibHelper.CommonLib.GetRoleUser();
            AD.Visible = true;
            Edit.Visible = false;
            switch (Request.QueryString["Action"])
            {
                case "Del":
                    {
                        // A missing id leaves delId at 0, which is still passed to Delete.
                        int delId = 0;
                        if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                        {
                            delId = Convert.ToInt32(Request.QueryString["id"]);
                        }
                        BLL.AD bad = new BLL.AD();
                        bad.Delete(delId);
                        LibHelper.CommonLib.MsgBox("删除成功", "AdManagement.aspx");
                        break;
                    }
                case "Add":
                    {
                        AD.Visible = false;
                        Edit.Visible = true;
                        // The first GET for Add only shows the empty form, and saving happens on
                        // postback.
                        if (IsPostBack)
                        {
                            LinkUrl = LibHelper.GetRequest.GetString("LinkUrl", LibHelper.Method.Post, " ");
                            PicAlt = LibHelper.GetRequest.GetString("PicAlt", LibHelper.Method.Post, " ");
                            AdType = LibHelper.GetRequest.GetInt32("AdType", LibHelper.Method.Post, 0);
                            AdShowType = LibHelper.GetRequest.GetInt32("AdShowType", LibHelper.Method.Post, 0);
                            Code = LibHelper.GetRequest.GetString("Code", LibHelper.Method.Post, " ");
                            BLL.AD badd = new BLL.AD();
                            CYNONIA.Model.AD mad = new CYNONIA.Model.AD();
                            // The new row is first inserted with a single-space PicUrl, and the
                            // real file name is filled in below once the row exists.
                            mad.PicUrl = " ";
                            mad.LinkUrl = LinkUrl;
                            mad.PicAlt = PicAlt;
                            mad.AdShowType = AdShowType;
                            mad.AdType = AdType;
                            mad.Code = Code;
                            if (!string.IsNullOrEmpty(fLinkUrl.FileName) && !IsImageFileName(fLinkUrl.FileName))
                                LibHelper.CommonLib.MsgBox("您上传的文件格式不对,请上传图片");

                            badd.Add(mad);

                            if (!string.IsNullOrEmpty(fLinkUrl.FileName))
                            {
                                if (!IsImageFileName(fLinkUrl.FileName))
                                {
                                    LibHelper.CommonLib.MsgBox("您上传的文件格式不对,请上传图片");
                                }
                                else
                                {
                                    // The record to receive the image is taken as GetMaxId() minus
                                    // 1 and reloaded. For example, with id 42 and banner.PNG the
                                    // file becomes p_42_I.PNG, and PicUrl is updated before the
                                    // file is written.
                                    int mid = new BLL.AD().GetMaxId() - 1;
                                    CYNONIA.Model.AD mad2 = new BLL.AD().GetModel(mid);
                                    // Server.MapPath("/uploads") plus ShowUrl is the same folder
                                    // that GetAD and the article page reach through the
                                    // /uploads/ShowUrl/ URL.
                                    string savePath = Server.MapPath("/uploads");
                                    savePath += "\\ShowUrl\\";
                                    if (!Directory.Exists(savePath))
                                    {
                                        Directory.CreateDirectory(savePath);
                                    }
                                    string fileName = "p_" + mid + "_I" + Path.GetExtension(fLinkUrl.FileName);
                                    mad2.PicUrl = fileName;
                                    new BLL.AD().Update(mad2);
                                    fLinkUrl.SaveAs(savePath + fileName);
                                }
                            }
                            LibHelper.CommonLib.MsgBox("添加成功", "AdManagement.aspx");
                        }
                        break;
                    }
                case "Edit":
                    {
                        AD.Visible = false;
                        Edit.Visible = true;
                        int editId = 0;
                        if (!string.IsNullOrEmpty(Request.QueryString["id"]))
                        {
                            editId = Convert.ToInt32(Request.QueryString["id"]);
                        }

                        // An Edit without a usable id only shows the parameter message.
                        if (editId == 0)
                        {
                            LibHelper.CommonLib.MsgBox("参数错误");
                        }
                        else
                        {
                            BLL.AD badd = new BLL.AD();
                            CYNONIA.Model.AD mad = badd.GetModel(editId);
                            if (mad == null)
                                LibHelper.CommonLib.MsgBox("参数错误");
                            // The protected fields are loaded from the stored record, so on a
                            // first GET they carry its current values, and a postback then
                            // overwrites them with the form values.
                            PicUrl = mad.PicUrl;
                            LinkUrl = mad.LinkUrl;
                            PicAlt = mad.PicAlt;
                            AdShowType = mad.AdShowType;
                            AdType = mad.AdType;
                            Code = mad.Code;
                            if (IsPostBack)
                            {
                                LinkUrl = LibHelper.GetRequest.GetString("LinkUrl", LibHelper.Method.Post, " ");
                                PicAlt = LibHelper.GetRequest.GetString("PicAlt", LibHelper.Method.Post, " ");
                                AdType = LibHelper.GetRequest.GetInt32("AdType", LibHelper.Method.Post, 0);
                                AdShowType = LibHelper.GetRequest.GetInt32("AdShowType", LibHelper.Method.Post, 0);
                                Code = LibHelper.GetRequest.GetString("Code", LibHelper.Method.Post, " ");
                                mad.LinkUrl = LinkUrl;
                                mad.PicAlt = PicAlt;
                                mad.AdShowType = AdShowType;
                                mad.AdType = AdType;
                                mad.Code = Code;
                                if (!string.IsNullOrEmpty(fLinkUrl.FileName))
                                {
                                    if (!IsImageFileName(fLinkUrl.FileName))
                                    {
                                        LibHelper.CommonLib.MsgBox("您上传的文件格式不对,请上传图片");
                                    }
                                    else
                                    {
                                        string savePath = Server.MapPath("/uploads");
                                        savePath += "\\ShowUrl\\";
                                        if (!Directory.Exists(savePath))
                                        {
                                            Directory.CreateDirectory(savePath);
                                        }
                                        // The name is built from editId, so re-uploading with the
                                        // same extension replaces the earlier file, which is
                                        // deleted first.
                                        string fileName = "p_" + editId + "_I" + Path.GetExtension(fLinkUrl.FileName);
                                        if (File.Exists(savePath + fileName))
                                        {
                                            File.Delete(savePath + fileName);
                                        }
                                        mad.PicUrl = fileName;
                                        fLinkUrl.SaveAs(savePath + fileName);
                                    }
                                }

                                mad.PicAlt = PicAlt;
                                // Update runs whether or not a new image was accepted, and without
                                // a new image the stored PicUrl is kept.
                                badd.Update(mad);
                                LibHelper.CommonLib.MsgBox("修改成功", "AdManagement.aspx");
                            }
                        }
                        break;
                    }
                default:
                    {
                        AD.Visible = true;
                        Edit.Visible = false;
                        break;
                    }
            }
        }
        /// <summary>
        /// The check uses the extension only. For example, a.jpg maps to image/jpeg and passes,
        /// while a.txt maps to text/plain and fails; unknown extensions map to
        /// application/octet-stream and fail.
        /// </summary>
        private static bool IsImageFileName(string fileName)
        {
            string mime = MimeMapping.GetMimeMapping(fileName);
            return mime != null && mime.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Returns the HTML table rows for one page of ads, newest Id first. As a side effect it
        /// fills Pager.InnerHtml, so a call also sets the pager cell.
        /// </summary>
        protected string GetAD()
        {
            string s = "";
            BLL.AD badd = new BLL.AD();
            int RecordCount = badd.GetRecordCount("");
            int PageSize = 10;
            int[] pagerIndex = LibHelper.CommonLib.GetPagerIndex(RecordCount, PageSize, "page");
            Pager.InnerHtml = LibHelper.CommonLib.GetPagerString("AdManagement.aspx", RecordCount, PageSize, "page", "NowPage");
            DataTable dtable = badd.GetListByPage("", "[Id] Desc", pagerIndex[0], pagerIndex[1]).Tables[0];
            for (int i = 0; i < dtable.Rows.Count; i++)
            {
                s += "<tr align=\"center\">";
                s = s + "<td>" + dtable.Rows[i]["id"] + "</td>";
                // Rows whose AdType equals the Img member's number get a 280x100 preview, and all
                // others get 100x100.
                if (dtable.Rows[i]["AdType"].ToString() == LibHelper.AdType.Img.GetHashCode().ToString())
                {
                    s = s + "<td><img width=\"280\" height=\"100\" src=\"/uploads/ShowUrl/" + dtable.Rows[i]["PicUrl"] + "\"></td>";

                }
                else
                {
                    s = s + "<td><img width=\"100\" height=\"100\" src=\"/uploads/ShowUrl/" + dtable.Rows[i]["PicUrl"] + "\"></td>";
                }
                // Enum.Parse turns the stored number text into the AdType member name. A number
                // with no matching member comes back as the number itself, and any other text
                // makes Parse throw.
                s = s + "<td>" + Enum.Parse(typeof(LibHelper.AdType), dtable.Rows[i]["AdType"].ToString()).ToString() + "</td>";
                // The links use Id, and ASP.NET query string lookup ignores case, so
                // Request.QueryString["id"] still finds it.
                s = s + "<td><a href=\"?Action=Edit&Id=" + dtable.Rows[i]["id"] + "\">修改</a> <a href=\"?Action=Del&Id=" + dtable.Rows[i]["id"] + "\">删除</a></td>";
                s += "</tr>";
            }
            return s;
        }
    }
}
