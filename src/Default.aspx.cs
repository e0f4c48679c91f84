/*
 * Default page whose load does nothing except call GetRoleUser, so whatever that call does is the
 * page's only behavior.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LibHelper;
using CYNONIA.Controller;
using CYNONIA.BLL.Extend;
namespace CYNONIA.Web
{
	public class Default : System.Web.UI.Page
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
            LibHelper.CommonLib.GetRoleUser();
		}
	}
}
