/*
 * Page_Load is empty, so this class adds no behaviour of its own beyond System.Web.UI.Page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using LibHelper;
using CYNONIA.BLL;

namespace CYNONIA.Web
{
    public class DownList_3G : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    }
}
