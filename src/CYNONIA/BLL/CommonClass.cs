/*
 * Category access on top of BaseBLL whose table can be switched after construction, so one class
 * serves several category tables. SetClstType must run before any query meant for a table other
 * than the AllClass default, since it rewrites the TableName that every inherited method uses.
 * GetList is overridden to order by RootId, then Orders, and GetModelList inherits that order.
 */
using System;
using System.Data;
using Maticsoft.DBUtility;

namespace CYNONIA.BLL
{
    /// <summary>
    /// 分类的业务逻辑，表由 SetClstType 指定（默认 CYNONIA_AllClass）
    /// </summary>
    public class CommonClass : BaseBLL<CYNONIA.Model.CommonClass>
    {
        public CommonClass() : base("AllClass") { }

        /// <summary>
        /// 设置分类表 CYNONIA_表名
        /// </summary>
        public void SetClstType(string table)
        {
            TableName = "CYNONIA_" + table;
        }

        /// <summary>
        /// 获得数据列表（按分类树的顺序：RootId、Orders）
        /// </summary>
        public override DataSet GetList(string strWhere)
        {
            // Top 0 adds no limit, so every matching row comes back in tree order.
            return GetList(0, strWhere, "[RootId],[Orders]");
        }

        /// <summary>
        /// 得到字段的最大值，无记录时为 null
        /// </summary>
        public int? GetMaxId(string column)
        {
            // Unlike the inherited GetMaxId, this returns the raw maximum with no +1, and null for
            // an empty table.
            object obj = DbHelperOleDb.GetSingle("select max([" + column + "]) from [" + TableName + "]");
            return obj == null || obj == DBNull.Value ? (int?)null : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 按排序得到第一个对象实体
        /// </summary>
        public CYNONIA.Model.CommonClass GetModel(string filedOrder)
        {
            // Takes only the first row after ordering, so "[Orders] desc" gives the highest
            // Orders; an empty table gives null.
            DataTable dt = GetList(1, "", filedOrder).Tables[0];
            return dt.Rows.Count > 0 ? DataTableToList(dt)[0] : null;
        }
    }
}
