/*
 * Builds HTML from category trees stored in a CYNONIA_ table chosen per call: breadcrumb links,
 * select boxes, menus and product pick lists. Each public method makes a fresh CommonClass BLL
 * aimed at that table, so no state is shared between calls. Lists come back ordered by RootId,
 * then Orders, through the overridden GetList, and Depth drives indenting and top-level filtering.
 * Class names and product titles are HTML-encoded; ids, prefixes and suffixes are inserted as
 * given.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace LibHelper
{
    /// <summary>
    /// 分类树（表 CYNONIA_表名：ParentID、ParentStr 祖先id、ChildStr 自身及下属id、Depth、RootId、Orders）
    /// </summary>
    public class ClassControl
    {
        /// <summary>
        /// SetClstType must run before any query so the BLL reads the requested table instead of
        /// the AllClass default.
        /// </summary>
        private static CYNONIA.BLL.CommonClass Bll(string table)
        {
            CYNONIA.BLL.CommonClass bll = new CYNONIA.BLL.CommonClass();
            bll.SetClstType(table);
            return bll;
        }

        private static List<CYNONIA.Model.CommonClass> ListOf(string table, ClassType type)
        {
            // The enum is cast to its number, so names that share a value, such as Article and
            // WebSite (both 1), select the same rows.
            return Bll(table).GetModelList("[ClassType]=" + (int)type);
        }

        public static string GetClassName(int id, string table)
        {
            CYNONIA.Model.CommonClass model = Bll(table).GetModel(id);
            return model == null ? "" : model.ClassName;
        }

        /// <summary>
        /// 从顶级到当前分类的链接 prefix+id+suffix，以 separator 分隔
        /// </summary>
        public static string GetClassPath(int id, string prefix, string suffix, string separator, string table, ClassType type)
        {
            CYNONIA.Model.CommonClass model = Bll(table).GetModel(id);
            if (model == null)
                return "";
            // Only the exact text "0" marks a top-level class. Otherwise the id is appended, so
            // ParentStr "1,4" with id 9 gives links for 1, 4 and 9 in that order.
            string ids = model.ParentStr == "0" ? id.ToString() : model.ParentStr + "," + id;
            List<string> links = new List<string>();
            foreach (string classId in ids.Split(','))
            {
                // Each ancestor costs one more query through GetClassName, and a missing ancestor
                // gives a link with an empty name. int.Parse throws if ParentStr holds a
                // non-number.
                links.Add("<a href=\"" + prefix + classId + suffix + "\">" + HttpUtility.HtmlEncode(GetClassName(int.Parse(classId), table)) + "</a>");
            }
            return string.Join(separator, links.ToArray());
        }

        public static string GetChildStr(int id, string table)
        {
            CYNONIA.Model.CommonClass model = Bll(table).GetModel(id);
            return model == null ? "" : model.ChildStr;
        }

        /// <summary>
        /// 表单所选的分类id，未选或不是数字时为0
        /// </summary>
        public static int GetSelectId(string formValue)
        {
            int id;
            // Null, empty or non-numeric input gives 0, the same value as the placeholder option
            // in getclsHtml.
            return int.TryParse(formValue, out id) ? id : 0;
        }

        /// <summary>
        /// 该类型分类的下拉框（按层级缩进），包在 wrapperTag 中
        /// </summary>
        public static string getclsHtml(string table, ClassType type, string selectName, int selectedId, string wrapperTag)
        {
            StringBuilder sb = new StringBuilder("<" + wrapperTag + "><select name=\"" + selectName + "\"><option value=\"0\">请选择分类</option>");
            foreach (CYNONIA.Model.CommonClass model in ListOf(table, type))
            {
                sb.Append("<option value=\"" + model.id + "\"" + (model.id == selectedId ? " selected=\"selected\"" : "") + ">");
                // Two &nbsp; are added per Depth level, so Depth 2 indents by four. A null Depth
                // makes the comparison false and adds no indent.
                for (int i = 0; i < model.Depth; i++)
                    sb.Append("&nbsp;&nbsp;");
                sb.Append(HttpUtility.HtmlEncode(model.ClassName) + "</option>");
            }
            return sb.Append("</select></" + wrapperTag + ">").ToString();
        }

        /// <summary>
        /// Shorthand for GetClassMenuList with showChild true, so classes of every depth are
        /// listed.
        /// </summary>
        public static string GetClassByNowIDForSec(int id, string cssClass, string prefix, string suffix, string table, ClassType type)
        {
            return GetClassMenuList(id, cssClass, prefix, suffix, table, type, true);
        }

        /// <summary>
        /// 该类型分类的链接菜单 prefix+id+suffix，当前分类加 cssClass 样式（为空时为 now）；showChild 为 false 时只列顶级分类
        /// </summary>
        public static string GetClassMenuList(int id, string cssClass, string prefix, string suffix, string table, ClassType type, bool showChild)
        {
            StringBuilder sb = new StringBuilder("<ul>");
            foreach (CYNONIA.Model.CommonClass model in ListOf(table, type))
            {
                // A null Depth compares false here, so such rows count as top-level and are kept.
                if (!showChild && model.Depth > 0)
                    continue;
                sb.Append("<li" + (model.id == id ? " class=\"" + (string.IsNullOrEmpty(cssClass) ? "now" : cssClass) + "\"" : "") + "><a href=\"" + prefix + model.id + suffix + "\">" + HttpUtility.HtmlEncode(model.ClassName) + "</a></li>");
            }
            return sb.Append("</ul>").ToString();
        }

        /// <summary>
        /// 文章表单的商品选择：[0] 可选商品，[1] 已选商品（selectedIds 为逗号分隔的id）
        /// </summary>
        public static string[] StringFromProduct(List<CYNONIA.Model.ShowList> products, string selectedIds)
        {
            List<string> selected = new List<string>((selectedIds ?? "").Split(','));
            string[] result = new string[] { "", "" };
            foreach (CYNONIA.Model.ShowList product in products)
            {
                // Ids are matched as text, so selectedIds must be written without spaces, as
                // "3,5". A null selectedIds puts every product in the first list.
                int index = selected.Contains(product.id.ToString()) ? 1 : 0;
                result[index] += "<option value=\"" + product.id + "\">" + HttpUtility.HtmlEncode(product.Title) + "</option>";
            }
            return result;
        }
    }
}
