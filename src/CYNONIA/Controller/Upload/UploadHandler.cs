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
        /// <summary>
        /// 服务器会执行或读取的文件类型，不接收
        /// </summary>
        private static readonly string[] _denyExt = { ".aspx", ".ashx", ".asmx", ".ascx", ".asax", ".master", ".config", ".cs", ".vb", ".dll", ".exe", ".svc", ".asp", ".php" };

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            HttpPostedFile file = context.Request.Files["Filedata"];
            string folder = context.Request["folder"];
            if (file == null || file.ContentLength == 0 || string.IsNullOrEmpty(folder))
            {
                context.Response.Write("0|");
                return;
            }
            string extension = Path.GetExtension(file.FileName).ToLowerInvariant();
            //只存入 /uploads 下的目录
            string root = Path.GetFullPath(context.Server.MapPath("/uploads")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string savepath = Path.GetFullPath(context.Server.MapPath(folder)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (Array.IndexOf(_denyExt, extension) >= 0 || !savepath.StartsWith(root))
            {
                context.Response.Write("0|");
                return;
            }
            if (!Directory.Exists(savepath))
            {
                Directory.CreateDirectory(savepath);
            }
            string filename = DateTime.Now.ToString("yyyyMMddHHmmss") + Guid.NewGuid().ToString("N").Substring(0, 6) + extension;
            file.SaveAs(savepath + filename);
            context.Response.Write("1|" + filename);
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
