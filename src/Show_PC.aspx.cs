/*
 * Renders the detail page for one show record chosen by the "Id" query value, counting the view
 * and saving the new read count first. The record's ShowUrl text is parsed line by line into
 * picture URLs and links. Links that have an entry in the short-URL table are packed into a
 * slideshow string built by FlashAD. Class path, class list and record fields are put under named
 * keys before Show_PC.html is displayed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;
using System.Collections.Generic;
using System.Web.SessionState;

namespace CYNONIA.Web
{
    public class Show_PC : LibHelper.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        private List<Pictures> pictures = new List<Pictures>();

        /// <summary>
        /// Row i holds the picture path in column 0 and its link in column 1.
        /// </summary>
        private string[,] PicUrl;

        protected void Page_Load(object sender, EventArgs e)
        {
            int id = GetRequest.GetInt32("Id", Method.Get, 0);

            CYNONIA.BLL.ShowList bll = new CYNONIA.BLL.ShowList();

            CYNONIA.Model.ShowList model = bll.GetModel(id);
            // Shown when no record matches the Id, including the default 0 used when Id is
            // missing.
            if (model == null) { LibHelper.CommonLib.MsgBox("找不到相关信息", "", true); }

            // Incremented before Update so the saved record and the displayed count both include
            // this view.
            model.ReadCount++;

            int showclassId = (int)model.ShowClassId;

            string ClassPath = ClassControl.GetClassPath(showclassId, "products-", ".html", "-&gt;", "AllClass", ClassType.AllClass);

            th.Put("ClassName", ClassControl.GetClassName(showclassId, "AllClass"));

            bll.Update(model);
            th.Put("ClassPath", ClassPath);
            th.Put("Title", model.Title);
            th.Put("ShowUrl", model.ShowUrl);

            //大图
            string PicShowStr = "";

            if (!string.IsNullOrEmpty(model.ShowUrl))
            {
                // Each line has the form "file|CYNONIA|link": "a.jpg|CYNONIA|/p/1" gives
                // "/uploads/ShowUrl/a.jpg" and "/p/1", while "b.jpg" gets the link "#".
                string[] Pics = System.Text.RegularExpressions.Regex.Split(model.ShowUrl, System.Environment.NewLine);
                // Sized to every line, so rows for empty lines stay null and are skipped for the
                // pictures list.
                PicUrl = new string[Pics.Length, 2];
                for (int i = 0; i < Pics.Length; i++)
                {
                    Pictures Item = new Pictures();
                    if (!string.IsNullOrEmpty(Pics[i]))
                    {
                        string[] PicList = System.Text.RegularExpressions.Regex.Split(Pics[i], "\\|CYNONIA\\|");
                        string ShowUrlStr = "/uploads/ShowUrl/";
                        ShowUrlStr += PicList[0];
                        PicUrl[i, 0] = ShowUrlStr;
                        if (PicList.Length > 1)
                            PicUrl[i, 1] = PicList[1];
                        else
                            PicUrl[i, 1] = "#";
                        Item.PictUrl = PicUrl[i, 0];
                        Item.LinkUrl = PicUrl[i, 1];
                        pictures.Add(Item);
                    }

                }

            }
            th.Put("ShowInfo", model.ShowInfo);
            th.Put("PicUrl", PicUrl);
            th.Put("pictures", pictures);
            th.Put("PicShowStr", PicShowStr);

            //广告图
            string PicList1 = "";
            // Counts all rows, including null ones left by empty lines.
            int picCount = PicUrl == null ? 0 : PicUrl.GetLength(0);
            if (picCount > 0)
            {
                LibHelper.FlashAD flashAD = new FlashAD();
                flashAD.Height = 400;
                flashAD.Width = 400;

                string PicArr = "";
                for (int i = 0; i < picCount; i++)
                {
                    string pic = PicUrl[i, 0];
                    CYNONIA.BLL.ShortURL bllshorturl = new CYNONIA.BLL.ShortURL();
                    // Looks up the link in the short-URL table with quotes doubled; a null link is
                    // looked up as an empty string.
                    DataTable dt = bllshorturl.GetList(" [RelUrl]='" + (PicUrl[i, 1] ?? "").Replace("'", "''") + "' ").Tables[0];
                    if(dt.Rows.Count>0)
                    {
                        string href="/url/?a="+dt.Rows[0]["ShortUrl"].ToString();
                        // Only links with a short URL become entries, each
                        // "picture|/url/?a=code|title".
                        PicArr += pic + "|" + href + "|" + model.Title;
                        PicArr += "@";
                    }
                }
                // The trailing "@" leaves an empty last element in the array.
                flashAD.PicArr = PicArr.Split('@');

                PicList1 = flashAD.GetFlashAD();
            }
            th.Put("PicList", PicList1);
            th.Put("ShowType", model.ShowType);
            th.Put("ReadCount", model.ReadCount);
            th.Put("AddTime", model.AddTime.ToString("yyyy-MM-dd"));
            th.Put("ShowInfo", model.ShowInfo);

            CYNONIA.BLL.CommonClass bllclass = new CYNONIA.BLL.CommonClass();
            bllclass.SetClstType("AllClass");
            // For an int-based enum GetHashCode returns its numeric value, so this filters on the
            // AllClass type number.
            List<CYNONIA.Model.CommonClass> classlist = bllclass.GetModelList("[ClassType]=" + LibHelper.ClassType.AllClass.GetHashCode());
            th.Put("ProClass", classlist);

            th.Display("Show_PC.html");
        }
    }
}
