/*
 * Code-behind for an admin page that lists, adds, edits, deletes and reorders a tree of rows
 * stored in one table. Each row carries ParentID, a comma-separated ancestor path ParentStr, a
 * descendant list ChildStr, Depth, RootID, a Child count and a display sequence Orders. Page_Load
 * dispatches on the Action query value, and the button handlers do the same kind of work on
 * postback. Each path that changes data issues raw SQL through DbHelperOleDb alongside CommonClass
 * business calls. It then resets the shared Orders field to 1 and calls CheckAndFixClass(0), which
 * rebuilds Depth, ParentStr, RootID, Child and Orders from the ParentID links. The table suffix
 * comes from getclsType and the ClassType filter from GetClassType; each handler reads both
 * afresh.
 */
using System;
using System.Web;
using System.Data;
using LibHelper;
using System.Collections.Generic;

using CYNONIA.Web;
using CYNONIA.Model ;
using CYNONIA.BLL;


namespace CYNONIA.Web.Manage.Setting
{
	/// <summary>
	/// Class 的摘要说明。
	/// </summary>
	public class Class : System.Web.UI.Page
	{
		#region 控件声明
		/// <summary>
		/// Fields bound by ASP.NET to the markup controls with the same ID. Page_Load toggles the
		/// panels newOrders, addForm, editForm and classList so that one view shows per Action.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected System.Web.UI.HtmlControls.HtmlGenericControl newOrders;
   		protected System.Web.UI.HtmlControls.HtmlGenericControl addForm;
		protected System.Web.UI.WebControls.TextBox txt_clsName;
		protected System.Web.UI.WebControls.RequiredFieldValidator ref_add_clsName;
		protected System.Web.UI.WebControls.DropDownList ddl_cls;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txt_Alias;
		protected System.Web.UI.WebControls.Label Labeledits;
		protected System.Web.UI.WebControls.TextBox txt_Page_title;
		protected System.Web.UI.WebControls.TextBox txt_Page_key;
		protected System.Web.UI.WebControls.TextBox txt_Page_directions;
		protected System.Web.UI.WebControls.Button btn_Add;
		protected System.Web.UI.HtmlControls.HtmlGenericControl editForm;
		protected System.Web.UI.WebControls.TextBox txt_edit_clsName;
		protected System.Web.UI.WebControls.RequiredFieldValidator ref_edit_clsName;
		protected System.Web.UI.WebControls.DropDownList ddl_edit_cls;
		protected System.Web.UI.WebControls.Label Labeledit;
		protected System.Web.UI.WebControls.TextBox txt_Alias_edit;
		protected System.Web.UI.WebControls.TextBox txt_Page_title_edit;
		protected System.Web.UI.WebControls.TextBox txt_Page_key_edit;
		protected System.Web.UI.WebControls.TextBox txt_Page_directions_edit;
		protected System.Web.UI.WebControls.Button btn_Edit;

		protected System.Web.UI.HtmlControls.HtmlGenericControl classList;
		protected System.Web.UI.HtmlControls.HtmlGenericControl show_MSG;
		protected System.Web.UI.WebControls.Button btn_SaveTopOrders;
		protected System.Web.UI.HtmlControls.HtmlTableCell Pager;
		#endregion

		/// <summary>
		/// 根据GET类型值获取后台管理类型
		/// </summary>
		/// <returns></returns>
		protected string getclsType()
		{
            // Reads the Class query value, but the assignment below replaces it unconditionally,
            // so the method returns "AllClass" for every request. Callers use the result only as
            // the argument to SetClstType and as the table-name suffix in raw SQL.
            string strType = HttpContext.Current.Request.QueryString["Class"];
            if (strType == null || strType == "")
            {
				strType = "AllClass";
            }
			strType = "AllClass";
			return strType ;
		}


		/// <summary>
		/// 获取类型ID
		/// </summary>
		/// <returns></returns>
		protected string GetClassType()
		{
			// Returns the Class query value when int.TryParse accepts it, such as "3". A missing,
			// empty or non-integer value such as "abc" falls back to the GetHashCode string of
			// ClassType.产品大类. The result is spliced into SQL as the ClassType filter and into
			// redirect URLs.
			string strType=HttpContext.Current.Request.QueryString["Class"];
			int classTypeValue;
			if(string.IsNullOrEmpty(strType) || !int.TryParse(strType, out classTypeValue)) 
			{  
				strType=LibHelper.ClassType.产品大类.GetHashCode().ToString() ;//默认为产品大类
			}

			return strType ;
		}

		#region 生成分类列表HTML菜单样式
		/// <summary>
		/// 生成分类列表HTML菜单样式
		/// </summary>
		protected void classOrders()
		{
            // Writes one <li> per row of GetModelList("") straight to the response, indented by
            // Depth. Depth 0 gets no marker, Depth 1 gets one ├, and Depth 3 gets two │ (j = 2..3)
            // followed by ├. Rows with ParentID 0 are written in bold.
            string strType = getclsType();
			string clsType = GetClassType();
            CYNONIA.BLL.CommonClass  bll = new CYNONIA.BLL.CommonClass();
            bll.SetClstType(strType);

            List<CYNONIA.Model.CommonClass> model = bll.GetModelList("");
			for (int i=0;i<=model.Count-1;i++)
			{
				Response.Write("<li>");

				if (model[i].Depth==1)
				{
					Response.Write("&nbsp;&nbsp;<font color=\"#666666\">├</font>");
				}
				if (model[i].Depth>1)
				{
					for (int j=2;j<=model[i].Depth;j++)
					{
						Response.Write("&nbsp;&nbsp;<font color=\"#666666\">│</font>");
					}
					Response.Write("&nbsp;&nbsp;<font color=\"#666666\">├</font> ");
				}
				if (model[i].ParentID==0)
				{
					Response.Write("<b>");
				}
				Response.Write(model[i].ClassName );
				if (model[i].ParentID==0)
				{
					Response.Write("</b>");
				}
				// A positive Child is shown in parentheses after the name, for example "Name(3)".
				if (model[i].Child>0)
				{
					Response.Write("("+model[i].Child+")");
				}
				if (model[i].ParentID >0)
				{
					// Only rows below the top get reorder controls. uporders and doOrders count
					// the siblings under the same parent with smaller and larger Orders. For
					// example, 2 earlier and 1 later siblings give a select u2_<id> with options
					// 0..2 and a select d1_<id> with options 0..1.
					int uporders,doOrders;

					uporders = bll.GetRecordCount("ParentId="+model[i].ParentID+" And [Orders]<"+model[i].Orders);
					doOrders = bll.GetRecordCount("ParentId="+model[i].ParentID+" And [Orders]>"+model[i].Orders);
				
				
					// Both default to a JavaScript empty-string literal, so when a select is
					// absent the button sends an empty upOrders or doOrders. Page_Load turns an
					// empty value into "0".
					string upOrdersJS="''",doOrdersJS="''";
					if (uporders>0)
					{
						Response.Write("<select name=\"u"+uporders+"_"+model[i].id  +"\" size=\"1\"><option value=\"0\">↑</option>");
						for (int j=1;j<=uporders;j++)
						{
							Response.Write("<option value=\""+j+"\">↑"+j+"</option>");
						}
						Response.Write("</select>");
						// The select name embeds the count, so the client-side expression must
						// repeat the same name to read the value from form1.
						upOrdersJS="form1.u"+uporders+"_"+model[i].id +".value";
					}
					if (doOrders >0)
					{
						if (uporders >0)
						{
							Response.Write("&nbsp;");
						}

						Response.Write("<select name=\"d"+doOrders+"_"+model[i].id  +"\" size=\"1\"><option value=\"0\">↓</option>");
						for (int j=1;j<=doOrders;j++)
						{
							Response.Write("<option value=\""+j+"\">↓"+j+"</option>");
						}
						Response.Write("</select>");
						doOrdersJS="form1.d"+doOrders+"_"+model[i].id +".value";
					}

					if (doOrders>0 || uporders >0)
					{
						// The button issues a GET to Action=newclassOrders carrying editId and the
						// chosen up and down offsets, keeping the current Class value in the URL.
						Response.Write("<input type=\"hidden\" name=\"editID\" value=\""+model[i].id +"\">&nbsp;<input onclick=\"location.href='Class.aspx?Class="+clsType +"&Action=newclassOrders&editId="+model[i].id +"&upOrders='+"+upOrdersJS+"+'&doOrders='+"+doOrdersJS+"\" type=\"button\" name=\"submit2\" class=\"button\" value=\"修 改\">");
					}

				}
				else
				{
					Response.Write("&nbsp;");
				}

				// Convert.ToChar(13) appends a carriage return after each list item.
				Response.Write("</li>"+Convert.ToChar(13));
			}
			model.Clear();
		}
		#endregion 

