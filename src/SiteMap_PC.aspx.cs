/*
 * Puts three values into th and displays SiteMap_PC.html. "AllClass" holds all class rows after
 * SetClstType("AllClass"), "drclabel" holds the rows from bl.GetList(""), and "drcart" holds the
 * numbers 1 to 12.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYNONIA.BLL;
using LibHelper;

namespace CYNONIA.Web
{
    public class SiteMap_PC : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        private CommonClass bcc = new CommonClass();
        private Labels bl = new Labels();
        protected void Page_Load(object sender, EventArgs e)
        {
            bcc.SetClstType("AllClass");
            System.Data.DataRowCollection drc = bcc.GetList("").Tables[0].Rows;
            th.Put("AllClass", drc);

            System.Data.DataRowCollection drc2 = bl.GetList("").Tables[0].Rows;
            th.Put("drclabel", drc2);

            // The array is filled with i+1, so dr2[0] is 1 and dr2[11] is 12.
            int[] dr2 = new int[12];
            for (int i = 0; i < 12; i++)
               dr2[i] = i+1;
            
            th.Put("drcart", dr2);

            th.Display("SiteMap_PC.html");
        }
    }
}
