/*
 * HTTP handler that saves the posted "Filedata" file under the folder named by the "folder"
 * request value and replies with "1|" plus the stored name. The target directory is created first
 * when it is absent.
 */
using System;
using System.IO;
using System.Web;
namespace CYNONIA.Controller.Upload
{
    /// <summary>
    /// 上传控件的接收程序（Upload.ashx）：把表单 Filedata 的文件存入 folder 目录，返回 "1|文件名"
    /// </summary>
    public class UploadHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            HttpPostedFile file = context.Request.Files["Filedata"];
            string savepath = context.Server.MapPath(context.Request["folder"]) + "\\";
            if (!Directory.Exists(savepath))
            {
                Directory.CreateDirectory(savepath);
            }
            // The name is the time as yyyyMMddHHmmss, six hex characters from a new GUID and the
            // original extension. Two uploads in the same second still get different names.
            string filename = DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 6) + Path.GetExtension(file.FileName);
            file.SaveAs(savepath + filename);
            context.Response.Write("1|" + filename);
        }

        /// <summary>
        /// False makes ASP.NET use a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }
    }
}
