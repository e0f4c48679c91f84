/*
 * Public service page. It reads contact record 1, splits ServiceTel into '#'-separated number,name
 * entries, and hands th a dictionary keyed by name with the number as value before calling Display
 * on service.html.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LibHelper;
using CYNONIA.BLL.Extend;
using System.Collections.Generic;
using CYNONIA.Model;
namespace CYNONIA.Web
{
    public class Service : LibHelper.PageBase
    {
        protected HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {
            CYNONIA.Model.Contact m = new BLL.Contact().GetModel(1);
            string[] tel = m.ServiceTel.Split('#');
            Dictionary<string, string> telList = new Dictionary<string, string>();
            for (int i = 0; i < tel.Length; i++)
            {
                string[] arrTel = tel[i].Split(',');
                if (arrTel.Length < 2)
                    continue;
                // Entries with fewer than two parts are skipped, and a repeated name keeps its
                // last number. For example, 1,A#2,A gives A mapped to 2.
                telList[arrTel[1]] = arrTel[0];
            }
            th.Put("tel", telList);
            th.Display("service.html");
        }
    }
}