		#region 递归改变分类的排序
		/// <summary>
		/// 修改指定分类的排序，并更新更级分类的各个子分类的排序
		/// </summary>
		/// <param name="ParentID"></param>
        protected void CheckAndFixClass(int ParentID) //改变分类的排序
		{
            // Recursive pre-order pass over the rows below ParentID. When called with 0, it first
            // resets every top row of the current ClassType to Depth 0 and ParentStr '0'. Then,
            // for each child, it rewrites that child's own children (Depth + 1, the path and
            // RootID), stores the UPDATE's returned integer as the child's Child, assigns the next
            // Orders number and recurses. ChildStr is not touched here.
            string strType = getclsType();
			string clsType = GetClassType();
             CYNONIA.BLL.CommonClass bll = new CYNONIA.BLL.CommonClass();
            bll.SetClstType(strType);
			int thisDepth;
			int rChild;            
			string ChildStr;
			string p_ChildStr;
			if (ParentID ==0)
			{
				Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth=0,ParentStr='0' WHERE ParentID=0 And [ClassType]="+clsType  );
			}

            // The list is fetched after the previous level has already updated these rows, so the
            // Depth and ParentStr read here are the rebuilt values. Recursing before that UPDATE
            // would hand stale paths down the tree.
            List<CYNONIA.Model.CommonClass> model = bll.GetModelList("[ParentID]=" + ParentID);
			for (int i =0;i<=model.Count -1;i++)
			{
				p_ChildStr =model[i].ParentStr ;
				// The string built here is the path handed down to this row's children. A top row
				// with id 5 and ParentStr '0' gives '5'; a row with id 9 and ParentStr '5' gives
				// '5,9'.
				switch (p_ChildStr)
				{
					case "0":
						ChildStr=Convert.ToString(model[i].id);
						break;
					default:
						ChildStr=p_ChildStr+","+model[i].id  ;
						break;
				}

				thisDepth=Convert.ToInt32(model[i].Depth+1 );
				// rChild takes the integer ExecuteSql returns for the UPDATE of direct children
				// and becomes this row's Child. A row with two direct children gets Child=2, and a
				// leaf gets 0.
				rChild= Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth="+Convert.ToString(thisDepth)+",ParentStr='"+ChildStr+"',RootID="+model[i].RootId +" WHERE ParentID="+model[i].id );
				// Orders is the shared counter, and each row is numbered before its subtree is
				// walked. Top rows 5 (children 9 and 12) and 7, visited in that order, receive 1,
				// 2, 3 and 4.
				Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child="+rChild+",Orders="+Orders +" WHERE ID="+model[i].id );
				Orders++;
				//递归下一级的
				CheckAndFixClass(model[i].id );
			}
		}


		/// <summary>
		/// 格式化分类列表
		/// </summary>
		/// <param name="ctName"></param>
		/// <param name="dePath"></param>
		/// <returns></returns>
		protected string checkClassName(string ctName,int dePath)
		{
			// Builds the indented label for the list table. Depth 0 gives "&nbsp;&nbsp;├" with no
			// trailing space. Depth 2 gives two "&nbsp;&nbsp;│" and then "&nbsp;&nbsp;├ ",
			// followed by the name.
			string str="";
			if (dePath==0) 
			{
				str="&nbsp;&nbsp;├"   ;
			}
			else
			{
				for (int i=1;i<=dePath;i++)
				{
					str=str+"&nbsp;&nbsp;│";
				}
				str=str+"&nbsp;&nbsp;├ ";
			}

			str += ctName   ;
			
			return str;
		}
		#endregion  

