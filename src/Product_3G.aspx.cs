/*
 * Builds a nested HTML list of product classes by recursing from the root (ParentId 0), then
 * renders "product.html" with it. Each level asks the class table for its children and recurses
 * only into entries that have some.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LibHelper;
using CYNONIA.BLL;
using CYNONIA.Model;

namespace CYNONIA.Web
{
    public class Product_3G : LibHelper.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        /// <summary>
        /// 分类列表
        /// </summary>
        /// <returns></returns>
        protected string GetlistStr(int ParentId)
        {
            CYNONIA.BLL.CommonClass cinfobll = new CYNONIA.BLL.CommonClass();
            cinfobll.SetClstType("AllClass");
            // GetHashCode on an enum returns its underlying integer, so the filter compares
            // ClassType numerically.
            string workStr = "ParentId=" + ParentId + " And ClassType=" + ClassType.Product.GetHashCode();
            List<CYNONIA.Model.CommonClass> classList = cinfobll.GetModelList(workStr);
            // The top level emits bare <li> items; only the nested levels are wrapped in <ul>.
            string htmlstr = ParentId == 0 ? "" : "<ul>";
            foreach (CYNONIA.Model.CommonClass listitem in classList)
            {
                htmlstr += "<li><a href=/ProductList_3G.aspx?Id=" + listitem.id.ToString() + ">" + HttpUtility.HtmlEncode(listitem.ClassName.ToString()) + "</a>";
                // The child count filters only by ParentId, not by ClassType.
                int RecordCount = cinfobll.GetRecordCount("[ParentId]=" + listitem.id);
                if (RecordCount > 0)
                    htmlstr += GetlistStr(listitem.id);
                htmlstr += "</li>";
            }
            htmlstr += ParentId == 0 ? "" : "</ul>";
            return htmlstr;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string productStr = GetlistStr(0);
            th.Put("product", productStr);
            th.Display("product.html");
        }
    }
}
