/*
 * Lists the ShowList items whose ShowClassId equals the Id from the query string and renders them
 * with p_details.html. It sets isPro so the template can tell whether a list came back. It also
 * declares the small Pictures data class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;


namespace CYNONIA.Web
{
    /// <summary>
    /// 产品列表显示页面
    /// </summary>
    public partial class ProductList_3G : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            bool isPro = true;
            // A missing or non-numeric Id gives 0, and so an empty list.
            int id = LibHelper.GetRequest.GetInt32("Id", Method.Get, 0);
            string sql = "ShowClassId=" + id;
            List<CYNONIA.Model.ShowList> proList = new CYNONIA.BLL.ShowList().GetModelList(sql);
            // isPro becomes false only when GetModelList returns null; an empty list still counts
            // as found and is put under proList.
            if (proList == null)
            {
                isPro = false;
            }
            else
            {
                th.Put("proList", proList);
            }
            th.Put("isPro", isPro);
            th.Display("p_details.html");
        }
    }
    /// <summary>
    /// Plain holder of a picture URL, a link URL and a title, each a get/set property over its own
    /// private field.
    /// </summary>
    public class Pictures
    {
        private string _PictUrl;
        public string PictUrl
        {
            get { return _PictUrl; }
            set { _PictUrl = value; }
        }
        private string _LinkUrl;
        public string LinkUrl
        {
            get { return _LinkUrl; }
            set { _LinkUrl = value; }
        }
        private string _title;
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
    }

}
