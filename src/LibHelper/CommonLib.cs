/*
 * Shared web helpers: login check, alert-and-redirect scripts, paging math and links, HTML
 * stripping, MD5, HTTP GET, DES decoding, archive extraction and digit checks. GetPagerString
 * calls GetPagerIndex to get the clamped current page from the query string. Methods that use
 * HttpContext.Current must run inside a request.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace LibHelper
{
    public class CommonLib
    {
        /// <summary>
        /// 模板市场安装参数的DES密钥与向量
        /// </summary>
        private static readonly byte[] DesKey = Encoding.ASCII.GetBytes("CyTm2012");

        /// <summary>
        /// 检查管理员登录，未登录转到登录页
        /// </summary>
        public static void GetRoleUser()
        {
            HttpContext context = HttpContext.Current;
            // Login is judged only by whether the LoginUserId session value exists.
            if (context.Session["LoginUserId"] == null)
            {
                // Redirect with false does not end the response itself, so End is called next to
                // stop the rest of the page.
                context.Response.Redirect("/Login.aspx", false);
                context.Response.End();
            }
        }

        public static void MsgBox(string msg)
        {
            MsgBox(msg, "", true);
        }

        public static void MsgBox(string msg, string url)
        {
            MsgBox(msg, url, true);
        }

        /// <summary>
        /// 弹出提示后转到url（为空时后退），end 为 true 时结束响应
        /// </summary>
        public static void MsgBox(string msg, string url, bool end)
        {
            HttpResponse response = HttpContext.Current.Response;
            // JavaScriptStringEncode with true adds the quotes, so msg and url become quoted
            // string literals. An empty url means history.back().
            response.Write("<script type=\"text/javascript\">alert(" + HttpUtility.JavaScriptStringEncode(msg, true) + ");"
                + (string.IsNullOrEmpty(url) ? "history.back();" : "location.href=" + HttpUtility.JavaScriptStringEncode(url, true) + ";") + "</script>");
            if (end)
                response.End();
        }

        /// <summary>
        /// 当前页（地址参数 pageParam，默认1）的首行和末行序号，从1开始
        /// </summary>
        public static int[] GetPagerIndex(int count, int size, string pageParam)
        {
            int page = GetRequest.GetInt32(pageParam, Method.Get, 1);
            // Pages is the ceiling of count/size and at least 1, so size must be positive. With
            // count 25 and size 10 there are 3 pages, and a requested page 5 is clamped to 3,
            // giving rows 21 to 30.
            int pages = Math.Max(1, (count + size - 1) / size);
            page = Math.Min(Math.Max(page, 1), pages);
            return new int[] { (page - 1) * size + 1, page * size };
        }

        /// <summary>
        /// 分页链接，当前页使用 currentCssClass 样式
        /// </summary>
        public static string GetPagerString(string url, int count, int size, string pageParam, string currentCssClass)
        {
            int pages = Math.Max(1, (count + size - 1) / size);
            // Recovers the clamped page from the first row index: row 21 with size 10 gives page
            // 3.
            int current = (GetPagerIndex(count, size, pageParam)[0] - 1) / size + 1;
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= pages; i++)
            {
                // The page parameter is joined with & when url already has a query string,
                // otherwise with ?. Every page from 1 to pages gets a link.
                sb.Append("<a href=\"" + url + (url.Contains("?") ? "&" : "?") + pageParam + "=" + i + "\"" + (i == current ? " class=\"" + currentCssClass + "\"" : "") + ">" + i + "</a> ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 去掉HTML标记
        /// </summary>
        public static string ClearHTML(string html)
        {
            // Null gives an empty string. Each match runs from a < to the next >, and entities
            // such as &amp; are kept.
            return Regex.Replace(html ?? "", "<[^>]*>", "");
        }

        /// <summary>
        /// MD5（大写十六进制）
        /// </summary>
        public static string md5(string str, int code)
        {
            // BitConverter gives dash-separated byte pairs, and removing the dashes leaves 32
            // uppercase hex characters.
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
            return BitConverter.ToString(hash).Replace("-", "");
        }

        /// <summary>
        /// GET 请求网页内容，失败时为空字符串
        /// </summary>
        public static string GetHTMLByGet(string url, string encoding)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // GetEncoding throws ArgumentException for an unknown name, and the catch
                    // below does not handle it; only WebException gives "".
                    client.Encoding = Encoding.GetEncoding(encoding);
                    return client.DownloadString(url);
                }
            }
            catch (WebException)
            {
                return "";
            }
        }

        /// <summary>
        /// DES解密（Base64）
        /// </summary>
        public static string DesDecode(string str)
        {
            using (DES des = DES.Create())
            {
                // Zero padding strips nothing on decryption, so trailing zero bytes stay in the
                // returned text. Input must be valid Base64, and its decoded length must be a
                // multiple of eight.
                des.Padding = PaddingMode.Zeros;
                byte[] data = Convert.FromBase64String(str);
                byte[] plain = des.CreateDecryptor(DesKey, DesKey).TransformFinalBlock(data, 0, data.Length);
                return Encoding.UTF8.GetString(plain);
            }
        }

        /// <summary>
        /// 解压压缩包到目录
        /// </summary>
        public static void UnRARFile(string archive, string folder)
        {
            using (IArchive rar = ArchiveFactory.Open(archive))
            {
                foreach (IArchiveEntry entry in rar.Entries)
                {
                    // Directory entries are skipped. ExtractFullPath keeps the archive's folder
                    // structure under folder, and Overwrite replaces existing files.
                    if (!entry.IsDirectory)
                        entry.WriteToDirectory(folder, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                }
            }
        }

        /// <summary>
        /// 是否全为数字
        /// </summary>
        public static bool IsNumberic(string str)
        {
            // Only ASCII 0 to 9 count, so "-1", "1.5", null and "" all return false.
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, "^[0-9]+$");
        }
    }
}
