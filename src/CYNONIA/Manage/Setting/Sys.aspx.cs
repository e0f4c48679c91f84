/*
 * Serves the site-settings admin page, which shows the stored site configuration on first load
 * and, on postback, checks a registration against a remote service before saving the posted
 * settings. The first load copies the first settings row into protected fields for the page
 * markup. A postback loads record 1 and builds a signature from the user name, request host,
 * password hash and serial. It then queries the registration service, and if the reply contains
 * "true" it stores the registration on the record and in application state. Finally it copies the
 * posted site fields and an optional logo upload onto the record and saves it.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYNONIA.Model;
using CYNONIA.BLL;
using LibHelper;

namespace CYNONIA.Manage.Setting
{
    public class Sys : System.Web.UI.Page
    {
        protected string SiteName;
        protected string SiteUrl;
        protected string SiteTitle;
        protected string StatisticalCode;
        protected string ShareCode;
        protected string Sitemii;
        protected string CompanyName;
        protected string ContactAddress;
        protected string ContactTel;
        protected string ContactFax;
        protected string ContactMail;
        protected string ContactName;
        protected string ContactZip;
        protected string keywords;
        protected string description;
        protected string Logo;
        protected string ContactQQ;
        protected string CYNONIA_UserName;
        protected string CYNONIA_SN;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.FileUpload SiteLogo;
        /// <summary>
        /// Settings business object used for both the initial read and the postback update.
        /// </summary>
        private CYNONIA.BLL.Setting bll = new CYNONIA.BLL.Setting();

        protected void Page_Load(object sender, EventArgs e)
        {
            CommonLib.GetRoleUser();

            // Loaded on every request but only used on first load, which reads element 0, so at
            // least one settings row must exist.
            List<CYNONIA.Model.Setting> sitelist = bll.GetModelList("");
            if (!this.IsPostBack)
            {
                ShareCode = sitelist[0].ShareCode;
                StatisticalCode = sitelist[0].StatisticalCode;
                SiteName = sitelist[0].SiteName;
                SiteUrl = sitelist[0].SiteUrl;
                SiteTitle = sitelist[0].SiteTitle;
                Sitemii = sitelist[0].Sitemii;
                CompanyName = sitelist[0].CompanyName;
                ContactAddress = sitelist[0].ContactAddress;
                ContactTel = sitelist[0].ContactTel;
                ContactFax = sitelist[0].ContactFax;
                ContactMail = sitelist[0].ContactMail;
                ContactName = sitelist[0].ContactName;
                ContactZip = sitelist[0].ContactZip;
                keywords = sitelist[0].keywords;
                description = sitelist[0].description;
                Logo = sitelist[0].Logo;
                CYNONIA_UserName = sitelist[0].CYNONIA_UserName;
                CYNONIA_SN = sitelist[0].CYNONIA_SN;
                ContactQQ = sitelist[0].ContactQQ;
            }
            else
            {
                // Postback edits the record with id 1; fields not assigned below, such as SiteName
                // or ContactFax, keep the values already stored on it.
                CYNONIA.Model.Setting model = bll.GetModel(1);
                string CYNONIA_UserNameStr = GetRequest.GetString("CYNONIA_UserName", Method.Post, "abc");

                string CYNONIA_PassWordStr = GetRequest.GetString("CYNONIA_PassWord", Method.Post, "");
                // An empty posted password keeps the stored hash, or "a" if none is stored;
                // otherwise the posted text is MD5-hashed to 32 characters, so the record never
                // holds the plain password.
                string CYNONIA_PassWord = string.IsNullOrEmpty(CYNONIA_PassWordStr) ? string.IsNullOrEmpty(model.CYNONIA_PassWord) ? "a" : model.CYNONIA_PassWord : CommonLib.md5(CYNONIA_PassWordStr, 32);

                string CYNONIA_SNStr = GetRequest.GetString("CYNONIA_SN", Method.Post, "");

                if (string.IsNullOrEmpty(CYNONIA_UserNameStr))
                {
                    CommonLib.MsgBox("您还未填写用户名", "install.aspx", true);
                }
                if (string.IsNullOrEmpty(CYNONIA_SNStr))
                {
                    CommonLib.MsgBox("您还未填写授权号", "install.aspx", true);
                }
                string Domain = Request.Url.Host;
                // Signature sent to the registration service, for example MD5 of user "u" + host
                // "site.com" + password hash + serial "s" concatenated in that order, so changing
                // the host changes the signature.
                string m = CommonLib.md5(CYNONIA_UserNameStr + Domain + CYNONIA_PassWord + CYNONIA_SNStr, 32);
                string RegedUrl = "http://www.regserver.example/user/userregistered.aspx?Action=GetRegCode&Domain=" + Domain + "&UserName=" + CYNONIA_UserNameStr + "&m=" + m;
                string RegCode = CommonLib.GetHTMLByGet(RegedUrl, "utf-8");

                if (!string.IsNullOrEmpty(RegCode))
                {


                    // Any reply containing "true" counts as success; the whole reply becomes the
                    // stored registration code.
                    if (RegCode.Contains("true"))
                    {
                        model.RegCode = RegCode;
                        model.CYNONIA_UserName = CYNONIA_UserNameStr;
                        model.CYNONIA_PassWord = CYNONIA_PassWord;
                        model.CYNONIA_SN = CYNONIA_SNStr;
                        // Application state is shared by all requests, so the new code is visible
                        // site-wide without reloading the record.
                        Application["RegCode"] = RegCode;

                    }
                    else
                    {
                        CommonLib.MsgBox("验证失败，请确认您的信息填写正确", "", true);
                    }
                }
                else
                {
                    CommonLib.MsgBox("验证失败，请确认您的信息填写正确", "", true);

                }



                // Posted site fields fall back to a single space when absent, so these columns are
                // written as non-empty.
                model.SiteUrl = GetRequest.GetString("SiteUrl", Method.Post, " ");
                model.SiteTitle = GetRequest.GetString("SiteTitle", Method.Post, " ");
                model.Sitemii = GetRequest.GetString("Sitemii", Method.Post, " ");
                model.CompanyName = GetRequest.GetString("CompanyName", Method.Post, " ");
                model.keywords = GetRequest.GetString("keywords", Method.Post, " ");
                model.description = GetRequest.GetString("description", Method.Post, " ");
                model.ShareCode = GetRequest.GetString("ShareCode", Method.Post, " ");
                model.StatisticalCode = GetRequest.GetString("StatisticalCode", Method.Post, " ");
                model.ContactQQ = GetRequest.GetString("ContactQQ", Method.Post, " ");
                if (!string.IsNullOrEmpty(SiteLogo.FileName))
                {
                    string type = SiteLogo.PostedFile.ContentType;
                    string extension = System.IO.Path.GetExtension(SiteLogo.FileName).ToLowerInvariant();
                    string[] imageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
                    // Both checks must pass: the browser-reported content type must contain
                    // "image/" and the extension must be one of the five listed.
                    if (type.ToLower().IndexOf("image/") < 0 || Array.IndexOf(imageExtensions, extension) < 0)
                    {
                        CommonLib.MsgBox("您上传的文件格式不对,请上传图片", "", true);
                        return;
                    }
                    string savepath = Server.MapPath("/uploads");
                    savepath = savepath + "\\";
                    if (!System.IO.Directory.Exists(savepath))
                    {
                        System.IO.Directory.CreateDirectory(savepath);
                    }
                    // Fixed name means a new upload replaces an earlier logo of the same
                    // extension, e.g. "logo.PNG" becomes "PC_Logo.png" in /uploads.
                    string filename = "PC_Logo" + extension;
                    if (System.IO.File.Exists(savepath + filename))
                    {
                        System.IO.File.Delete(savepath + filename);
                    }

                    // Only the file name is stored; pages resolve it relative to /uploads.
                    model.Logo = filename;
                    SiteLogo.SaveAs(savepath + filename);
                }

                // Keeps the Logo column non-empty when no logo was ever uploaded.
                model.Logo = string.IsNullOrEmpty(model.Logo) ? " " : model.Logo;
                model.ContactAddress = GetRequest.GetString("ContactAddress", Method.Post, " ");
                model.ContactTel = GetRequest.GetString("ContactTel", Method.Post, " ");
                model.ContactMail = GetRequest.GetString("ContactMail", Method.Post, " ");
                bll.Update(model);
                // After saving, the confirmation redirects back to this page.
                CommonLib.MsgBox("修改成功", "Sys.aspx", true);

            }


        }
    }
}
