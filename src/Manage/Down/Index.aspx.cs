/*
 * Manages download records according to the Action query value, after CommonLib.GetRoleUser runs
 * on every request. Add and Edit show the edit panel. On postback they read the posted fields with
 * SetFromGet, copy them onto a model with BindMode and save through BLL.Down, storing an optional
 * image under /uploads/Down_FacePic. Del removes the record with the query id. Any other Action
 * shows the list panel and builds paged table rows into strList. The protected fields carry values
 * from the request, or from the stored record on the first Edit load, to BindMode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using CYNONIA.BLL;
using LibHelper;
namespace CYNONIA.Web.Manage.Down
{
    public class Index : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl sEdit;
        protected System.Web.UI.WebControls.FileUpload FacePic;
        protected System.Web.UI.HtmlControls.HtmlGenericControl sList;
        protected System.Web.UI.HtmlControls.HtmlTableCell Pager;
        protected string strList;
        protected string DownName;
        protected int DownClassType;
        protected string DownVer;
        protected string DownMust;
        protected string DownSpace;
        /// <summary>
        /// Defaults to today's date at midnight, the same fallback SetFromGet uses when AddTime is
        /// not posted.
        /// </summary>
        protected DateTime AddTime=DateTime.Now.Date;
        protected int DownNum;
        protected string DownInfo;
        protected string DownUrl;
        /// <summary>
        /// Reads POST form values, not the query string. Missing strings fall back to a single
        /// space, DownNum falls back to 0 and AddTime to today. DownClassType comes from
        /// ClassControl.GetSelectId applied to the raw form value.
        /// </summary>
        protected void SetFromGet()
        {
            DownName = LibHelper.GetRequest.GetString("DownName", LibHelper.Method.Post, " ");
            DownClassType = ClassControl.GetSelectId( Request.Form["DownClassType"]);
            DownVer = LibHelper.GetRequest.GetString("DownVer", LibHelper.Method.Post, " ");
            DownMust = LibHelper.GetRequest.GetString("DownMust", LibHelper.Method.Post, " ");
            DownSpace = LibHelper.GetRequest.GetString("DownSpace", LibHelper.Method.Post, " ");
            AddTime = LibHelper.GetRequest.GetDateTime("AddTime", LibHelper.Method.Post, DateTime.Now.Date);
            DownNum = LibHelper.GetRequest.GetInt32("DownNum", LibHelper.Method.Post, 0);

            // The description is taken from the ArtContent form field, not a field named after
            // DownInfo.
            DownInfo = LibHelper.GetRequest.GetString("ArtContent", LibHelper.Method.Post, " ");
            DownUrl = LibHelper.GetRequest.GetString("DownUrl", LibHelper.Method.Post, " ");
        }
        /// <summary>
        /// Copies the nine editable fields onto md and returns that same instance. Only "Add" sets
        /// FacePic, to a single-space placeholder. Edit leaves the stored FacePic untouched, so the
        /// old image stays unless a new one is uploaded.
        /// </summary>
        protected CYNONIA.Model.Down BindMode(CYNONIA.Model.Down md, string action)
        {
            md.AddTime = AddTime;
            md.DownClassType = DownClassType;
            md.DownInfo = DownInfo;
            md.DownMust = DownMust;
            md.DownName = DownName;
            md.DownNum = DownNum;
            md.DownSpace = DownSpace;
            md.DownUrl = DownUrl;
            md.DownVer = DownVer;
            if (action == "Add")
                md.FacePic = " ";

            return md;
        }
        protected string FacePicStr;
        protected string li_careful;
        protected void Page_Load(object sender, EventArgs e)
        {
            CommonLib.GetRoleUser();
            // Id from the query string, 0 when absent. Only Edit and Del use it.
            int DownId = LibHelper.GetRequest.GetInt32("id", LibHelper.Method.Get, 0);
            CYNONIA.BLL.Down bll = new CYNONIA.BLL.Down();
            switch (LibHelper.GetRequest.GetString("Action", LibHelper.Method.Get, ""))
            {
                #region 增加
                case "Add":

                    sEdit.Visible = true;
                    sList.Visible = false;
                    li_careful = "";

                    if (IsPostBack)
                    {
                        SetFromGet();

                        CYNONIA.Model.Down mdAdd = new CYNONIA.Model.Down();
                        // 0 means no class was selected. Whether MsgBox stops the rest of the
                        // request is decided inside CommonLib.
                        if (DownClassType == 0)
                            CommonLib.MsgBox("请先选择分类", "", true);
                        // GetMimeMapping works from the file extension only. For example, "a.png"
                        // maps to image/png and passes, while "a.txt" does not.
                        if (!string.IsNullOrEmpty(FacePic.FileName) && !MimeMapping.GetMimeMapping(FacePic.FileName).StartsWith("image/"))
                            CommonLib.MsgBox("您上传的文件格式不对,请上传图片", "", true);

                        // The record is saved before the image is handled, because the image file
                        // name needs the id the new record receives.
                        mdAdd = BindMode(mdAdd, "Add");
                        bll.Add(mdAdd);


                        if (!string.IsNullOrEmpty(FacePic.FileName))
                        {
                            // The first row of the list ordered Id Desc is taken as the record
                            // just added. Rows[0] exists because the Add above has just inserted a
                            // row.
                            System.Data.DataSet ds1 = bll.GetList(1, "", "Id Desc");
                            int nowMaxID = (int)ds1.Tables[0].Rows[0]["Id"];
                            CYNONIA.Model.Down mdNow = bll.GetModel(nowMaxID);
                            string upPath = Server.MapPath("/uploads");
                            upPath += "\\Down_FacePic\\";
                            if (!System.IO.Directory.Exists(upPath))
                            {
                                System.IO.Directory.CreateDirectory(upPath);
                            }
                            // For id 42 and the upload "logo.PNG", this gives "p_42_Down.PNG". The
                            // name is stored on the record before the file is written.
                            string fileName = "p_" + nowMaxID+"_Down" + System.IO.Path.GetExtension(FacePic.FileName);
                            mdNow.FacePic = fileName;
                            bll.Update(mdNow);
                            FacePic.SaveAs(upPath + fileName);
                        }
                        CommonLib.MsgBox("添加成功", "index.aspx", true);
                    }
                    break;
                #endregion

                #region 修改
                case "Edit":
                    // The record is loaded on both GET and postback. A null result is reported as
                    // a parameter error.
                    CYNONIA.Model.Down md = bll.GetModel(DownId);
                    if (md == null)
                        CommonLib.MsgBox("参数错误", "", true);

                    sEdit.Visible = true;
                    sList.Visible = false;


                    // On the first GET the fields are filled from the stored record so the form
                    // shows the current values. li_careful adds the note that image fields can be
                    // left empty to keep the current image.
                    if (!IsPostBack)
                    {
                        DownName = md.DownName;
                        DownClassType = (int)md.DownClassType;
                        DownVer = md.DownVer;
                        DownMust = md.DownMust;
                        DownSpace = md.DownSpace;
                        AddTime = md.AddTime;
                        DownNum = (int)md.DownNum;
                        DownInfo = md.DownInfo;
                        DownUrl = md.DownUrl;
                        li_careful = "注：缩略图和展示图若不修改，则放空";
                    }
                    else
                    {
                        SetFromGet();
                        // BindMode runs before the image step, so a newly uploaded FacePic name
                        // replaces the one BindMode left in place. Because the name uses DownId,
                        // re-uploading with the same extension writes over the previous file.
                        md = BindMode(md, "Edit");
                        if (!string.IsNullOrEmpty(FacePic.FileName) && !MimeMapping.GetMimeMapping(FacePic.FileName).StartsWith("image/"))
                            CommonLib.MsgBox("您上传的文件格式不对,请上传图片", "", true);
                        if (!string.IsNullOrEmpty(FacePic.FileName))
                        {
                            string upPath = Server.MapPath("/uploads");
                            upPath += "\\Down_FacePic\\";
                            if (!System.IO.Directory.Exists(upPath))
                            {
                                System.IO.Directory.CreateDirectory(upPath);
                            }
                            string fileName = "p_" + DownId+"_Down" + System.IO.Path.GetExtension(FacePic.FileName);
                            md.FacePic = fileName;
                            FacePic.SaveAs(upPath + fileName);
                        }
                    

                        bll.Update(md);
                        CommonLib.MsgBox("修改成功", "Index.aspx", true);
                    }
                    break;
                #endregion

                #region 删除
                // Both panels are hidden, the record with the query id is deleted and the message
                // returns to Index.aspx.
                case "Del":
                    sEdit.Visible = false;
                    sList.Visible =false;
                    new CYNONIA.BLL.Down().Delete(DownId);
                    CommonLib.MsgBox("删除成功", "Index.aspx", true);

                    break;
                #endregion

              
                default:


                    sEdit.Visible = false;
                    sList.Visible = true;
                    // The total count, the page size of 20 and the "page" parameter feed both
                    // GetPagerIndex and the pager HTML. The two values GetPagerIndex returns
                    // become the bounds passed to GetListByPage.
                    int recordCount = bll.GetRecordCount("");
                    const int pageSize = 20;
                    int[] pageArr = CommonLib.GetPagerIndex(recordCount, pageSize, "page");
                    Pager.InnerHtml = CommonLib.GetPagerString("index.aspx", recordCount, pageSize, "page", "NowPage");
                    DataTable dtList = bll.GetListByPage("", "[Id] Desc", pageArr[0], pageArr[1]).Tables[0];
                    for (int i = 0; i < dtList.Rows.Count; i++)
                    {
                        strList += "<tr>";
                        // The name links to the public /download-{id}.html page. The delete link
                        // follows its href only when del() returns true, since a false return from
                        // onclick cancels the navigation.
                        strList += "<td><a href=\"/download-" + dtList.Rows[i]["id"]
                                   + ".html\"  target=\"_blank\" >" + dtList.Rows[i]["DownName"] + "</a></td>";
                        strList += "<td>" + dtList.Rows[i]["DownVer"] + "</td>";
                        strList += "<td>" + Convert.ToDateTime(dtList.Rows[i]["AddTime"]).ToString("yyyy-MM-dd") + "</td>";
                        strList += "<td>" + dtList.Rows[i]["DownNum"] + "</td>";
                        strList += "<td> ";
                        strList += "<a href=\"Index.aspx?Action=Edit&Id=" + dtList.Rows[i]["id"] + "\">修改</a> ";
                        strList += " <a onclick=\"return del();\"  href=\"Index.aspx?Action=Del&Id=" + dtList.Rows[i]["id"] +
                                   "\">删除</a> ";
                        strList += " </td>";
                    }
                    // The table is cleared once its rows have been copied into strList.
                    dtList.Clear();
                    break;
            }
        }
       
    }
}
