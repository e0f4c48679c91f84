/*
 * Loads the contact record with key 1 and passes its phone, fax, QQ, mail and address values to th
 * under fixed keys, then displays contact.html.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LibHelper;
using CYNONIA.BLL;
using CYNONIA.Model;

namespace CYNONIA.Web
{
    public class Contact : LibHelper.PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            //联系方式
            CYNONIA.BLL.Contact pr = new CYNONIA.BLL.Contact();
            // The key 1 is fixed and the fields are read with no null check, so the page relies on
            // GetModel returning a record.
            CYNONIA.Model.Contact modr = pr.GetModel(1);           
            th.Put("tel", modr.Tel);
            th.Put("fax", modr.Fax);
            th.Put("qq", modr.QQ);
            th.Put("mail", modr.Mail);
            th.Put("address", modr.Address);
            th.Display("contact.html");

        }
    }
}
