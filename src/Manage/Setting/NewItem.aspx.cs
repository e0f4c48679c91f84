/*
 * Builds the page for adding and editing navigation Item rows with SiteType 1. An Item can point
 * at an article, an article class, a ShowList record, a ShowList class, a download class or an
 * external URL. Every request first renders radio lists of article classes, paged articles,
 * ShowList classes, paged ShowList records and download classes into protected strings and the two
 * pager controls. Then the Action query value picks a branch. Each add branch reads the radio
 * names fixed by the Get_* helpers, fills an Item and stores it through BLLItem. Save, SaveAll and
 * Del edit or remove the rows that GetItem lists.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data; 
using CYNONIA.BLL;
using CYNONIA.Model;
using LibHelper;

namespace CYNONIA.Web.Manage.Setting
{
    /// <summary>
    /// 添加栏目页
    /// </summary>
    public partial class NewItem:System.Web.UI.Page
    {
        /// <summary>
        /// 分类接口
        /// </summary>
    private CYNONIA.BLL.CommonClass BLLCommon = new CYNONIA.BLL.CommonClass();
        /// <summary>
        /// 文章接口
        /// </summary>
        private CYNONIA.BLL.Article BLLArticle = new CYNONIA.BLL.Article();
        /// <summary>
        /// 图片资讯接口
        /// </summary>
        private CYNONIA.BLL.ShowList BLLShowList = new CYNONIA.BLL.ShowList();
        /// <summary>
        /// 栏目接口
        /// </summary>
        private CYNONIA.BLL.Item BLLItem = new CYNONIA.BLL.Item();

        /// <summary>
        /// 文章分类
        /// </summary>
        protected string Art_Type;
        /// <summary>
        /// 文章列表
        /// </summary>
        protected string Art_List;
        /// <summary>
        /// 文章搜索列表
        /// </summary>
        protected string Art_Seach;

        /// <summary>
        /// 产品分类
        /// </summary>
        protected string Pro_Type;
        /// <summary>
        /// 产品列表
        /// </summary>
        protected string Pro_List;
        /// <summary>
        /// 产品搜索列表
        /// </summary>
        protected string Pro_Seach;

        /// <summary>
        /// Radio-list markup of download classes, built by Get_Type_Down and read back as ckb_Down
        /// by Down_Add.
        /// </summary>
        protected string Down_Type;

        /// <summary>
        /// 新闻数量
        /// </summary>
        protected int ValueNum_Art = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The class type is set on BLLCommon before the three class queries below run.
            BLLCommon.SetClstType("AllClass");

            #region 文章
            // Article classes are selected by the integer value of the ClassType enum member.
            System.Data.DataTable dt_Art = BLLCommon.GetList("ClassType=" + ((int)LibHelper.ClassType.文章).ToString()).Tables[0];
            Art_Type = Get_Type(dt_Art);

            //计算新闻数量
            int pageSize = 10;
            // An empty filter counts all articles for the pager.
            int recordCount = BLLArticle.GetRecordCount("");
            // The article pager reads the "page" key and the ShowList pager reads "page_Pro", so
            // the two lists page independently; for example, ?page=3&page_Pro=1.
            int[] arr_Index = LibHelper.CommonLib.GetPagerIndex(recordCount, pageSize, "page");
            // Pager links return with Action=Art_List, which makes the branch below emit
            // func_Art_List so the article list is shown again.
            Pager.InnerHtml = LibHelper.CommonLib.GetPagerString("NewItem.aspx?Action=Art_List", recordCount, pageSize, "page", "NowPage");
            System.Data.DataTable dt_Art_List = BLLArticle.GetListByPage("", "[Id] Desc", arr_Index[0], arr_Index[1]).Tables[0];

            // The "l" suffix gives the radio name "ckbl", read by Art_Add_List; the search results
            // use "s", giving "ckbs", read by Art_Add_Seach.
            Art_List = Get_List(dt_Art_List, "l");
            #endregion

            #region 产品
            // ShowList classes use the ClassType member whose list is read back as ckb1_Pro.
            System.Data.DataTable dt_Pro = BLLCommon.GetList("ClassType=" + ((int)LibHelper.ClassType.图片资讯).ToString()).Tables[0];
            Pro_Type = Get_Type_Pro(dt_Pro);

            pageSize = 10;
            recordCount = BLLShowList.GetRecordCount("");
            int[] arr_Index_Pro = LibHelper.CommonLib.GetPagerIndex(recordCount, pageSize, "page_Pro");
            Pager_Pro.InnerHtml = LibHelper.CommonLib.GetPagerString("NewItem.aspx?Action=Pro_List", recordCount, pageSize, "page_Pro", "NowPage");
            System.Data.DataTable dt_Pro_List = BLLShowList.GetListByPage("", "[Id] Desc", arr_Index_Pro[0], arr_Index_Pro[1]).Tables[0];

            // The suffixes give "ckb_Prol" here and "ckb_Pros" for search results, matching
            // Pro_Add_List and Pro_Add_Seach.
            Pro_List = Get_List_Pro(dt_Pro_List, "l");
            #endregion

            #region 下载
            System.Data.DataTable dt_Down = BLLCommon.GetList("ClassType=" + ((int)LibHelper.ClassType.下载).ToString()).Tables[0];
            Down_Type = Get_Type_Down(dt_Down);
            #endregion

            // The func_body script is injected only on the first request and is skipped on
            // postbacks.
            if (!IsPostBack)
            {
                bodyui_script.InnerHtml = " <script >func_body(); </script >";
            }
            // An empty or unknown Action matches no case, so only the lists above are rendered.
            string Action = LibHelper.GetRequest.GetString("Action", LibHelper.Method.Get, "");
            switch (Action)
            {
                case "Art_Seach":
                    string txt_Searc = LibHelper.GetRequest.GetString("txt_seach", LibHelper.Method.Form, "");

                    // The search text is placed inside a LIKE pattern with its quotes doubled; for
                    // example, "Tom's" becomes '%Tom''s%'.
                    System.Data.DataTable dt_s = BLLArticle.GetList(" [Title] like '%" + txt_Searc.Replace("'", "''") + "%' ").Tables[0];
                    Art_Seach = Get_List(dt_s, "s");
                    // The results are only filled into Art_Seach; the registered startup script is
                    // what reveals them on the client.
                    this.Page.RegisterStartupScript("", " <script >func_Art_Seach(); </script >");
                    break;

                case "Art_List":
                    // Art_List writes its script into ui_script, whereas Pro_List registers a
                    // startup script.
                    ui_script.InnerHtml = " <script >func_Art_List(); </script >";
                    break;

                case "Art_Add_List":
                    {
                        // Reads the "ckbl" radio value, defaulting to "0"; int.Parse throws on
                        // non-numeric input.
                        string Art_ID = LibHelper.GetRequest.GetString("ckbl", LibHelper.Method.Form, "0");
                        int ArtID = int.Parse(Art_ID);

                        Model.Item model_ar_l = new Model.Item();
                        // The item takes the class of the chosen article and, below, the article
                        // id as ShowId.
                        model_ar_l.ClassId = BLLArticle.GetModel(ArtID).ArticleClassId;
                        model_ar_l.ClassType = (int)(LibHelper.ClassType.文章);
                        // FacePic comes from the query string and ItemName from the form; both
                        // default to a single space.
                        model_ar_l.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get," ");
                        model_ar_l.ItemName = LibHelper.GetRequest.GetString("ItemName", LibHelper.Method.Form, " ");
                        // The blank check treats the single-space default as empty. A name made of
                        // two or more spaces still passes.
                        if (string.IsNullOrEmpty(model_ar_l.ItemName) || model_ar_l.ItemName == " ")
                            LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);
                        model_ar_l.OutLinkUrl = " ";
                        model_ar_l.Remark = " ";
                        model_ar_l.ShowId = ArtID;
                        // ShowStyle is 2 for items that point at one record, 1 for class items and
                        // 0 for URL items in the branches below.
                        model_ar_l.ShowStyle = 2;
                        model_ar_l.Orders = 0;
                        // SiteType 1 matches the filter in GetItem, so the new item appears in the
                        // editable list.
                        model_ar_l.SiteType = 1;
                        BLLItem.Add(model_ar_l);
                        LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);
                    }
                    break;
                case "Art_Add_Type":
                    {
                        // "ckb1" is the radio name emitted by Get_Type.
                        string Art_Ctype_ID = LibHelper.GetRequest.GetString("ckb1", LibHelper.Method.Form, "0");
                        int ArtType_ID = int.Parse(Art_Ctype_ID);

                        string type_show_ar_l = "1";

                        Model.Item model_ar_l = new Model.Item();
                        // When the ckb_all_Art field is posted, ClassId is 0 instead of the chosen
                        // class; ShowId stays 0 because the item covers a class rather than a
                        // record.
                        if (string.IsNullOrEmpty(Request.Form["ckb_all_Art"]))
                        {
                            model_ar_l.ClassId = ArtType_ID;
                        }
                        else {
                            model_ar_l.ClassId = 0;
                        }
                        model_ar_l.ClassType = (int)(LibHelper.ClassType.文章);
                        model_ar_l.ItemName = LibHelper.GetRequest.GetString("ItemName", LibHelper.Method.Form, " ");
                        if (string.IsNullOrEmpty(model_ar_l.ItemName)|| model_ar_l.ItemName == " ")
                            LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                        model_ar_l.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                        model_ar_l.OutLinkUrl = " ";
                        model_ar_l.Remark = " ";
                        model_ar_l.ShowId = 0;
                        model_ar_l.ShowStyle = int.Parse(type_show_ar_l);
                        model_ar_l.Orders = 0;
                        model_ar_l.SiteType = 1;
                        BLLItem.Add(model_ar_l);
                        LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);
                    }
                    break;
                case "Art_Add_Seach":

                    // Only this branch and Pro_Add_Seach reject an id of 0 before loading the
                    // record.
                    string Art_ID_S = LibHelper.GetRequest.GetString("ckbs", LibHelper.Method.Form, "0");
                    int Art_ID_S_int = int.Parse(Art_ID_S);

                    if (Art_ID_S_int == 0)
                        LibHelper.CommonLib.MsgBox("请先选择项", "", true);
                    Model.Item model_ar_S = new Model.Item();
                    model_ar_S.ClassId = BLLArticle.GetModel(Art_ID_S_int).ArticleClassId;
                    model_ar_S.ClassType = (int)(LibHelper.ClassType.文章);
                    model_ar_S.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                    model_ar_S.ItemName = LibHelper.GetRequest.GetString("ItemName", LibHelper.Method.Form, " ");
                    if (string.IsNullOrEmpty(model_ar_S.ItemName)||model_ar_S.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);
                    model_ar_S.OutLinkUrl = " ";
                    model_ar_S.Remark = " ";
                    model_ar_S.ShowId = Art_ID_S_int;
                    model_ar_S.ShowStyle = 2;
                    model_ar_S.Orders = 0;
                    model_ar_S.SiteType = 1;
                    BLLItem.Add(model_ar_S);
                    LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);

                    break;
                case "Url_Add":
                    // The URL comes from OutLinkUrl, and the item name from txt_URL.
                    string OutLinkUrl_ = LibHelper.GetRequest.GetString("OutLinkUrl", LibHelper.Method.Form, " ");

                    Model.Item model_U = new Model.Item();
                    model_U.ClassId = 0;
                    model_U.ClassType = (int)(LibHelper.ClassType.链接);
                    model_U.ItemName = LibHelper.GetRequest.GetString("txt_URL", LibHelper.Method.Form, " ");
                    model_U.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                    model_U.OutLinkUrl = OutLinkUrl_;
                    // A missing OutLinkUrl field yields the single-space default, which passes the
                    // IsNullOrEmpty test; only ItemName is also compared with " ".
                    if (string.IsNullOrEmpty(model_U.ItemName)||string.IsNullOrEmpty(model_U.OutLinkUrl)||model_U.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("栏目名称或URL不能有为空", "", true);
                    model_U.Remark = " ";
                    model_U.ShowId = 0;
                    model_U.ShowStyle = 0;
                    model_U.Orders = 0;
                    model_U.SiteType = 1;
                    BLLItem.Add(model_U);
                    LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);
                    break;

                case "Pro_Seach":
                    string txt_Searc_Pro = LibHelper.GetRequest.GetString("txt_seach_Pro", LibHelper.Method.Form, "");

                    // Searches ShowList titles with the same quote doubling as the article search.
                    System.Data.DataTable dt_s_Pro = BLLShowList.GetList(" [Title] like '%" + txt_Searc_Pro.Replace("'", "''") + "%' ").Tables[0];
                    Pro_Seach = Get_List_Pro(dt_s_Pro, "s");
                    this.Page.RegisterStartupScript("", " <script >func_Pro_Seach(); </script >");
                    break;
                case "Pro_List":
                    this.Page.RegisterStartupScript("", " <script >func_Pro_List(); </script >");

                    break;
                case "Pro_Add_List":
                    {
                        string Pro_ID = LibHelper.GetRequest.GetString("ckb_Prol", LibHelper.Method.Form, "0");
                        int ArtID = int.Parse(Pro_ID);

                        // This local instance hides the field of the same name for the rest of the
                        // block.
                        CYNONIA.BLL.ShowList BLLShowList = new CYNONIA.BLL.ShowList();

                        Model.Item model_ar_l = new Model.Item();
                        model_ar_l.ClassId = BLLShowList.GetModel(ArtID).ShowClassId;
                        model_ar_l.ClassType = (int)(LibHelper.ClassType.图片资讯);
                        model_ar_l.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                        model_ar_l.ItemName = LibHelper.GetRequest.GetString("ItemName_Pro", LibHelper.Method.Form, " ");
                        if (string.IsNullOrEmpty(model_ar_l.ItemName) || model_ar_l.ItemName == " ")
                            LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);
                        model_ar_l.OutLinkUrl = " ";
                        model_ar_l.Remark = " ";
                        model_ar_l.ShowId = ArtID;
                        model_ar_l.ShowStyle = 2;
                        model_ar_l.Orders = 0;
                        model_ar_l.SiteType = 1;
                        BLLItem.Add(model_ar_l);
                        LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);

                    }
                    break;
                case "Pro_Add_Type":
                    {
                        // "ckb1_Pro" is the radio name emitted by Get_Type_Pro.
                        string Pro_Ctype_ID = LibHelper.GetRequest.GetString("ckb1_Pro", LibHelper.Method.Form, "0");
                        int ArtType_ID = int.Parse(Pro_Ctype_ID);

                        string type_show_ar_l = "1";

                        Model.Item model_ar_l = new Model.Item();
                        // When ckb_all_Pro is posted, ClassId is 0 instead of the chosen ShowList
                        // class.
                        if (string.IsNullOrEmpty(Request.Form["ckb_all_Pro"]))
                        {
                            model_ar_l.ClassId = ArtType_ID;
                        }
                        else {
                            model_ar_l.ClassId = 0;
                        }
                        model_ar_l.ClassType = (int)(LibHelper.ClassType.图片资讯);
                        model_ar_l.ItemName = LibHelper.GetRequest.GetString("ItemName_Pro", LibHelper.Method.Form, " ");
                        if (string.IsNullOrEmpty(model_ar_l.ItemName) || model_ar_l.ItemName == " ")
                            LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);
                        model_ar_l.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                        model_ar_l.OutLinkUrl = " ";
                        model_ar_l.Remark = " ";
                        model_ar_l.ShowId = 0;
                        model_ar_l.ShowStyle = int.Parse(type_show_ar_l);
                        model_ar_l.Orders = 0;
                        model_ar_l.SiteType = 1;
                        BLLItem.Add(model_ar_l);
                        LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);
                    }
                    break;
                case "Pro_Add_Seach":
                    // Reads the "ckb_Pros" value from the ShowList search results.
                    string Pro_ID_S = LibHelper.GetRequest.GetString("ckb_Pros", LibHelper.Method.Form, "0");
                    int Pro_ID_S_int = int.Parse(Pro_ID_S);

                    if (Pro_ID_S_int == 0)
                        LibHelper.CommonLib.MsgBox("请先选择项", "", true);

                    CYNONIA.BLL.ShowList BLLShowList_S = new CYNONIA.BLL.ShowList();

                    Model.Item model_Pro_S = new Model.Item();
                    model_Pro_S.ClassId = BLLShowList_S.GetModel(Pro_ID_S_int).ShowClassId;
                    model_Pro_S.ClassType = (int)(LibHelper.ClassType.图片资讯);
                    model_Pro_S.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                    model_Pro_S.ItemName = LibHelper.GetRequest.GetString("ItemName_Pro", LibHelper.Method.Form, " ");
                    if (string.IsNullOrEmpty(model_Pro_S.ItemName) || model_Pro_S.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);
                    model_Pro_S.OutLinkUrl = " ";
                    model_Pro_S.Remark = " ";
                    model_Pro_S.ShowId = Pro_ID_S_int;
                    model_Pro_S.ShowStyle = 2;
                    model_Pro_S.Orders = 0;
                    model_Pro_S.SiteType = 1;
                    BLLItem.Add(model_Pro_S);
                    LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);
                    break;

                case "Down_Add":
                    {
                    // "ckb_Down" comes from Get_Type_Down. When ckb_all_down is posted, ClassId is
                    // 0, and the name is read from txt_Down.
                    string Down_Ctype_ID = LibHelper.GetRequest.GetString("ckb_Down", LibHelper.Method.Form, "0");
                    int Down_ID = int.Parse(Down_Ctype_ID);

                    string type_show_ar_l = "1";

                    Model.Item model_ar_l = new Model.Item();
                    if (string.IsNullOrEmpty(Request.Form["ckb_all_down"]))
                    {
                        model_ar_l.ClassId = Down_ID;
                    }
                    else
                    {
                        model_ar_l.ClassId = 0;
                    }
                    model_ar_l.ClassType = (int)(LibHelper.ClassType.下载);
                    model_ar_l.ItemName = LibHelper.GetRequest.GetString("txt_Down", LibHelper.Method.Form, " ");
                    if (string.IsNullOrEmpty(model_ar_l.ItemName) || model_ar_l.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);
                    model_ar_l.FacePic = LibHelper.GetRequest.GetString("FacePicstr", LibHelper.Method.Get, " ");
                    model_ar_l.OutLinkUrl = " ";
                    model_ar_l.Remark = " ";
                    model_ar_l.ShowId = 0;
                    model_ar_l.ShowStyle = int.Parse(type_show_ar_l);
                    model_ar_l.Orders = 0;
                    model_ar_l.SiteType = 1;
                    BLLItem.Add(model_ar_l);
                    LibHelper.CommonLib.MsgBox("栏目添加成功", "NewItem.aspx", true);
                    }
                    break;

                case "Save":
                    // The field names carry the id, as GetItem emits them; for example, Id 7 reads
                    // txt_ItemName_7 and txt_Orders_7. A missing name field stores "", and a
                    // missing order field stores 0.
                    int ID = LibHelper.GetRequest.GetInt32("Id", LibHelper.Method.Get, 0);
                    Model.Item model = BLLItem.GetModel(ID);
                    model.ItemName =LibHelper.GetRequest.GetString("txt_ItemName_" + ID, LibHelper.Method.Form, "");
                    model.Orders=LibHelper.GetRequest.GetInt32("txt_Orders_" + ID, LibHelper.Method.Form, 0);
                    BLLItem.Update(model);

                    LibHelper.CommonLib.MsgBox("保存成功", "NewItem.aspx",true);
                    break;
                case "SaveAll":
                    // GetItem emits a hidden, pre-checked chks box per row, so every listed id is
                    // posted in this field.
                    string chk = LibHelper.GetRequest.GetString("chks", LibHelper.Method.Form, "");
                   
                    if (string.IsNullOrEmpty(chk))
                    {
                        LibHelper.CommonLib.MsgBox("请至少选择一项", "", true);
                        // Returning here stops the rest of Page_Load once the message is shown.
                        return;
                    }
                    // The posted ids are split on commas; for example, "3,7,9" gives three
                    // updates.
                    string[] arr_T2 = chk.Split(',');
                    for (int i_T2 = 0; i_T2 < arr_T2.Length; i_T2++)
                    {
                        // Empty segments such as the middle of "3,,7" are skipped before
                        // int.Parse.
                        if (!string.IsNullOrEmpty(arr_T2[i_T2]))
                        {
                            int ID_T2 = int.Parse(arr_T2[i_T2]);
                            Model.Item model_T2 = BLLItem.GetModel(ID_T2);
                            model_T2.ItemName =LibHelper.GetRequest.GetString("txt_ItemName_" + ID_T2, LibHelper.Method.Form, "");
                            model_T2.Orders = LibHelper.GetRequest.GetInt32("txt_Orders_" + ID_T2, LibHelper.Method.Form, 0);
                            BLLItem.Update(model_T2);
                        }
                    }

                    LibHelper.CommonLib.MsgBox("保存成功", "NewItem.aspx", true);
                    break;
                case "Del":
                    int ID_D = LibHelper.GetRequest.GetInt32("Id", LibHelper.Method.Get, 0);
                    // A missing or zero Id does nothing.
                    if (ID_D != 0)
                    {
                        BLLItem.Delete(ID_D);
                        LibHelper.CommonLib.MsgBox("删除成功", "NewItem.aspx", true);
                    }
                    break;
            }
        }

        /// <summary>
        /// 生成类别
        /// </summary>
        protected string Get_Type(System.Data.DataTable dt)
        {
            // Builds a radio list of article classes named ckb1, with the first row pre-checked so
            // that a class is selected by default. An empty table gives just "<ul></ul>".
            string returnstr = string.Empty;
            returnstr += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<li> <input type=\"radio\"  value='" + dt.Rows[i]["id"] + "'  ";
                if (i == 0)
                    returnstr += " checked ";
                returnstr += "  name=\"ckb1\" />" + dt.Rows[i]["ClassName"] + "</li>";
            }
            returnstr += "</ul>";

            return returnstr;
        }

        /// <summary>
        /// 生成类别Html代码
        /// </summary>
        protected string Get_List(System.Data.DataTable dt, string charname)
        {
            // Builds a title radio list whose name is "ckb" plus charname, with the first row
            // pre-checked; "l" and "s" give the names read by the article add branches.
            string returnstr = string.Empty;
            returnstr += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<li> <input  value='" + dt.Rows[i]["id"] + "' ";
                if (i == 0)
                    returnstr += " checked ";
                returnstr += " type=\"radio\" name=\"ckb" + charname + "\" />" + dt.Rows[i]["Title"] + "</li>";
            }
            returnstr += "</ul>";
            return returnstr;
        }
        protected string Get_Type_Down(System.Data.DataTable dt)
        {
            // Builds the download-class radio list named ckb_Down, with the first row pre-checked.
            string returnstr = string.Empty;
            returnstr += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<li> <input type=\"radio\"  value='" + dt.Rows[i]["id"] + "'  ";
                if (i == 0)
                    returnstr += " checked ";
                returnstr += "  name=\"ckb_Down\" />" + dt.Rows[i]["ClassName"] + "</li>";
            }
            returnstr += "</ul>";
            return returnstr;
        }
        protected string Get_Type_Pro(System.Data.DataTable dt)
        {
            // Builds the ShowList-class radio list named ckb1_Pro, with the first row pre-checked.
            string returnstr = string.Empty;
            returnstr += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<li> <input type=\"radio\"  value='" + dt.Rows[i]["id"] + "'  ";
                if (i == 0)
                    returnstr += " checked ";
                returnstr += "  name=\"ckb1_Pro\" />" + dt.Rows[i]["ClassName"] + "</li>";
            }
            returnstr += "</ul>";

            return returnstr;
        }

        /// <summary>
        /// 生成类别Html代码
        /// </summary>
        protected string Get_List_Pro(System.Data.DataTable dt, string charname)
        {
            // Builds a ShowList title radio list named "ckb_Pro" plus charname, so "l" gives
            // ckb_Prol and "s" gives ckb_Pros.
            string returnstr = string.Empty;
            returnstr += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<li> <input  value='" + dt.Rows[i]["id"] + "' ";
                if (i == 0)
                    returnstr += " checked ";
                returnstr += " type=\"radio\" name=\"ckb_Pro" + charname + "\" />" + dt.Rows[i]["Title"] + "</li>";
            }
            returnstr += "</ul>";
            return returnstr;
        }

        /// <summary>
        /// 生成类别Html代码
        /// </summary>
        protected string GetItem()
        {
            string returnstr = string.Empty;
            BLL.Item BItem = new CYNONIA.BLL.Item();
            // A separate Item instance lists every SiteType 1 row, unpaged, as editable table
            // rows.
            System.Data.DataTable dt = BItem.GetList("  [SiteType]=1").Tables[0];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                returnstr += "<tr>";
                // The hidden checked box puts each row's id into chks, so SaveAll updates every
                // listed row.
                returnstr += "<td align=\"center\"  style=\"display:none\" >" + "<input type='checkbox' id='chks' name='chks' value='" + dt.Rows[i]["id"] + "'  checked/>" + "</td>";
                // The name is HTML-encoded because it is placed inside an attribute value; the
                // field name carries the row id for Save and SaveAll.
                returnstr += "<td align=\"center\" >" + "<input type=\"text\"   value=\"" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["ItemName"])) + "\" name=\"txt_ItemName_" + dt.Rows[i]["id"] + "\" />" + "</td>";
                returnstr += "<td align=\"center\">" + "<input type=\"text\"  style=\"width:50px;\"  value=\"" + dt.Rows[i]["Orders"] + "\" name=\"txt_Orders_" + dt.Rows[i]["id"] + "\" />" + "</td>";
                returnstr+="<td align=\"center\">";
                // The delete button points form1's action at Action=Del with this row's id before
                // submitting, so the same form serves both saving and deleting.
                returnstr+="<input type=\"submit\" value=\"删除\"  onclick=\"form1.action='NewItem.aspx?Action=Del&Id="+dt.Rows[i]["id"]+"'\" />";
                returnstr+="</td>";
                returnstr += "</tr>";
            } 
            return returnstr;
        }

    }
}
