/*
 * Page whose empty load handler does no work, leaving the output entirely to the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;

namespace CYNONIA.Web
{
    public partial class DownShow_3G : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
