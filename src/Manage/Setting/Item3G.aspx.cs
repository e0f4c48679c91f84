/*
 * Serves an admin page that lists and edits items stored with SiteType 2. Every request first
 * builds radio-button HTML for four lists: article classes, a paged list of articles, product
 * classes and a paged list of products. It then runs the one action named by the GET parameter
 * "Action". The search actions filter by title. The Add actions read the radio values posted from
 * those lists, create an Item record and, when an image is uploaded, save it under
 * /uploads/ItemICO/ and write its file name back to that record. Save, SaveAll and Del edit or
 * remove items through the inputs that GetItem renders, so input names and form keys must stay in
 * step.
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
using CYNONIA.BLL;
using LibHelper;
using CYNONIA.Model;

namespace CYNONIA.Web.Manage.Setting
{
    public partial class Item3G : System.Web.UI.Page
    {	
		/// <summary>
		/// Used for both the article and the product class lookups in Page_Load;
		/// SetClstType("AllClass") is called on it before the first GetList.
		/// </summary>
		CYNONIA.BLL.CommonClass bcc = new CYNONIA.BLL.CommonClass();
        CYNONIA.BLL.Article ba = new CYNONIA.BLL.Article();
        CYNONIA.BLL.ShowList bs = new CYNONIA.BLL.ShowList();
        CYNONIA.BLL.Item bi = new CYNONIA.BLL.Item();

        #region 变量定义
        /// <summary>
        /// Filled by Get_Type on every request; its radios are named ckb1, the key that
        /// Art_Add_Type reads.
        /// </summary>
        protected string Art_Type;//文章类型

        /// <summary>
        /// Filled by Get_List with "l", so its radios are named ckbl, the key that Art_Add_List
        /// reads.
        /// </summary>
        protected string Art_List;//文章列表

        /// <summary>
        /// Set only when Action is Art_Seach and stays null otherwise; its radios are named ckbs,
        /// the key that Art_Add_Seach reads.
        /// </summary>
        protected string Art_Seach;//文章列表

        /// <summary>
        /// Filled by Get_Type_Pro; its radios are named ckb1_Pro, the key that Pro_Add_Type reads.
        /// </summary>
        protected string Pro_Type;//产品类型

        /// <summary>
        /// Filled by Get_List_Pro with "l", so its radios are named ckb_Prol, the key that
        /// Pro_Add_List reads.
        /// </summary>
        protected string Pro_List;//产品列表

        /// <summary>
        /// Set only when Action is Pro_Seach; its radios are named ckb_Pros, the key that
        /// Pro_Add_Seach reads.
        /// </summary>
        protected string Pro_Seach;//产品列表

        protected int ValueNum_Art;//选中数目
        #endregion

        /// <summary>
        /// All four list strings and both pagers are built before the switch, on postbacks too. The
        /// switch then runs at most one action, and an empty or unknown Action does nothing more.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //文章模块
            bcc.SetClstType("AllClass");
            // GetHashCode on an enum value gives its underlying integer, so the filter reads
            // "ClassType=" followed by Cat_Article's number.
            DataTable dt = bcc.GetList("ClassType=" + LibHelper.ClassType.Cat_Article.GetHashCode()).Tables[0];
            Art_Type = Get_Type(dt);//文章类型表

            // An empty where clause counts every article. The count drives both the index pair and
            // the pager links.
            int totalcount = ba.GetRecordCount("");//统计记录数
            int pageSize = 10;
            // Gets two indexes for the page selected by the "page" parameter; they go as the range
            // bounds to GetListByPage below, with the highest Id first.
            int[] indexs = LibHelper.CommonLib.GetPagerIndex(totalcount, pageSize, "page");
            // The pager links carry Action=Art_List, so following one makes the switch emit
            // func_Art_List.
            Pager.InnerHtml = LibHelper.CommonLib.GetPagerString("Item3G.aspx?Action=Art_List", totalcount, pageSize, "page", "NowPage");
            DataTable dt_Article = ba.GetListByPage("", "[Id] Desc", indexs[0], indexs[1]).Tables[0];//前台文章表
            Art_List = Get_List(dt_Article, "l");


            //产品模块
            DataTable dt_Pro = bcc.GetList("ClassType=" + LibHelper.ClassType.Cat_Product.GetHashCode()).Tables[0];
            // Product classes use the same bcc instance and filter form, with Cat_Product's
            // integer in place of Cat_Article's.
            Pro_Type = Get_Type_Pro(dt_Pro);

            int totalcount_Pro = bs.GetRecordCount("");//统计记录数
            int pageSize_Pro = 10;
            // The product pager reads its own key "page_Pro", separate from the article pager's
            // "page".
            int[] indexs_Pro = LibHelper.CommonLib.GetPagerIndex(totalcount_Pro, pageSize_Pro, "page_Pro");
            // These links carry Action=Pro_List, which registers func_Pro_List.
            Pager_Pro.InnerHtml = LibHelper.CommonLib.GetPagerString("Item3G.aspx?Action=Pro_List", totalcount_Pro, pageSize_Pro, "page_Pro", "NowPage");
            DataTable dt_Pro_List = bs.GetListByPage("", "[Id] Desc", indexs_Pro[0], indexs_Pro[1]).Tables[0];//前台产品表
            Pro_List = Get_List_Pro(dt_Pro_List, "l");

            // Only the first, non-postback load writes the func_body call into bodyui_script.
            if (!IsPostBack)
            {
                bodyui_script.InnerHtml = " <script >func_body(); </script >";
            }


            #region 功能操作 seach、添加
            // Action is read from GET only, with "" as the default.
            switch (LibHelper.GetRequest.GetString("Action", Method.GET, ""))
            {
                case "Art_Seach"://文字输入检索
                    // With the default "", the pattern becomes like '%%', which matches every
                    // non-null title.
                    string str = LibHelper.GetRequest.GetString("txt_seach", Method.FORM, "");
                    // Single quotes are doubled before the text goes into the like clause, e.g.
                    // O'Neil becomes O''Neil.
                    DataTable dt_seach = ba.GetList(" [Title] like '%" + str.Replace("'", "''") + "%' ").Tables[0];
                    Art_Seach = Get_List(dt_seach, "s");
                    // The startup script has an empty key; only one case runs per request, so only
                    // one such registration is made.
                    this.Page.RegisterStartupScript("", " <script >func_Art_Seach(); </script >");
                    break;
                case "Art_List":
                    // Unlike Pro_List, this case writes the call into the ui_script control
                    // instead of registering a startup script.
                    ui_script.InnerHtml = " <script >func_Art_List(); </script >";
                    break;
                // Adds an item that points at one article chosen from the paged list.
                case "Art_Add_List"://列表文章添加栏目

                    // "ckbl" is the name Get_List builds for charname "l"; with no selection the
                    // default "0" is used.
                    string argue = LibHelper.GetRequest.GetString("ckbl", Method.FORM, "0");//参数
                    // int.Parse throws FormatException if the posted value is not numeric.
                    int argue_i = int.Parse(argue);

                    CYNONIA.Model.Item Art_Item_list = new CYNONIA.Model.Item();
                    // The item's class is copied from the chosen article's ArticleClassId.
                    Art_Item_list.ClassId = ba.GetModel(argue_i).ArticleClassId;
                    Art_Item_list.ClassType = LibHelper.ClassType.Cat_Article.GetHashCode();


                    // FacePic starts from the GET value FacePicstr, with a single space as the
                    // default; the upload block below replaces it only when a valid image arrives.
                    Art_Item_list.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    Art_Item_list.ItemName = LibHelper.GetRequest.GetString("ItemName", Method.FORM, " ");
                    // A single space is what GetString returns for a missing ItemName, so it is
                    // treated the same as empty. The prompt is given with no redirect target.
                    if (string.IsNullOrEmpty(Art_Item_list.ItemName) || Art_Item_list.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                    // Unused text fields are stored as a single space rather than as empty
                    // strings.
                    Art_Item_list.OutLinkUrl = " ";
                    Art_Item_list.Remark = " ";
                    // ShowStyle 2 with ShowId set to one article id. Class adds use style 1 with
                    // ShowId 0, and URL adds use style 0.
                    Art_Item_list.ShowId = argue_i;
                    Art_Item_list.ShowStyle = 2;
                    Art_Item_list.Orders = 0;
                    // SiteType 2 is the value GetItem filters on, so the new item shows in that
                    // table.
                    Art_Item_list.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Art_Item_list);

                    // The new item's id is taken as GetMaxId() minus one, e.g. a GetMaxId of 16
                    // after the insert links the icon to item 15.
                    int maxId_Art_list = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    // The upload is kept only if IsImageFile finds an image decoder for its
                    // extension; otherwise FacePic keeps the FacePicstr value.
                    if (!string.IsNullOrEmpty(Pic_Art.FileName) && IsImageFile(Pic_Art.FileName))//图片
                    {
                        // MapPath resolves the site-root path. The folder is created if absent,
                        // and CreateDirectory also creates any missing parent folders.
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        // For example, item 15 with the upload "logo.PNG" gives "Item_15_ICO.PNG",
                        // with the extension's case kept.
                        string fileName = "Item_" + maxId_Art_list + "_ICO" + System.IO.Path.GetExtension(Pic_Art.FileName);

                        Pic_Art.SaveAs(folderPath + fileName);

                        // The record is reloaded and updated after Add because the file name needs
                        // the id, which exists only after the insert.
                        CYNONIA.Model.Item model = bi.GetModel(maxId_Art_list);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    break;
                // Adds an item that points at a whole article class chosen from the Art_Type
                // radios.
                case "Art_Add_Type"://类型分类添加栏目
                    // "ckb1" comes from Get_Type, whose first radio is pre-checked, so a value is
                    // normally posted.
                    string argue_Art_Type = LibHelper.GetRequest.GetString("ckb1", Method.FORM, "0");//参数
                    int argue_i_Art_Type = int.Parse(argue_Art_Type);


                    CYNONIA.Model.Item Art_Item_list_Art_Type = new CYNONIA.Model.Item();
                    // Any non-empty ckb_all_Art value stores ClassId 0 in place of the chosen
                    // class.
                    if (string.IsNullOrEmpty(Request.Form["ckb_all_Art"]))
                    {
                        Art_Item_list_Art_Type.ClassId = argue_i_Art_Type;
                    }
                    else
                    {
                        Art_Item_list_Art_Type.ClassId = 0;
                    }
                    Art_Item_list_Art_Type.ClassType = LibHelper.ClassType.Cat_Article.GetHashCode();

                    Art_Item_list_Art_Type.ItemName = LibHelper.GetRequest.GetString("ItemName", Method.FORM, " ");
                    if (string.IsNullOrEmpty(Art_Item_list_Art_Type.ItemName) || Art_Item_list_Art_Type.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                    Art_Item_list_Art_Type.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    Art_Item_list_Art_Type.OutLinkUrl = " ";
                    Art_Item_list_Art_Type.Remark = " ";
                    // ShowStyle 1 with ShowId 0 marks an item tied to a class rather than to one
                    // article.
                    Art_Item_list_Art_Type.ShowId = 0;
                    Art_Item_list_Art_Type.ShowStyle = 1;
                    Art_Item_list_Art_Type.Orders = 0;
                    Art_Item_list_Art_Type.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Art_Item_list_Art_Type);




                    int maxId_Art_Type = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    if (!string.IsNullOrEmpty(Pic_Art.FileName) && IsImageFile(Pic_Art.FileName))//图片
                    {
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        string fileName = "Item_" + maxId_Art_Type + "_ICO" + System.IO.Path.GetExtension(Pic_Art.FileName);

                        Pic_Art.SaveAs(folderPath + fileName);

                        CYNONIA.Model.Item model = bi.GetModel(maxId_Art_Type);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    break;
                // Works like Art_Add_List, but the article comes from the search-result radios
                // named ckbs.
                case "Art_Add_Seach"://查询添加
                    string argue_Art_Seach = LibHelper.GetRequest.GetString("ckbs", Method.FORM, "0");//参数
                    int argue_i_Art_Seach = int.Parse(argue_Art_Seach);

                    // Unlike the list add, a missing selection (the default 0) triggers a prompt.
                    if (argue_i_Art_Seach == 0)
                        LibHelper.CommonLib.MsgBox("请先选择项", "", true);

                    CYNONIA.Model.Item Art_Item_Seach = new CYNONIA.Model.Item();
                    Art_Item_Seach.ClassId = ba.GetModel(argue_i_Art_Seach).ArticleClassId;
                    Art_Item_Seach.ClassType = LibHelper.ClassType.Cat_Article.GetHashCode();


                    Art_Item_Seach.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    Art_Item_Seach.ItemName = LibHelper.GetRequest.GetString("ItemName", Method.FORM, " ");
                    if (string.IsNullOrEmpty(Art_Item_Seach.ItemName) || Art_Item_Seach.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                    Art_Item_Seach.OutLinkUrl = " ";
                    Art_Item_Seach.Remark = " ";
                    Art_Item_Seach.ShowId = argue_i_Art_Seach;
                    Art_Item_Seach.ShowStyle = 2;
                    Art_Item_Seach.Orders = 0;
                    Art_Item_Seach.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Art_Item_Seach);

                    int maxId_Art_Seach = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    if (!string.IsNullOrEmpty(Pic_Art.FileName) && IsImageFile(Pic_Art.FileName))//图片
                    {
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        string fileName = "Item_" + maxId_Art_Seach + "_ICO" + System.IO.Path.GetExtension(Pic_Art.FileName);

                        Pic_Art.SaveAs(folderPath + fileName);

                        CYNONIA.Model.Item model = bi.GetModel(maxId_Art_Seach);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    break;
                // Adds a link item of class type Cat_Url, with ClassId 0 and the posted OutLinkUrl
                // as its target.
                case "Url_Add"://URL添加
                    string outurl = LibHelper.GetRequest.GetString("OutLinkUrl", Method.FORM, " ");


                    CYNONIA.Model.Item Url_Art_Type = new CYNONIA.Model.Item();
                    Url_Art_Type.ClassId = 0;
                    Url_Art_Type.ClassType = LibHelper.ClassType.Cat_Url.GetHashCode();

                    Url_Art_Type.ItemName = LibHelper.GetRequest.GetString("txt_URL", Method.FORM, " ");
                    Url_Art_Type.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    Url_Art_Type.OutLinkUrl = outurl;

                    // Rejects an empty name or an empty URL, and a name equal to the single-space
                    // default.
                    if (string.IsNullOrEmpty(Url_Art_Type.ItemName) || string.IsNullOrEmpty(Url_Art_Type.OutLinkUrl)
                        || Url_Art_Type.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("栏目名称或URL不能有为空", "", true);

                    Url_Art_Type.Remark = " ";
                    Url_Art_Type.ShowId = 0;
                    // ShowStyle 0 with ShowId 0 is used only for link items.
                    Url_Art_Type.ShowStyle = 0;
                    Url_Art_Type.Orders = 0;
                    Url_Art_Type.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Url_Art_Type);

                    int maxId_Url_Seach = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    // Link items take their icon from the Pic_URL control, not from Pic_Art.
                    if (!string.IsNullOrEmpty(Pic_URL.FileName) && IsImageFile(Pic_URL.FileName))//图片
                    {
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        string fileName = "Item_" + maxId_Url_Seach + "_ICO" + System.IO.Path.GetExtension(Pic_URL.FileName);

                        Pic_URL.SaveAs(folderPath + fileName);

                        CYNONIA.Model.Item model = bi.GetModel(maxId_Url_Seach);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    break;
                // Searches ShowList titles using the txt_seach_Pro field, quoting them the same
                // way as the article search.
                case "Pro_Seach"://文字输入检索
                    string Str_Pro = LibHelper.GetRequest.GetString("txt_seach_Pro", Method.FORM, "");
                    DataTable dt_Seach_Pro = bs.GetList(" [Title] like '%" + Str_Pro.Replace("'", "''") + "%' ").Tables[0];
                    // "s" makes the radios named ckb_Pros, the key Pro_Add_Seach reads.
                    Pro_Seach = Get_List_Pro(dt_Seach_Pro, "s");
                    this.Page.RegisterStartupScript("", " <script >func_Pro_Seach(); </script >");
                    break;
                case "Pro_List":
                    this.Page.RegisterStartupScript("", " <script >func_Pro_List(); </script >");
                    break;
                case "Pro_Add_List":
                    #region
                    // "ckb_Prol" is "ckb_Pro" plus the "l" that Page_Load passes to Get_List_Pro.
                    string argue_Pro_List = LibHelper.GetRequest.GetString("ckb_Prol", Method.FORM, "0");//参数
                    int argue_i_Pro_List = int.Parse(argue_Pro_List);

                    CYNONIA.Model.Item Pro_Item_list = new CYNONIA.Model.Item();
                    // The class comes from the ShowList record's ShowClassId, through a new
                    // ShowList instance rather than bs.
                    Pro_Item_list.ClassId = new CYNONIA.BLL.ShowList().GetModel(argue_i_Pro_List).ShowClassId;
                    Pro_Item_list.ClassType = LibHelper.ClassType.Cat_Product.GetHashCode();


                    Pro_Item_list.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    // Product adds read ItemName_Pro, a separate field from the article form's
                    // ItemName.
                    Pro_Item_list.ItemName = LibHelper.GetRequest.GetString("ItemName_Pro", Method.FORM, " ");
                    if (string.IsNullOrEmpty(Pro_Item_list.ItemName) || Pro_Item_list.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                    Pro_Item_list.OutLinkUrl = " ";
                    Pro_Item_list.Remark = " ";
                    Pro_Item_list.ShowId = argue_i_Pro_List;
                    Pro_Item_list.ShowStyle = 2;
                    Pro_Item_list.Orders = 0;
                    Pro_Item_list.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Pro_Item_list);

                    int maxId_Pro_list = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    // Product icons come from the Pic_Pro control; the naming and update steps
                    // match the article branches.
                    if (!string.IsNullOrEmpty(Pic_Pro.FileName) && IsImageFile(Pic_Pro.FileName))//图片
                    {
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        string fileName = "Item_" + maxId_Pro_list + "_ICO" + System.IO.Path.GetExtension(Pic_Pro.FileName);

                        Pic_Pro.SaveAs(folderPath + fileName);

                        CYNONIA.Model.Item model = bi.GetModel(maxId_Pro_list);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    #endregion
                    break;
                case "Pro_Add_Type"://类型分类添加栏目
                    // "ckb1_Pro" comes from Get_Type_Pro, whose first radio is pre-checked.
                    string argue_Pro_Type = LibHelper.GetRequest.GetString("ckb1_Pro", Method.FORM, "0");//参数
                    int argue_i_Pro_Type = int.Parse(argue_Pro_Type);


                    CYNONIA.Model.Item Pro_Item_list_Pro_Type = new CYNONIA.Model.Item();
                    // Any non-empty ckb_all_Pro value stores ClassId 0 in place of the chosen
                    // product class.
                    if (string.IsNullOrEmpty(Request.Form["ckb_all_Pro"]))
                    {
                        Pro_Item_list_Pro_Type.ClassId = argue_i_Pro_Type;
                    }
                    else
                    {
                        Pro_Item_list_Pro_Type.ClassId = 0;
                    }
                    Pro_Item_list_Pro_Type.ClassType = LibHelper.ClassType.Cat_Product.GetHashCode();

                    Pro_Item_list_Pro_Type.ItemName = LibHelper.GetRequest.GetString("ItemName_Pro", Method.FORM, " ");
                    if (string.IsNullOrEmpty(Pro_Item_list_Pro_Type.ItemName) || Pro_Item_list_Pro_Type.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                    Pro_Item_list_Pro_Type.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    Pro_Item_list_Pro_Type.OutLinkUrl = " ";
                    Pro_Item_list_Pro_Type.Remark = " ";
                    Pro_Item_list_Pro_Type.ShowId = 0;
                    // Style 1 with ShowId 0, the same pairing as an article class item.
                    Pro_Item_list_Pro_Type.ShowStyle = 1;
                    Pro_Item_list_Pro_Type.Orders = 0;
                    Pro_Item_list_Pro_Type.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Pro_Item_list_Pro_Type);




                    int maxId_Pro_Type = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    if (!string.IsNullOrEmpty(Pic_Pro.FileName) && IsImageFile(Pic_Pro.FileName))//图片
                    {
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        string fileName = "Item_" + maxId_Pro_Type + "_ICO" + System.IO.Path.GetExtension(Pic_Pro.FileName);

                        Pic_Pro.SaveAs(folderPath + fileName);

                        CYNONIA.Model.Item model = bi.GetModel(maxId_Pro_Type);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    break;
                case "Pro_Add_Seach"://查询添加
                    // "ckb_Pros" is the name Get_List_Pro builds for charname "s".
                    string argue_Pro_Seach = LibHelper.GetRequest.GetString("ckb_Pros", Method.FORM, "0");//参数
                    int argue_i_Pro_Seach = int.Parse(argue_Pro_Seach);

                    // A missing selection (0) triggers the prompt, as in Art_Add_Seach.
                    if (argue_i_Pro_Seach == 0)
                        LibHelper.CommonLib.MsgBox("请先选择项", "", true);

                    CYNONIA.Model.Item Pro_Item_Seach = new CYNONIA.Model.Item();
                    Pro_Item_Seach.ClassId = new CYNONIA.BLL.ShowList().GetModel(argue_i_Pro_Seach).ShowClassId;
                    Pro_Item_Seach.ClassType = LibHelper.ClassType.Cat_Product.GetHashCode();


                    Pro_Item_Seach.FacePic = LibHelper.GetRequest.GetString("FacePicstr", Method.GET, " ");
                    Pro_Item_Seach.ItemName = LibHelper.GetRequest.GetString("ItemName_Pro", Method.FORM, " ");
                    if (string.IsNullOrEmpty(Pro_Item_Seach.ItemName) || Pro_Item_Seach.ItemName == " ")
                        LibHelper.CommonLib.MsgBox("请先填写栏目名称", "", true);

                    Pro_Item_Seach.OutLinkUrl = " ";
                    Pro_Item_Seach.Remark = " ";
                    Pro_Item_Seach.ShowId = argue_i_Pro_Seach;
                    Pro_Item_Seach.ShowStyle = 2;
                    Pro_Item_Seach.Orders = 0;
                    Pro_Item_Seach.SiteType = 2;
                    new CYNONIA.BLL.Item().Add(Pro_Item_Seach);

                    int maxId_Pro_Seach = new CYNONIA.BLL.Item().GetMaxId() - 1;//ID
                    if (!string.IsNullOrEmpty(Pic_Pro.FileName) && IsImageFile(Pic_Pro.FileName))//图片
                    {
                        string folderPath = Server.MapPath("/uploads/ItemICO/");

                        if (!System.IO.Directory.Exists(folderPath))
                        {
                            System.IO.Directory.CreateDirectory(folderPath);
                        }
                        string fileName = "Item_" + maxId_Pro_Seach + "_ICO" + System.IO.Path.GetExtension(Pic_Pro.FileName);

                        Pic_Pro.SaveAs(folderPath + fileName);

                        CYNONIA.Model.Item model = bi.GetModel(maxId_Pro_Seach);
                        model.FacePic = fileName;
                        bi.Update(model);
                    }

                    LibHelper.CommonLib.MsgBox("栏目添加成功", "Item3G.aspx", true);
                    break;
                case "Save"://保存
                    // The item id comes from GET; e.g. Id=7 reads the form fields txt_ItemName_7
                    // and txt_Orders_7 that GetItem rendered.
                    int item_Id = LibHelper.GetRequest.GetInt32("Id", Method.GET, 0);
                    CYNONIA.Model.Item Item_Model = bi.GetModel(item_Id);

                    // A missing name field gives "" and overwrites the stored name.
                    Item_Model.ItemName = LibHelper.GetRequest.GetString("txt_ItemName_" + item_Id, Method.FORM, "");
                    // Orders falls back to 0 when its field is missing.
                    Item_Model.Orders = LibHelper.GetRequest.GetInt32("txt_Orders_" + item_Id, Method.FORM, 0);

                    bi.Update(Item_Model);

                    LibHelper.CommonLib.MsgBox("保存成功", "Item3G.aspx", true);
                    break;

                case "SaveAll"://全部保存

                    // GetItem renders one hidden, pre-checked checkbox named chks per item, so the
                    // post carries every listed id, comma-joined when read as one value.
                    string chks = LibHelper.GetRequest.GetString("chks", Method.FORM, "");
                    if (!string.IsNullOrEmpty(chks))
                    {
                        // Empty segments are skipped, e.g. "3,,7" updates items 3 and 7; int.Parse
                        // throws on a non-numeric segment.
                        string[] ss = chks.Split(',');

                        for (int i = 0; i < ss.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(ss[i]))
                            {
                                int id = int.Parse(ss[i]);
                                CYNONIA.Model.Item Item_Model_All = bi.GetModel(id);

                                Item_Model_All.ItemName = LibHelper.GetRequest.GetString("txt_ItemName_" + id, Method.FORM, "");
                                Item_Model_All.Orders = LibHelper.GetRequest.GetInt32("txt_Orders_" + id, Method.FORM, 0);

                                // Each item is updated on its own, and the success message comes
                                // once after the loop.
                                bi.Update(Item_Model_All);
                            }
                        }
                        LibHelper.CommonLib.MsgBox("保存成功", "Item3G.aspx", true);
                    }
                    else
                    {
                        // Reached when no chks value was posted at all.
                        LibHelper.CommonLib.MsgBox("请至少选择一项", "", true);
                    }
                    break;
                case "Del":
                    // The id comes from the form action that GetItem's delete button sets.
                    int del_Id = LibHelper.GetRequest.GetInt32("Id", Method.GET, 0);

                    // An absent Id (0) does nothing and shows no message.
                    if (del_Id != 0)
                    {
                        bi.Delete(del_Id);

                        LibHelper.CommonLib.MsgBox("删除成功", "Item3G.aspx", true);
                    }
                    break;
            }
            #endregion
        }

        /// <summary>
        /// 获得下拉列表風格
        /// </summary>
        /// <param name="dt">源表</param>
        /// <returns></returns>
        protected string Get_Type(DataTable dt)
        {
            // Builds a <ul> with one radio per class row, with the row id as value and ClassName
            // as label; an empty table gives "<ul></ul>".
            string Returnvalue = string.Empty;
            Returnvalue += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                #region 是否选中
                Returnvalue += "<li> <input type=\"radio\"  value='"
                  + dt.Rows[i]["id"] + "'  ";

                // Only the first row is pre-checked, so a submit carries a class id even if the
                // user picks none.
                if (i == 0)
                    Returnvalue += " checked ";

                // The name "ckb1" must match the key Art_Add_Type reads.
                Returnvalue += "  name=\"ckb1\" />"
                       + dt.Rows[i]["ClassName"] + "</li>";
                #endregion


            }
            Returnvalue += "</ul>";
            return Returnvalue;
        }

        /// <summary>
        /// 获得下拉列表風格
        /// </summary>
        /// <param name="dt">源表</param>
        /// <returns></returns>
        protected string Get_List(DataTable dt,string charname)
        {
            // Same shape as Get_Type, but labelled by Title, with charname appended to "ckb" to
            // form the radio name.
            string Returnvalue = string.Empty;
            Returnvalue += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                #region 是否选中
                Returnvalue += "<li> <input  value='"
                  + dt.Rows[i]["id"] + "' ";

                if (i == 0)
                    Returnvalue += " checked ";

                // "l" gives ckbl for list adds and "s" gives ckbs for search adds, matching the
                // keys of Art_Add_List and Art_Add_Seach.
                Returnvalue += " type=\"radio\" name=\"ckb"+charname+"\" />"
                       + dt.Rows[i]["Title"] + "</li>";
                #endregion


            }
            Returnvalue += "</ul>";
            return Returnvalue;
        }



        #region 产品类型结果集
       

        /// <summary>
        /// 获得下拉列表風格
        /// </summary>
        /// <param name="dt">源表</param>
        /// <returns></returns>
        protected string Get_Type_Pro(DataTable dt)
        {
            // Same as Get_Type but for product classes; the radios are named ckb1_Pro for
            // Pro_Add_Type.
            string Returnvalue = string.Empty;
            Returnvalue += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                #region 是否选中
                Returnvalue += "<li> <input type=\"radio\"  value='"
                  + dt.Rows[i]["id"] + "'  ";

                if (i == 0)
                    Returnvalue += " checked ";

                Returnvalue += "  name=\"ckb1_Pro\" />"
                       + dt.Rows[i]["ClassName"] + "</li>";
                #endregion


            }
            Returnvalue += "</ul>";
            return Returnvalue;
        }

        /// <summary>
        /// 获得下拉列表風格
        /// </summary>
        /// <param name="dt">源表</param>
        /// <returns></returns>
        protected string Get_List_Pro(DataTable dt, string charname)
        {
            // Same as Get_List but the radio name is "ckb_Pro" plus charname, giving ckb_Prol or
            // ckb_Pros.
            string Returnvalue = string.Empty;
            Returnvalue += "<ul>";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                #region 是否选中
                Returnvalue += "<li> <input  value='"
                  + dt.Rows[i]["id"] + "' ";

                if (i == 0)
                    Returnvalue += " checked ";

                Returnvalue += " type=\"radio\" name=\"ckb_Pro" + charname + "\" />"
                       + dt.Rows[i]["Title"] + "</li>";
                #endregion


            }
            Returnvalue += "</ul>";
            return Returnvalue;
        }
        #endregion


        /// <summary>
        /// 是否为系统可解码的图片扩展名
        /// </summary>
        private static bool IsImageFile(string fileName)
        {
            // GetExtension keeps the dot, e.g. "logo.PNG" gives ".PNG"; a name with no extension
            // returns false.
            string ext = System.IO.Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(ext))
                return false;
            // Checks every installed image decoder; each FilenameExtension is a
            // semicolon-separated pattern list such as "*.BMP;*.DIB".
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
            {
                foreach (string pattern in codec.FilenameExtension.Split(';'))
                {
                    // Trim and TrimStart turn "*.JPG" into ".JPG", which equals ".jpg" under the
                    // case-insensitive compare.
                    if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 栏目
        /// </summary>
        /// <returns></returns>
        protected string GetItem()
        {
            // Builds one table row per SiteType 2 item, holding the id checkbox, name and order
            // inputs and a delete button; no items gives an empty string.
            string Returnvalue = string.Empty;
            DataTable dt = bi.GetList("  [SiteType]=2").Tables[0];

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                Returnvalue += "<tr align=\"center\">";
                // The checkbox is hidden and pre-checked so every listed id is posted under chks
                // for SaveAll.
                Returnvalue += "<td align=\"center\"   style=\"display:none\"  ><input type='checkbox' id='chks' name='chks' value='" + dt.Rows[i]["id"] + "' checked/></td>";
                // HtmlEncode keeps quotes in a name from breaking the value attribute; the input
                // name carries the id that Save and SaveAll read.
                Returnvalue += "<td  ><input type=\"text\"   value=\"" + HttpUtility.HtmlEncode(Convert.ToString(dt.Rows[i]["ItemName"])) + "\" name=\"txt_ItemName_" + dt.Rows[i]["id"] + "\" /></td>";
                // The order box is keyed by id as txt_Orders_ followed by the id, for example
                // txt_Orders_12.
                Returnvalue += "<td><input type=\"text\"  style=\"width:50px;\"  value=\"" + dt.Rows[i]["Orders"] + "\" name=\"txt_Orders_" + dt.Rows[i]["id"] + "\" /></td>";
                // Clicking rewrites the form action before submit, e.g. item 12 posts to
                // Item3G.aspx?Action=Del&Id=12.
                Returnvalue += "<td>"
               + "<input type=\"submit\" value=\"删除\"  onclick=\"form1.action='Item3G.aspx?Action=Del&Id=" + dt.Rows[i]["id"] + "'\" /></td>";
                Returnvalue += "</tr>";
            }

            return Returnvalue;
        }

    }
}
