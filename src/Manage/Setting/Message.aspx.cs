/*
 * Lists and deletes visitor messages. Page_Load handles only Action=Del: it deletes the message
 * with the query Id when that Id is non-zero and shows a notice that leads back to Message.aspx.
 * GetMessage builds the table rows ten per page, newest Id first, and fills the Pager cell as it
 * does so.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace CYNONIA.Web.Manage.Setting
{

    public class Message : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlTableCell Pager;

        protected void Page_Load(object sender, EventArgs e)
        {

            switch (Request.QueryString["Action"])
            {
                              
                case "Del":
                    int mid = LibHelper.GetRequest.GetInt32("Id", LibHelper.Method.Get, 0);
                    // 0 is the fallback for a missing Id, so no delete is attempted and no notice
                    // is shown in that case.
                    if (mid != 0)
                    {
                        new CYNONIA.BLL.Messages().Delete(mid);
                        LibHelper.CommonLib.MsgBox("删除成功", "Message.aspx", true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets Pager.InnerHtml as a side effect, so it must run after the Pager control exists.
        /// Name, phone and content are HTML-encoded before output; the id is inserted as read.
        /// </summary>
        protected string GetMessage()
        {
            string htmlMessage = "";
            CYNONIA.BLL.Messages bll = new CYNONIA.BLL.Messages();
            int recordCount = bll.GetRecordCount("");
            const int pageSize = 10;
            int[] pageArr = LibHelper.CommonLib.GetPagerIndex(recordCount, pageSize, "page");
            Pager.InnerHtml = LibHelper.CommonLib.GetPagerString("Message.aspx", recordCount, pageSize, "page", "NowPage");
            DataTable dtList = bll.GetListByPage("", "[Id] Desc", pageArr[0], pageArr[1]).Tables[0];
            for (int i = 0; i < dtList.Rows.Count; i++)
            {
                htmlMessage += "<tr>";
                htmlMessage += "<td align=\"center\">" + HttpUtility.HtmlEncode(Convert.ToString(dtList.Rows[i]["MessageName"])) + "</td>";
                htmlMessage += "<td align=\"center\">" + HttpUtility.HtmlEncode(Convert.ToString(dtList.Rows[i]["MessageTel"])) + "</td>";
                htmlMessage += "<td style=\"width:70%;\">" + HttpUtility.HtmlEncode(Convert.ToString(dtList.Rows[i]["MessageContent"])) + "</td>";
                // The link starts with "?", so it resolves against the current page, Message.aspx.
                htmlMessage += "<td> <a href=\"?Action=Del&Id=" + dtList.Rows[i]["id"] +
                               "\">删除</a></td>";
                htmlMessage += "</tr>";
            }
            return htmlMessage;
        }
    }
}