		#region 页面装载事件
		protected void Page_Load(object sender, System.EventArgs e)
		{
            LibHelper.CommonLib.GetRoleUser();
            string strType = getclsType();
			string clsType = GetClassType();
            CYNONIA.BLL.CommonClass bll = new CYNONIA.BLL.CommonClass();
            bll.SetClstType(strType); 

			// A null Action, or one matched by no case below, falls through to the paged list view
			// at the end of the method. Every matched case returns from Page_Load.
			string ActionType=Request.QueryString["Action"];
			#region 分类排序
			if (ActionType!=null)
			{
				switch (ActionType)
				{
					case "newclassOrders" :
						// Request[...] searches the query string first and then the form and other
						// collections, so these values come from the URL built by classOrders. An
						// absent upOrders or doOrders stays null, and Convert.ToInt32(null) yields
						// 0.
						string editID = Request["editId"];
						string upOrders = Request["uporders"];
						string doOrders = Request["doOrders"];
						if (!LibHelper.CommonLib.IsNumberic(editID) )
						{
							LibHelper.CommonLib.MsgBox("非法的参数！","",true);
						}
						
						if (upOrders=="")
						{
							upOrders="0";
						}
						if (doOrders=="")
						{
							doOrders="0";
						}

						// Only one direction is applied. A positive upOrders wins, and doOrders is
						// consulted only when upOrders is 0.
						if (Convert.ToInt32(upOrders) >0)
						{
							if (!LibHelper.CommonLib.IsNumberic(upOrders))
							{
								LibHelper.CommonLib.MsgBox("非法的参数！","",true);
							}
							else
							{
								if (Convert.ToInt32(upOrders)==0)
								{
									LibHelper.CommonLib.MsgBox("请选择要提升的数字！","",true);
								}
							}

							// Orders is borrowed as a running cursor holding the Orders of the
							// last row handled, starting at the edited row. editParentStr, for
							// example '5,9,12' for row 12 under '5,9', is matched with LIKE to
							// find the edited row's descendants. Their count, countChild, is the
							// gap left after each shifted sibling.
							CYNONIA.Model.CommonClass  editModel = bll .GetModel(Convert .ToInt32 (editID));
							int editParentID = editModel .ParentID .Value;
							Orders=editModel .Orders .Value ;
							string editParentStr=editModel .ParentStr +","+editID ;
							int hasChild=editModel .Child .Value ;
							int countChild;
							if (hasChild >0)
							{
								countChild =bll .GetRecordCount("ParentStr like '%"+editParentStr+"%' ");
							}
							else
							{
								countChild=0;
							}


							List<CYNONIA.Model.CommonClass> uplist = bll  .GetModelList("ParentId="+editParentID +" And Orders<"+Orders );
							// Reverse flips the order GetModelList returned, and Ordernum 1 is the
							// first item after the flip.
							uplist.Reverse();//由近及远

							int Ordernum=0;	
							int j=0;
							for (int i=0;i<=uplist.Count-1;i++)
							{
								Ordernum ++;
								// The bound is re-read from Request rather than from upOrders,
								// because upOrders is overwritten inside this loop with the target
								// Orders value.
								if (Convert.ToInt32(Request["uporders"])>=Ordernum)
								{
									if (uplist[i].Child >0 && uplist[i].Child !=null)
									{
										int upChildrenOrders=0;	//提升干下属分类
										List<CYNONIA.Model.CommonClass> upChildren = bll .GetModelList("ParentStr like '%"+uplist[i].ParentStr +","+uplist[i].id +"%'" );
										for(j=0;j<=upChildren.Count-1;j++)
										{
											upChildrenOrders ++;
											// Each descendant of a shifted sibling goes to cursor
											// + countChild + k, keeping it right behind its
											// parent, which itself moves to cursor + countChild.
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+Orders+"+"+countChild+"+"+upChildrenOrders+" WHERE ID="+upChildren[j].id);
										}
										upChildren .Clear();

									}
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+Orders+"+"+countChild+" WHERE ID="+uplist[i].id);
									// Example: the edited row E has Orders 6 and one descendant,
									// upOrders is 2, and the reversed list is B (4), A (2). B
									// becomes 7 and the cursor 4. A becomes 5, upOrders becomes
									// "2" and the cursor 2. E is then set to 2 and its descendant
									// to 3.
									if (Convert.ToInt32(upOrders)==Ordernum)
									{
										upOrders=Convert.ToString(uplist[i].Orders);
									}

								}
								Orders=uplist[i].Orders .Value ;
							}
							uplist.Clear();
							// The edited row takes the old Orders of the farthest shifted sibling.
							// Its descendants are numbered consecutively after it, in the order
							// GetModelList returns them.
							Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+upOrders+" WHERE ID="+editID);

							if (hasChild>0)
							{
								Ordernum =Convert.ToInt32(upOrders);
								List<CYNONIA.Model.CommonClass> upGroup = bll .GetModelList(" ParentStr like '%"+editParentStr+"%'");
								for (int k=0;k<=upGroup.Count-1;k++)
								{
									Ordernum ++;
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+Ordernum+" WHERE ID="+upGroup[k].id);
								}
								upGroup .Clear();
							}

						}
						else if (Convert.ToInt32(doOrders)>0)
						{
							if (!LibHelper.CommonLib.IsNumberic(doOrders))
							{
								LibHelper.CommonLib.MsgBox("非法的参数！","",true);
							}
							else
							{
								if (Convert.ToInt32(doOrders)==0)
								{
									LibHelper.CommonLib.MsgBox("请选择要下降的数字！","",true);
								}
							}

							CYNONIA.Model.CommonClass  editModel = bll .GetModel(Convert .ToInt32 (editID));
							int editParentID = editModel .ParentID.Value ;
							Orders=editModel .Orders .Value ;
							string editParentStr=editModel .ParentStr +","+editID ;
							int hasChild=editModel .Child .Value ;
							int countChild;
							if (hasChild >0)
							{
								countChild =bll .GetRecordCount("ParentStr like '%"+editParentStr+"%'" );
							}
							else
							{
								countChild = 0;
							}


							// Moving down walks the siblings with larger Orders in returned order.
							// Each of the first doOrders siblings takes the cursor value and its
							// descendants take cursor + k, so they slide into the space the edited
							// row leaves.
							List<CYNONIA.Model.CommonClass> downlist =bll .GetModelList("ParentID="+editParentID +" and Orders>"+Orders); 

							int Ordernum=0;
							int j=0;
							for (int i=0;i<=downlist.Count-1;i++)
							{
								Ordernum ++;
								if (Convert.ToInt32(Request["doOrders"])>=Ordernum)
								{
									if (downlist[i].Child>0 && downlist[i].Child !=null)
									{
										int upChildrenOrders=0;	//提升干下属分类
										List<CYNONIA.Model.CommonClass>  upChildren = bll .GetModelList("ParentStr like '%"+downlist[i].ParentStr +","+downlist[i].id +"%'");
										for(j=0;j<=upChildren.Count-1;j++)
										{
											upChildrenOrders ++;
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] set Orders="+Orders+"+"+upChildrenOrders +" WHERE ID="+upChildren[j].id);
										}
										upChildren .Clear();
									}
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+Orders+" WHERE ID="+downlist[i].id);
									// Example: E is at Orders 2, with later siblings C (4) and D
									// (6), and doOrders is 2. C becomes 2 and the cursor 4. D
									// becomes 4, and doOrders becomes "6". E is set to 6, and its
									// descendants to 7, 8 and so on.
									if (Convert.ToInt32(doOrders)==Ordernum)
									{
										doOrders=Convert.ToString(downlist[i].Orders);
									}
								}
								Orders = downlist[i].Orders .Value ;
							}
							downlist.Clear();
							Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+doOrders+" WHERE ID="+editID);
							if (hasChild>0)
							{
								Ordernum =Convert.ToInt32(doOrders);
								List<CYNONIA.Model.CommonClass>    downGroup = bll .GetModelList("ParentStr like '%"+editParentStr+"%'");
									
								for (int i=0;i<=downGroup.Count-1;i++)
								{
									Ordernum ++;
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders="+Ordernum+" WHERE ID="+downGroup[i].id);
								}
							}

						}
						// The shifts above only change relative order. CheckAndFixClass then
						// renumbers each row reached from the top rows from 1 in traversal order,
						// so the counter must be reset first.
						Orders=1;
						CheckAndFixClass(0);
						LibHelper.CommonLib.MsgBox("修改成功","Class.aspx?Action=classOrders&Class="+clsType ,true);
						return;
					case "classOrders" :
						addForm.Visible=false;
						editForm.Visible=false;
						classList.Visible=false;
						newOrders.Visible =true;
						return;
					case "Add":
						this.newOrders.Visible =false ;
						classList.Visible=false;
						editForm.Visible=false;
						// Rows of ClassType.商品小类 get no alias input; the edit form applies the
						// same rule.
						if (clsType==LibHelper.ClassType.商品小类.GetHashCode().ToString ())
						{
							this.Label1.Visible =false ;
							this.txt_Alias .Visible =false ;
							this.Labeledits .Visible =false ;
						}
						else
						{
							this.Label1.Visible =true ;
							this.txt_Alias .Visible =true ;
							this.Labeledits .Visible =true ;
						}

						// The parent list is filled only on the first request; on postback the
						// items survive through view state, and adding them again would duplicate
						// them. Index 0 is the top-level entry with value "0", so row i goes to
						// Items[i+1].
						if (!IsPostBack)
						{
							List<CYNONIA.Model.CommonClass> addClsList = bll.GetModelList("[ClassType]="+clsType);
							ddl_cls.Items.Add("顶级分类");
							ddl_cls.Items[0].Value="0";
							for (int i=0;i<=addClsList.Count-1;i++)
							{
								string theClassName="";
								// Same indent rule as checkClassName, using plain spaces instead
								// of &nbsp;. Depth 1 puts "  │  ├ " before the name.
								if (addClsList[i].Depth==0)
								{
									theClassName = "  ├ ";
								}
								else
								{
									for (int j=1;j<=addClsList[i].Depth;j++)
									{
										theClassName = theClassName+"  │";
									}
									theClassName=theClassName +  "  ├ ";
								}
								ddl_cls.Items.Add(theClassName+addClsList[i].ClassName);
								ddl_cls.Items[i+1].Value=Convert.ToString(addClsList[i].id);
							}
						}
						return;
					case "del":
						// A missing id converts to 0. If GetModel returns null for the id, only
						// the Child clamp and the renumbering below run.
						int delID = Convert.ToInt32(Request.QueryString["id"]);
						CYNONIA.Model.CommonClass  delModel=bll.GetModel(delID);
						if (delModel!=null)
						{
							bool HasChild=false;
							if (delModel.Child>0 && delModel .Child !=null)
							{
								HasChild =true;
							}
							if (HasChild)
							{
								LibHelper.CommonLib.MsgBox("该分类含有下属分类，请删除其下属分类后再进行删除本分类的操作","",true);
							}
                            
							if (delModel.ParentID>0&& delModel .ParentID !=null)
							{
								// Removes the deleted id from the ChildStr of each ancestor listed
								// in ParentStr by matching it between commas. With ChildStr
								// "3,7,9" and delID 7, the string becomes "3,7,9,", then "3,9,",
								// then "3,9".
								string childstr =","+delID;
								List<CYNONIA.Model.CommonClass>  rChildList= bll .GetModelList("Id in("+delModel.ParentStr+")" );
								for (int i=0;i<=rChildList.Count-1;i++)
								{
									//去掉ChildrenStr里的Id
									string pStr =(rChildList[i].ChildStr+",").Replace(childstr+",",",").TrimEnd(',');

									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+pStr+"' WHERE ID = "+ rChildList[i].id);
								}
							}
							//更新父类的子类数量
							if (delModel.Depth>0 && delModel .Depth !=null)
							{
								// Decrements Child by one on every ancestor in ParentStr. The
								// clamp below raises any negative Child back to 0, and
								// CheckAndFixClass later rewrites Child from direct children
								// anyway.
								Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] set Child=Child-1 WHERE ID in ("+delModel.ParentStr+")");
							}
							bll.Delete(delID);
						}
						Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=0 WHERE Child<0");
						Orders=1;
						CheckAndFixClass(0);
						LibHelper.CommonLib.MsgBox("恭喜！分类删除成功。","Class.aspx?Class="+GetClassType (),true);
						return;
					case "edit":
						// On the first request, fills the edit form from the stored row. On
						// postback, it validates the chosen parent and saves the text fields. When
						// the parent changes, it repairs ChildStr, Child, Orders, Depth, RootID
						// and ParentStr by hand before the renumbering pass.
						int editId = Convert.ToInt32(Request.QueryString["id"]);
						if (!IsPostBack)
						{
							CYNONIA.Model.CommonClass  editModel = bll.GetModel(editId);
							classList.Visible =false ;
							addForm.Visible =false ;
							editForm.Visible =true ;

							txt_edit_clsName .Text =editModel.ClassName ;

							// An Alias of "-1" means no alias, so the textbox is left empty for
							// it.
							if(editModel .Alias !="-1") txt_Alias_edit .Text =editModel .Alias ;

							if (editModel .ClassType ==LibHelper.ClassType.商品小类.GetHashCode())
							{
								this.Labeledit .Visible =false ;
								this.txt_Alias_edit .Visible =false ;
							}
							else
							{
								this.Labeledit .Visible =true ;
								this.txt_Alias_edit .Visible =true ;
							}

							this.txt_Page_title_edit .Text =editModel .Page_title;
							this.txt_Page_key_edit.Text =editModel.Page_key ;
							this.txt_Page_directions_edit.Text =editModel .Page_directions ;

							// Convert.ToInt32 on the boxed int? gives 0 for null, which matches
							// the value "0" of the top-level entry.
							int theParentID =Convert.ToInt32(editModel .ParentID );
							ddl_edit_cls.Items.Add("顶级分类");
							ddl_edit_cls.Items[0].Value="0";
							List<CYNONIA.Model.CommonClass>  Clslist =bll.GetModelList("[ClassType]="+clsType); 
							
							for (int i=0;i<=Clslist.Count-1;i++)
							{
								string theClassName="";
								if (Clslist[i].Depth ==0)
								{
									theClassName="  ├ ";
								}
								else
								{
									for (int j=1;j<=Clslist[i].Depth;j++)
									{
										theClassName = theClassName +"  │";
									}
									theClassName=theClassName + "  ├ ";
								}
								ddl_edit_cls.Items.Add(theClassName+Clslist[i].ClassName );
								ddl_edit_cls.Items[i+1].Value =Convert.ToString(Clslist[i].id );
								// Preselects the current parent. For a top row nothing here
								// matches, and the first item, the top-level entry, is shown.
								if (ddl_edit_cls.Items[i+1].Value ==Convert.ToString(theParentID))
								{
									ddl_edit_cls.Items[i+1].Selected =true;
								}
							}
							Clslist.Clear();
						}
						else
						{
							if (editId == Convert.ToInt32(ddl_edit_cls.SelectedItem.Value ))
							{
								LibHelper.CommonLib.MsgBox("所属分类不能指定自己","",true);
							}
							
							CYNONIA.Model.CommonClass editCurrModel=bll .GetModel(editId);
							int Cid = editCurrModel.id ;
							// Cparentid and Cold_parentid both start as the stored parent. For a
							// top row they are changed below, so the move test compares the row's
							// own id with the selection.
							int Cparentid = editCurrModel .ParentID.Value  ;
							int Cold_parentid = editCurrModel .ParentID.Value ;
							string Cold_parentstr =editCurrModel .ParentStr;
							string Cold_childstr =editCurrModel .ChildStr ;
							int Cold_depth = editCurrModel .Depth.Value ;
							int Cold_child = editCurrModel .Child.Value  ;
							int Cold_rootid = editCurrModel .RootId.Value  ;
						
							// A row with a nonzero Child may only keep its current parent;
							// choosing another one is refused.
							if (Cold_child!=0 && Convert.ToString(Cparentid )!= Convert.ToString(ddl_edit_cls.SelectedItem.Value ))
							{
								LibHelper.CommonLib.MsgBox("对不起！该分类中有下属分类不能移动，请先移动其下属分类。","",true);
							}
							//修改顶级分类
							if (Cparentid ==0)
							{
								Cparentid = Cid;
								Cold_parentid = 0;

								if (Convert.ToInt32 ( ddl_edit_cls.SelectedItem.Value ) !=0 )
								{
									CYNONIA.Model.CommonClass newParentModel =bll .GetModel(Convert.ToInt32(ddl_edit_cls.SelectedItem.Value ));
									if(Cold_rootid==newParentModel .RootId.GetValueOrDefault ())
									{
										LibHelper.CommonLib.MsgBox("您不能指定该分类的下属分类作为所属分类1","",true);
									}
								}
							}
							else
							{
								// For a nested row, a selected id whose ParentStr contains this
								// row's ParentStr is refused.
								List<CYNONIA.Model.CommonClass> editCheckClsList = bll.GetModelList("ParentStr like '%"+Cold_parentstr+"%' And ID="+Convert.ToInt32(ddl_edit_cls.SelectedItem.Value) );
								if (editCheckClsList.Count >0)
								{
									LibHelper.CommonLib.MsgBox("您不能指定该分类的下属分类作为所属分类"+editCheckClsList.Count ,"",true);
								}
							}
							//修改分类
							editCurrModel.Info = "暂无";
							editCurrModel.ClassName =this.txt_edit_clsName .Text ;
							editCurrModel.Page_directions = this.txt_Page_directions_edit .Text;
							editCurrModel .Page_key =this.txt_Page_key_edit .Text;
							editCurrModel .Page_title =this.txt_Page_title_edit .Text;
							editCurrModel .Alias = string .IsNullOrEmpty (this.txt_Alias_edit .Text )?"-1":this.txt_Alias_edit .Text .Trim ();

							try
							{
								// int.Parse succeeds only for a numeric alias, and any number
								// other than -1 is refused. A non-numeric alias throws and the
								// empty catch lets it through, so "news" passes while "12" is
								// refused.
								int i1=int.Parse(editCurrModel.Alias);
								if(i1!=-1) LibHelper.CommonLib.MsgBox("别名不能为数字","",true);
							}
							catch
							{
							}
							editCurrModel.ServiceICO = "";
							
							bll.Update(editCurrModel);
							// Maxid is the next free RootID (maximum + 1, or 1 when GetMaxId
							// returns null). It is used when the row becomes a new top row.
							int? Maxid;
							Maxid= bll.GetMaxId("RootID");
							if (Maxid==null)
							{
								Maxid=1;
							}
							else
							{
								Maxid ++;
							}
							//移到到下一个父类
							if (Cparentid !=Convert.ToInt32(ddl_edit_cls .SelectedItem .Value) && (Cold_parentid !=0 || Convert.ToInt32(ddl_edit_cls.SelectedItem.Value) !=0))
							{
								if (Cold_parentid>0 &&Convert.ToInt32(ddl_edit_cls.SelectedItem.Value )==0)
								{
									//编辑子类的父类子类列表
									List<CYNONIA.Model.CommonClass>  editCurrPStr = bll .GetModelList("ID in ("+Cold_parentstr+")" );
									for (int i =0 ;i<editCurrPStr .Count;i++)
									{
										string [] getClist = editCurrPStr[i].ChildStr .Split(',');
										string updateCStr ="";
										for (int j=0;j<=getClist.GetUpperBound (0);j++)
										{
											if (getClist[j]!=Cold_childstr)
											{
												updateCStr = updateCStr + getClist[j]+Convert.ToChar(32);
											}
										}
										updateCStr = updateCStr.Trim().Replace(" ",",");
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateCStr+"' WHERE ID = "+ editCurrPStr[i].id ) ;
									}

									editCurrPStr .Clear ();

									// The row becomes a new top row with Depth 0, Orders 0, the
									// fresh RootID and ParentStr '0'.
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] set Depth=0,Orders=0,RootID="+Convert.ToString(Maxid)+",ParentID=0,ParentStr='0' WHERE ID="+Convert.ToString(Cid  ));
									Cold_parentstr= Cold_parentstr +",";
									// updateChildCount is the number of rows whose ParentStr
									// contains the old path followed by a comma, plus one, or 1
									// when there are none. That amount is taken off the old
									// parent's Child.
									int updateChildCount =bll.GetRecordCount("[ParentStr] like '%"+Cold_parentstr+"%'" );
									if (updateChildCount==0)
									{
										updateChildCount=1;
									}
									else
									{
										updateChildCount++;
									}
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child-"+Convert.ToString(updateChildCount)+" WHERE ID="+Cold_parentid );

									for (int i=1;i<=Cold_depth;i++)
									{
										if (bll.GetModel(Cold_parentid).ParentID !=null)
										{
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child-"+updateChildCount+" WHERE ID="+Cold_parentid );
										}
									}
									//递归下级类子类父类信息
									if (Cold_child >0)
									{
										// Descendants drop the old path from ParentStr, lose
										// Cold_depth levels and take the new RootID.
										List<CYNONIA.Model.CommonClass> editCurrGString = bll .GetModelList("ParentStr LIKE '%"+Cold_parentstr+"%'" );
										for (int i =0;i<=editCurrGString.Count-1;i++)
										{					
											string updateGroupString = editCurrGString[i].ParentStr .Replace(Cold_parentstr,"");					
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth=Depth-"+Cold_depth+",RootID="+Maxid+",ParentStr='"+updateGroupString+"' WHERE ID="+editCurrGString[i].id  );
										}
										editCurrGString .Clear();
									}

								}
								else if (Cold_parentid >0 && Convert.ToInt32(ddl_edit_cls.SelectedItem.Value) >0)
								{
									//父类更换更新新父类的子类列表父类列表
									List<CYNONIA.Model.CommonClass>  editCurrPStr = bll .GetModelList("ID in ("+Cold_parentstr+")" );
									int newPid=0;
									for (int i=0;i<=editCurrPStr.Count-1;i++)
									{
										string [] getClist = Convert.ToString(editCurrPStr [i].ChildStr).Split(',');
										string updateCStr="";
										for (int j=0;j<=getClist.GetUpperBound (0);j++)
										{
											if (getClist[j] !=Cold_childstr)
											{
												updateCStr = updateCStr + getClist[j] +" ";
											}
										}
										updateCStr = updateCStr.Trim().Replace(" ",",");
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE  [CYNONIA_"+strType +"] SET ChildStr='"+updateCStr+"' WHERE ID = "+ editCurrPStr[i].id  );
									}
					
									// From here on, editCurrModel holds the new parent rather than
									// the edited row, and the values written below are read from
									// it.
									editCurrModel = bll.GetModel(Convert.ToInt32(ddl_edit_cls.SelectedItem.Value ));

									Cold_parentstr = Cold_parentstr +",";//避免错误修改，如1,14修改成1,1,2
									
									int updateChildCount =bll.GetRecordCount("ParentStr like '%"+Cold_parentstr +"%'");
									if (updateChildCount==0)
									{
										updateChildCount=1;
									}
									// Opens a gap of updateChildCount + 1 Orders after the new
									// parent within its root. With the parent at Orders 4, rows at
									// 5 and above move up, and the moved row takes 5.
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders=Orders + "+Convert.ToString(updateChildCount)+" + 1 WHERE RootID="+editCurrModel.RootId +" and Orders>"+editCurrModel .Orders );
									//更新自己的orders depth parentid ParentID ParentStr
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth="+editCurrModel.Depth +"+1,Orders="+editCurrModel.Orders+"+1,RootID="+editCurrModel .RootId+",ParentID="+Convert.ToInt32(ddl_edit_cls.SelectedItem.Value) +",ParentStr='"+editCurrModel .ParentStr+","+editCurrModel .id +"' WHERE ID="+Cid );
									List<CYNONIA.Model.CommonClass>  editAboveSubClsList =bll .GetModelList("ParentStr like '%"+Cold_parentstr+"%'" );
									int subIndex;
									// subIndex counts from 1 and ends one past the number of
									// matched rows, so it is 1 when none match. That final value
									// is added to the new ancestors' Child and taken from the old
									// ones.
									for (subIndex=1;subIndex<=editAboveSubClsList.Count;subIndex++)
									{
										string changeParentsStr = editCurrModel .ParentStr+","+editCurrModel .id +","+editAboveSubClsList[subIndex-1].ParentStr.Replace(Cold_parentstr ,"") ;
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth=Depth+"+editCurrModel .Depth +"-"+Cold_depth +"+1,Orders="+editCurrModel .Orders +"+"+subIndex+",RootID="+editCurrModel .RootId +",ParentStr='"+changeParentsStr+"' WHERE ID="+editAboveSubClsList [subIndex-1].id );
									}

									Cparentid =Convert.ToInt32(ddl_edit_cls .SelectedItem .Value );
									// Both branches walk up from the new parent and from the old
									// parent, one step per level of depth, adjusting Child by
									// subIndex. The same-root branch finds each next ancestor with
									// a ParentID<>0 query, and the other branch uses GetModel.
									if (Cold_rootid==editCurrModel.RootId )
									{
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child+"+subIndex+" WHERE ID="+Cparentid );
										//父类Child数量增加
										for (int j=1;j<=editCurrModel .Depth ;j++)
										{
											List<CYNONIA.Model.CommonClass> editSubModel1 = bll .GetModelList("(not ParentID=0) and ID="+Convert.ToString(Cparentid ));
											if (editSubModel1 .Count >0)
											{
												Cparentid =editSubModel1[0].ParentID.Value;
												Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child+"+subIndex+" WHERE ID="+Cparentid );
											}
										}
										//原父类Child数量减少
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child-"+subIndex+" WHERE ID="+Cold_parentid );
										for (int j=1;j<=Cold_depth;j++)
										{
											List<CYNONIA.Model.CommonClass>editSubModel1 = bll .GetModelList("(not ParentID=0) and ID="+Convert.ToString(Cold_parentid ));
											if (editSubModel1 .Count >0)
											{
												Cold_parentid = editSubModel1[0].ParentID.Value;
												Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child-"+subIndex+" WHERE ID="+Cold_parentid );
											}
										}
									}
									else
									{
										//父类Child数量增加
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child+"+subIndex+" WHERE ID="+Cparentid );
										for (int j=1;j<=editCurrModel.Depth;j++)
										{
											int? nextParentID =bll .GetModel(Cparentid ).ParentID ;
											if (nextParentID!=null)
											{
												Cparentid =nextParentID.Value ;
												Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child+"+subIndex+" WHERE ID="+Cparentid );
											}
										}
										//原父类Child数量减少
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child-"+subIndex+" WHERE ID="+Cold_parentid );
										for (int j=1;j<=Cold_depth;j++)
										{
											int? nextParentID = bll .GetModel(Cold_parentid).ParentID;
											if (nextParentID!=null)
											{
												Cold_parentid = nextParentID.Value;
												Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child-"+subIndex+" WHERE ID="+Cold_parentid );
											}
										}
									}
									// Re-reads the new parent and appends the edited id to its
									// ChildStr. For a nested parent, the id is also appended to
									// the ChildStr of each id in the parent's ParentStr.
									editCurrModel= bll.GetModel(Convert.ToInt32(ddl_edit_cls.SelectedItem.Value  ) );
									if(editCurrModel .ParentID >0)
									{
										string updateStr= editCurrModel.ChildStr+","+editId;
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateStr+"' WHERE ID = "+editCurrModel .id );

										List<CYNONIA.Model.CommonClass>  pPCList = bll .GetModelList("ID in ("+editCurrModel.ParentStr+")" );

										for (int i =0;i<=pPCList.Count-1;i++)
										{
											updateStr = pPCList [i].ChildStr+","+editId;
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateStr+"' WHERE ID = "+pPCList[i].id  );
										}
										pPCList.Clear ();

									}
									else
									{
										string updateStr= editCurrModel.ChildStr+","+editId;
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateStr+"' WHERE ID = "+editCurrModel .id );
									}
								}
								else
								{
									// A top row moving under a parent: its old ChildStr is
									// appended to the new parent's ChildStr and, for a nested
									// parent, to those of the parent's ancestors.
									editCurrModel =bll .GetModel(Convert.ToInt32(ddl_edit_cls .SelectedItem.Value ) );
									string updateStr = editCurrModel.ChildStr+","+Cold_childstr;
									if (editCurrModel .ParentID !=0)
									{									
																
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateStr+"' WHERE ID = "+editCurrModel .id  );

										List<CYNONIA.Model.CommonClass>  editCurrENString = bll .GetModelList("ID in ("+editCurrModel.ParentStr+")" );
										for (int i =0;i<=editCurrENString.Count-1;i++)
										{
											updateStr = editCurrENString[i].ChildStr+","+Cold_childstr;
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateStr+"' WHERE ID = "+editCurrENString[i].id  );
										}
										editCurrENString.Clear();
									}
									else
									{
										Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET ChildStr='"+updateStr+"' WHERE ID = "+editCurrModel .id   );
									}
						
									editCurrModel =bll .GetModel(Convert.ToInt32(ddl_edit_cls .SelectedItem.Value ) );
									// updateChildCount is the size of the moved subtree, counted
									// as all rows sharing the old RootID. It is added to Child up
									// the new parent's chain and opens an Orders gap of count + 1
									// after the parent.
									int updateChildCount =bll.GetRecordCount("RootId="+Cold_rootid  );
									int editClsParentChilds =Convert.ToInt32(ddl_edit_cls .SelectedItem.Value );
									//更新新父类的Child数量
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child+"+updateChildCount+" WHERE ID="+editClsParentChilds );
									//递归向上更新父类的Child数量
									for (int i=1;i<=editCurrModel.Depth ;i++)
									{
										
										CYNONIA.Model.CommonClass catModel = bll .GetModel(editClsParentChilds );
										if (catModel.ParentID !=null)
										{
											editClsParentChilds=catModel .ParentID .Value ;
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Child=Child+"+updateChildCount+" WHERE ID="+editClsParentChilds );
										}
									}

									//修改父类的排序和根id
									Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Orders=Orders + "+Convert.ToString(updateChildCount)+" + 1 WHERE RootID="+editCurrModel.RootId +" and Orders>"+editCurrModel.Orders   );
									// Every row of the old root is rehung. The former top row gets
									// the selected ParentID, and its descendants get the new
									// parent's path prefixed to their ParentStr. All of them gain
									// parent Depth + 1 levels, take Orders parent + i and take the
									// parent's RootID.
									List<CYNONIA.Model.CommonClass> UpdateList = bll .GetModelList("RootID="+Convert.ToString(Cold_rootid));
									string changeParentStr;
									for (int i =0;i<=UpdateList.Count-1;i++)
									{
										if (UpdateList [i].ParentID !=null && UpdateList[i].ParentID==0)
										{
											if (UpdateList[i].ParentStr =="0")
											{
												changeParentStr=Convert.ToString(UpdateList[i].id );
											}
											else
											{
												changeParentStr  = editCurrModel .ParentStr +","+editCurrModel.id;
											}
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth=Depth+"+editCurrModel.Depth+"+1,Orders="+editCurrModel.Orders+"+"+i+",RootID="+editCurrModel.RootId+",ParentStr='"+changeParentStr+"',ParentID="+Convert.ToInt32(ddl_edit_cls.SelectedItem.Value) +" WHERE ID="+UpdateList [i].id );
										}
										else
										{
											if (editCurrModel .ParentStr =="0")
											{
												changeParentStr=editCurrModel .id +","+UpdateList [i].ParentStr;
											}
											else
											{
											
												changeParentStr  = editCurrModel .ParentStr +","+editCurrModel .id+","+UpdateList [i].ParentStr;
											}
											Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+strType +"] SET Depth=Depth+"+editCurrModel.Depth+"+1,Orders="+editCurrModel.Orders+"+"+i+",RootID="+editCurrModel.RootId+",ParentStr='"+changeParentStr+"' WHERE ID="+UpdateList [i].id );
										}
									}
								}
							}
							// CheckAndFixClass then rewrites Depth, ParentStr, RootID, Child and
							// Orders for rows reached from the top, so the values set above are
							// provisional. ChildStr stays as the steps above wrote it.
							Orders=1;
							CheckAndFixClass(0);
							LibHelper.CommonLib.MsgBox("分类修改成功","Class.aspx?Class="+GetClassType(),true);
						}
						return;
					default:
						break;

				}
			}
			#endregion 分类排序

			addForm.Visible=false;
			editForm.Visible=false;
			newOrders.Visible =false;

			if (!IsPostBack)
			{
				//分类列表显示页面

				int NewPageIndex;
				int NewCurrentPage;
				// Lists 100 rows per page for this ClassType, ordered by RootId and then Orders,
				// so each subtree follows its top row. GetPagerIndex supplies the two paging
				// values that GetListByPage takes.
				int pageSize = 100;				
				string sqlwhere="[ClassType]="+clsType;
				int recordCount = bll .GetRecordCount (sqlwhere);

				this.Pager .InnerHtml =outPagerHTML  ("Class.aspx?Class="+clsType ,recordCount ,pageSize,"page","NowPage" );

				int[] ret = LibHelper.CommonLib.GetPagerIndex(recordCount,pageSize,"page");
				NewCurrentPage = ret[0];
				NewPageIndex = ret[1];
				DataTable dt =bll .GetListByPage (sqlwhere,"RootId,Orders",NewCurrentPage ,NewPageIndex ).Tables[0];
				for (int i=0;i<dt.Rows.Count;i++)
				{
					// Appends one table row per record to strList. Top rows get the editable
					// RootId box from checkFirstOrder, and rows with IsSys true get no delete
					// link.
					strList=strList+ "<tr>";
					strList = strList + "<td>" + dt.Rows[i]["id"] + "</td>";
					strList = strList + "<td>" + checkFirstOrder(Convert.ToInt32(dt.Rows[i]["id"]),Convert.ToInt32(dt.Rows[i]["parentid"]),Convert.ToInt32(dt.Rows[i]["rootid"]))  + "</td>";
					strList = strList + "<td>" + checkClassName( Convert.ToString(dt.Rows[i]["className"]),Convert.ToInt32(dt.Rows[i]["Depth"])) + "</td>";
					strList =strList +"<td> ";
					strList = strList + "<a href=\"Class.aspx?Action=edit&Class="+dt.Rows[i]["ClassType"]+"&Id="+dt.Rows[i]["id"]+"\">修改</a> ";
					if (! Convert.ToBoolean (dt.Rows[i]["IsSys"]))
					{
						strList =strList + " <a onclick=\"return del();\"  href=\"Class.aspx?Action=del&Class="+dt.Rows[i]["ClassType"]+"&Id="+dt.Rows[i]["id"]+"\">删除</a> ";
					}
					strList =strList +" </td>";

				}
			}
			
			
		}

		/// <summary>
		/// 前台模板页
		/// </summary>
		/// <param name="url">URL地址</param>
		/// <param name="totalCount">总记录数</param>
		/// <param name="pageSize">每页大小</param>
		/// <param name="pageParamName">页参数名</param>
		/// <param name="currentPageClassName">当前页样式名称</param>
		/// <returns></returns>
		protected String outPagerHTML(string url,int totalCount,int pageSize,string pageParamName, string currentPageClassName)
		{
			return LibHelper.CommonLib.GetPagerString(url,totalCount,pageSize,pageParamName,currentPageClassName);
		}

		/// <summary>
		/// 设置分类前端第一条排序
		/// </summary>
		/// <param name="gid"></param>
		/// <param name="ParentID"></param>
		/// <param name="rootId"></param>
		/// <returns></returns>
		protected string checkFirstOrder(int gid,int ParentID,int rootId) 
		{
			// Top rows get a hidden cID<gid> carrying the current RootId and a text OrderID<gid>
			// prefilled with it; btn_SaveTopOrders_Click reads both on submit. Nested rows show
			// "-".
			if (ParentID ==0)
			{
				return "<input type=\"hidden\" name=\"cID"+gid +"\" size=\"4\" value=\""+rootId+"\"><input type=\"text\" name=\"OrderID"+gid+"\" size=\"4\" value=\""+rootId+"\">";
			}
			else
			{
				return "-";
			}
			
		}
		#endregion

		#region Repeater 的事件   retList_ItemCommand（列表）
		protected void retList_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{			
			// The two checks are independent. Each one redirects to the Page_Load Action of the
			// same name, passing the command argument as id.
			if(e.CommandName=="edit")
			{
				string cls_id=Convert.ToString(e.CommandArgument);
				Response.Redirect("Class.aspx?Class="+GetClassType()+"&Action=edit&id="+cls_id);
			}
			if(e.CommandName=="del")
			{
				string cls_id=Convert.ToString(e.CommandArgument);
				Response.Redirect("Class.aspx?Class="+GetClassType()+"&Action=del&id="+cls_id);
			} 
		}
		#endregion
		#region 分类的增、改
		protected void btn_Add_Click(object sender, System.EventArgs e)
		{      
            string type = getclsType();
			string clsType = GetClassType();
            CYNONIA.BLL.CommonClass bll = new CYNONIA.BLL.CommonClass();
            bll.SetClstType(type);

			// The parent is the row with the selected id. When GetModel returns null, the new row
			// becomes a top row with the next RootId (maximum + 1, or 1) and ParentStr '0'.
			CYNONIA.Model.CommonClass  addParentModel =bll .GetModel(Convert.ToInt32(this.ddl_cls.SelectedItem.Value  ));
			string tmpChildStr;
			CYNONIA.Model.CommonClass  addCurrModel = new CYNONIA.Model.CommonClass ();
			addCurrModel.ClassName =this.txt_clsName .Text;
			int AddId,RootId,addDepth;
			if (addParentModel==null)
			{
				//顶级分类
				if (bll .GetMaxId("RootId")==null)
				{
					RootId =1;
				}
				else
				{
					RootId =bll .GetMaxId("RootId").Value +1;
					
				}
				tmpChildStr= "0";
				addDepth=0;

				addCurrModel .RootId =RootId;
				addCurrModel .Depth =addDepth ;
				addCurrModel .ParentID =0;
				addCurrModel .ParentStr =tmpChildStr;
				addCurrModel .Child =0;
			}
			else
			{
				//大于顶级分类的别的分类，即有父类
				tmpChildStr = addParentModel.ParentStr ;				
				RootId =addParentModel .RootId.Value ;
				addDepth = addParentModel .Depth .Value +1;

				addCurrModel .RootId =RootId;
				addCurrModel .Depth =addDepth ;
				addCurrModel .ParentID =Convert.ToInt32(this.ddl_cls .SelectedItem .Value );
				if (tmpChildStr=="0")
				{
					addCurrModel .ParentStr =this.ddl_cls.SelectedItem.Value ;
				}
				else
				{
					addCurrModel .ParentStr =tmpChildStr +","+this.ddl_cls.SelectedItem.Value ;
				}
				addCurrModel .Child =0;
			}

			// ClassType falls back to 1 when clsType is empty.
			addCurrModel.ClassType =Convert.ToInt32(string .IsNullOrEmpty (clsType )?"1": clsType);
			addCurrModel.ChildStr="";

			addCurrModel.Info = "暂无";
			addCurrModel .IsSys =false;
			addCurrModel.ServiceICO = "";
			addCurrModel.Page_directions =this.txt_Page_directions.Text  ;
			addCurrModel .Page_key =this.txt_Page_key.Text  ;
			addCurrModel .Page_title =this.txt_Page_title.Text  ;
			// An empty alias is stored as "-1", and a numeric alias other than -1 is refused, as
			// in the edit path.
			addCurrModel .Alias = string .IsNullOrEmpty (this.txt_Alias .Text )?"-1":this.txt_Alias.Text .Trim ();
			try
			{
				int i=int.Parse(addCurrModel.Alias);
				if(i!=-1) 
				{
					LibHelper.CommonLib.MsgBox("别名不能为数字","",true);
				}
			}
			catch
			{
			}

			System.Data.DataSet ds;
			// A real alias must be unique within its ClassType. Single quotes are doubled before
			// the alias goes into the SQL literal.
			if (addCurrModel.Alias !="-1"  )
			{
				ds=bll.GetList(" [ClassType]="+addCurrModel.ClassType +" and [Alias]='"+addCurrModel.Alias.Replace("'","''")+"' ");
				if (ds.Tables[0].Rows.Count>0) LibHelper.CommonLib.MsgBox("该分类下已有该别名了","",true);
			}
			
			//写入数据库
			bll .Add (addCurrModel);
			
			int int_lastid;
			// The row just added is read back with the "[Id] Desc" argument. Its id, or 1 when
			// nothing comes back, becomes its initial ChildStr and Orders.
			CYNONIA.Model.CommonClass  curraddNode = bll .GetModel ("[Id] Desc");
			if (curraddNode !=null)
			{
				int_lastid= curraddNode .id ;
			}
			else
			{
				int_lastid= 1	;
			}

			Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("Update [CYNONIA_"+type +"] Set ChildStr='"+int_lastid+"',Orders="+int_lastid +" Where Id="+int_lastid );

			//如果不是添加在顶级栏目下的话，就要更新父栏目的ChildStr字段值
			if (ddl_cls.SelectedItem.Value !="0")
			{
				tmpChildStr =tmpChildStr+","+ddl_cls.SelectedItem.Value ;
				List<CYNONIA.Model.CommonClass> parentModellist = bll.GetModelList("Id in("+tmpChildStr +")" );
				for (int i=0;i<=parentModellist.Count-1;i++)
				{
					string upChildStr= parentModellist[i].ChildStr +","+int_lastid;
					Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("UPDATE [CYNONIA_"+type+"] SET ChildStr='"+upChildStr+"' WHERE ID = "+parentModellist[i].id  );
				}
			}
			// Renumbering replaces the provisional Orders taken from the new id.
			Orders =1;
			CheckAndFixClass(0);
			LibHelper.CommonLib.MsgBox("添加成功","Class.aspx?Class="+clsType,true);
			
		}

		/// <summary>
		/// 更新顶级分类前面的序号
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btn_SaveTopOrders_Click(object sender, System.EventArgs e)
		{
            string type = getclsType();
            CYNONIA.BLL.CommonClass bll = new CYNONIA.BLL.CommonClass();
            bll.SetClstType(type);
			// Only top rows (Depth 0) of this ClassType are considered, and only those whose cID
			// field was posted.
			List<CYNONIA.Model.CommonClass> modelList =bll.GetModelList("[Depth]=0 And ClassType="+ GetClassType());
			for (int i=0 ;i<=modelList.Count -1;i++)
			{
				if (Request.Form["cID"+modelList[i].id] !=null)
				{
					//更新父类RootID
					int newRootId, oldRootId;
					if (int.TryParse(Request .Form ["OrderID"+modelList[i].id], out newRootId) && int.TryParse(Request .Form ["cID"+modelList[i].id], out oldRootId))
					{
						// Wrapping ParentStr in commas makes the LIKE match whole ids. For row 5,
						// ParentStr '5,9' becomes ',5,9,' and matches '%,5,%', while '15,9' does
						// not. The old RootId filter limits the update to rows still carrying the
						// submitted old value.
						Maticsoft.DBUtility.DbHelperOleDb.ExecuteSql("update [CYNONIA_"+type +"] set [RootId]="+newRootId+" Where (','+[ParentStr]+',' Like '%,"+modelList[i].id +",%' Or [Id]="+modelList[i].id +") And [RootId]="+oldRootId  );
					}
				}
			}
			LibHelper.CommonLib.MsgBox("修改成功","Class.aspx?Class="+GetClassType(),true);
		}
		#endregion

		/// <summary>
		/// Running sequence number used by CheckAndFixClass. Every top-level CheckAndFixClass(0)
		/// call here is preceded by Orders = 1, so the tree is numbered 1, 2, 3 and so on in
		/// visiting order. The newclassOrders branches also use it as a scratch cursor, which is
		/// why it is reset before renumbering.
		/// </summary>
		private int Orders = 1;
		/// <summary>
		/// HTML for the list rows, built on the first request that carries no matched Action.
		/// </summary>
		protected string strList = "";

	}
}
