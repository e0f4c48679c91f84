/*
 * Page whose load only calls GetRoleUser and does nothing else.
 */
using System;
using System.Web;
using System.Web.UI;
using LibHelper;

namespace CYNONIA.Web
{
    public class left : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            LibHelper.CommonLib.GetRoleUser();
        }
    }
}
