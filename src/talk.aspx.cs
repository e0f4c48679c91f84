/*
 * Reads Contact, username and txtMsg from the posted form. When username is non-empty, it builds a
 * Messages model with "none" as the fourth argument and adds it. The "message" value is set to the
 * success text only when Add returns true, and talk.html is displayed in every case.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;

namespace CYNONIA.Web
{
    public class talk : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            string contact =Request.Form["Contact"];
            string username = Request.Form["username"];
            string content = Request.Form["txtMsg"];

            // Setting the value to empty first means "message" is always present, including on GET
            // requests and failed adds.
            th.Put("message", "");
            if (!String.IsNullOrEmpty(username))
            {
                CYNONIA.Model.Messages m = new CYNONIA.Model.Messages(username, contact,  content, "none");

                bool flag = new CYNONIA.BLL.Messages().Add(m);
                if (flag)
                {
                    th.Put("message", "数据添加成功");

                }
            }
            th.Display("talk.html");
        }
    }
}
