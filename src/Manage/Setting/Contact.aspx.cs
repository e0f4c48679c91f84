/*
 * Edits the single contact record with id 1, which is loaded on every request. A GET turns the
 * stored ServiceTel string into HTML rows of name and phone inputs in TelStr. A postback copies
 * the form fields into the loaded model, rebuilds ServiceTel from the repeated ServiceTel and
 * ServiceTelName inputs, optionally saves a logo image into /uploads, and updates the record.
 */
using System;
using System.Data;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYNONIA.Model;
using CYNONIA.BLL;
using LibHelper;
namespace CYNONIA.Web.Manage.Setting
{
    public class Contact : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected FileUpload SiteLogo;
        protected Button btn_save;
        protected CYNONIA.BLL.Contact bc = new CYNONIA.BLL.Contact();
        protected CYNONIA.Model.Contact mc = new CYNONIA.Model.Contact();
        protected string TelStr;
        private static bool IsImageFileName(string fileName)
        {
            string mime = MimeMapping.GetMimeMapping(fileName);
            return mime != null && mime.StartsWith("image/", StringComparison.OrdinalIgnoreCase);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // A postback changes this loaded model in place, so Logo keeps its stored value unless
            // a new image is accepted.
            mc = bc.GetModel(1);

            if (IsPostBack)
            {
                mc.Address = LibHelper.GetRequest.GetString("Address", LibHelper.Method.Post, " ");
                mc.Fax = LibHelper.GetRequest.GetString("Fax", LibHelper.Method.Post, " ");
                mc.Mail = LibHelper.GetRequest.GetString("Mail", LibHelper.Method.Post, " ");
                mc.QQ = LibHelper.GetRequest.GetString("QQ", LibHelper.Method.Post, " ");
                string ServiceTel = LibHelper.GetRequest.GetString("ServiceTel", LibHelper.Method.Post, "");
                string ServiceTelName = LibHelper.GetRequest.GetString("ServiceTelName", LibHelper.Method.Post, "");
                // The repeated values are read only when the ServiceTel field is non-empty.
                if (!string.IsNullOrEmpty(ServiceTel))
                {
                    string[] tel = Request.Form.GetValues("ServiceTel");
                    string[] telName = Request.Form.GetValues("ServiceTelName");
                    string comServ = "";
                    // Numbers and names are read at the same index, so the form must post as many
                    // names as numbers. For example, ["110","120"] with ["A","B"] gives
                    // 110,A#120,B.
                    for (int i = 0; i < tel.Length; i++)
                    {
                        comServ += tel[i] + "," + telName[i];
                        if (i < tel.Length - 1)
                            comServ += "#";
                    }
                    mc.ServiceTel = comServ;
                }
                else
                {
                    // A single space is stored when no number was posted, and on GET that splits
                    // into no rows.
                    mc.ServiceTel = " ";
                }

                if (!string.IsNullOrEmpty(SiteLogo.FileName))
                {
                    string saveFileType = SiteLogo.PostedFile.ContentType;
                    // Both the browser's ContentType and the MIME type mapped from the extension
                    // must start with image/.
                    if (saveFileType.ToLower().IndexOf("image/") < 0 || !IsImageFileName(SiteLogo.FileName))
                    {
                        LibHelper.CommonLib.MsgBox("您上传的文件格式不对,请上传图片");
                    }
                    else
                    {
                        string savePath = Server.MapPath("/uploads");
                        savePath += "\\";
                        if (!Directory.Exists(savePath))
                        {
                            Directory.CreateDirectory(savePath);
                        }
                        // The logo always gets the fixed base name 3G_Logo, so a new upload with
                        // the same extension overwrites the previous file.
                        string mLogo = "3G_Logo" + Path.GetExtension(SiteLogo.FileName);
                        mc.Logo = mLogo;
                        SiteLogo.SaveAs(savePath + mLogo);
                    }
                    
                }
                // An empty Logo is stored as a single space, matching the single-space defaults of
                // the other fields.
                mc.Logo = string.IsNullOrEmpty(mc.Logo) ? " " : mc.Logo;
                mc.Tel = LibHelper.GetRequest.GetString("Tel", LibHelper.Method.Post, " ");
                bc.Update(mc);
                LibHelper.CommonLib.MsgBox("修改成功", "Contact.aspx");

            }
            else
            {
                if (!string.IsNullOrEmpty(mc.ServiceTel))
                {
                    // Entries split on '#' and then ','. Any piece with fewer than two parts is
                    // skipped, and both values are HTML-encoded before being placed in the input
                    // values.
                    string[] tels = mc.ServiceTel.Split('#');
                    for (int i = 0; i < tels.Length; i++)
                    {
                        string[] tel = tels[i].Split(',');
                        if (tel.Length < 2)
                            continue;
                        TelStr += " <tr><td class=\"tit talc\" style=\"width: 100px;\">客服名称： </td><td><input type=\"text\" value=\"" + HttpUtility.HtmlEncode(tel[1]) + "\" name=\"ServiceTelName\" />电话：<input type=\"text\" value=\"" + HttpUtility.HtmlEncode(tel[0]) + "\" name=\"ServiceTel\" /><input type=\"button\" value=\"删除\" class=\"delService\"></td></tr>" + Environment.NewLine;
                    }
                }

            }
        }
    }
}
