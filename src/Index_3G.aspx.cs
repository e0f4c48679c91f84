/*
 * Loads the Item records matching SiteType=2 through the business layer, puts the list into th as
 * "itemList" and displays index.html. It reads no request input.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LibHelper;
using CYNONIA.BLL;
using System.Collections.Generic;
namespace CYNONIA.Web
{
    public class Index_3G : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            string strW = "SiteType=2";
            List<CYNONIA.Model.Item> itemList = new Item().GetModelList(strW);
            th.Put("itemList", itemList);
            th.Display("index.html");
        }
    }
}
