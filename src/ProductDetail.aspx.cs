/*
 * Public product detail page that loads a show-list record by Id, adds one to its read count and
 * saves it before rendering. It splits ShowUrl into picture and link pairs, then passes the
 * record's fields and those pairs to th by key before calling th.Display with "pro_details.html".
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LibHelper;
using CYNONIA.BLL;
using CYNONIA.Model;
using System.Text.RegularExpressions;

namespace CYNONIA.Web
{
    public class ProductDetail_3G : LibHelper.PageBase
    {
        private string[,] PicUrl;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        List<Pictures> pictures = new List<Pictures>();//图片列表
        protected void Page_Load(object sender, EventArgs e)
        {
      
            // A missing or non-numeric Id falls back to 0.
            int id = LibHelper.GetRequest.GetInt32("Id", Method.Get, 0);
            CYNONIA.Model.ShowList showlistmodel = new CYNONIA.BLL.ShowList().GetModel(id);
            if (showlistmodel == null) { LibHelper.CommonLib.MsgBox("找不到相关信息", "", true); }
            // The count is incremented and saved before display, so the page shows a total that
            // includes this view.
            showlistmodel.ReadCount = showlistmodel.ReadCount + 1;
            int ClassId = showlistmodel.ShowClassId.Value;
            string classpath = LibHelper.ClassControl.GetClassPath(ClassId, "products-", ".html", "-&gt;", "AllClass", ClassType.Product);
            th.Put("ClassName", LibHelper.ClassControl.GetClassName(ClassId, "AllClass"));
            new CYNONIA.BLL.ShowList().Update(showlistmodel);
            th.Put("ClassPath", classpath);
            th.Put("Title", showlistmodel.Title);
            th.Put("ShowUrl", showlistmodel.ShowUrl);
            if (!string.IsNullOrEmpty(showlistmodel.ShowUrl))//如果商品图片不为空,值添加到数组中 
            {
                // ShowUrl holds one picture per line, each written as "file|CYNONIA|link". For
                // example, "a.jpg|CYNONIA|/x" gives "/uploads/ShowUrl/a.jpg" and "/x".
                string[] strs = Regex.Split(showlistmodel.ShowUrl, Environment.NewLine);
                // The array is sized for every line, including blank ones. Blank lines leave null
                // slots in PicUrl but add nothing to pictures.
                PicUrl = new string[strs.Length, 2];
                for (var i = 0; i < strs.Length; i++)
                {
                    Pictures picturesmodel = new Pictures();
                    if (!string.IsNullOrEmpty(strs[i]))
                    {
                        // The pipes are escaped because Regex.Split treats the separator as a
                        // pattern.
                        string[] picstr = Regex.Split(strs[i], "\\|CYNONIA\\|");
                        string uploadpath = "/uploads/ShowUrl/";
                        uploadpath += picstr[0];
                        PicUrl[i, 0] = uploadpath;
                        // A line with no link part gets "#" as its link.
                        if (picstr.Length > 1)
                            PicUrl[i, 1] = picstr[1];
                        else
                            PicUrl[i, 1] = "#";
                        picturesmodel.PictUrl = PicUrl[i, 0];
                        picturesmodel.LinkUrl = PicUrl[i, 1];
                        pictures.Add(picturesmodel);
                    }

                }
            }

            th.Put("ShowInfo", showlistmodel.ShowInfo);
            th.Put("PicUrl", PicUrl);
            th.Put("pictures", pictures);
            th.Put("ShowType", showlistmodel.ShowType);
            th.Put("ReadCount", showlistmodel.ReadCount);
            th.Put("AddTime", showlistmodel.AddTime.ToString("yyyy-MM-dd"));
            th.Put("ShowInfo", showlistmodel.ShowInfo);
            th.Display("pro_details.html");
        }
    }
}
