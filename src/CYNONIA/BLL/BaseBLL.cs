/*
 * Maps an entity type T onto a table named "CYNONIA_" plus a suffix, and builds SQL by reflection
 * over T's public properties. Add and Update write every writable property except id, with one
 * "@Name" parameter per property. GetModel, GetModelList and DataTableToList read rows back by
 * copying each column into the property of the same name. All statements go through DbHelperOleDb
 * with SqliteParameter values, and paging uses SQLite "limit" or ROW_NUMBER. TableName is the only
 * state: subclasses may change it, and every later query uses the new value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using Maticsoft.DBUtility;//Please add references
using Mono.Data.Sqlite;

namespace CYNONIA.BLL
{
    /// <summary>
    /// 数据表 CYNONIA_表名 的通用业务逻辑：实体的属性与表的字段同名，主键为 Id
    /// </summary>
    public class BaseBLL<T> where T : new()
    {
        /// <summary>
        /// Full table name, including the "CYNONIA_" prefix, spliced into every statement; set by
        /// the constructor and, in CommonClass, by SetClstType.
        /// </summary>
        protected string TableName;
        public BaseBLL(string table)
        {
            TableName = "CYNONIA_" + table;
        }

        /// <summary>
        /// 除主键外可写入的属性
        /// </summary>
        private static List<PropertyInfo> Fields()
        {
            // The id test ignores case, so "id", "Id" and "ID" are all left out, and read-only
            // properties fail CanWrite. The list keeps GetProperties order, which sets the column
            // order used by Add and Update.
            List<PropertyInfo> list = new List<PropertyInfo>();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                if (p.CanWrite && !string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase))
                    list.Add(p);
            }
            return list;
        }

        /// <summary>
        /// Null, empty or whitespace-only input gives an empty string; any other condition text is
        /// prefixed with " where " and used as given.
        /// </summary>
        private static string Where(string strWhere)
        {
            return string.IsNullOrEmpty(strWhere) || strWhere.Trim() == "" ? "" : " where " + strWhere;
        }

        /// <summary>
        /// 得到最大ID（加1）
        /// </summary>
        public int GetMaxId()
        {
            // max over an empty table is NULL and NULL+1 stays NULL, so the method returns 1; ids
            // 3 and 7 give 8.
            object obj = DbHelperOleDb.GetSingle("select max([Id])+1 from [" + TableName + "]");
            return obj == null || obj == DBNull.Value ? 1 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(T model)
        {
            // Columns, placeholders and parameters are built in the same loop so they stay in
            // step; properties Title and ReadCount give "([Title],[ReadCount]) values
            // (@Title,@ReadCount)". A null value is sent as DBNull, and the result is true when at
            // least one row was inserted.
            StringBuilder cols = new StringBuilder(), vals = new StringBuilder();
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            foreach (PropertyInfo p in Fields())
            {
                cols.Append(cols.Length == 0 ? "" : ",").Append("[" + p.Name + "]");
                vals.Append(vals.Length == 0 ? "" : ",").Append("@" + p.Name);
                parameters.Add(new SqliteParameter("@" + p.Name, p.GetValue(model, null) ?? DBNull.Value));
            }
            return DbHelperOleDb.ExecuteSql("insert into [" + TableName + "](" + cols + ") values (" + vals + ")", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(T model)
        {
            StringBuilder sets = new StringBuilder();
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            foreach (PropertyInfo p in Fields())
            {
                sets.Append(sets.Length == 0 ? "" : ",").Append("[" + p.Name + "]=@" + p.Name);
                parameters.Add(new SqliteParameter("@" + p.Name, p.GetValue(model, null) ?? DBNull.Value));
            }
            // The key is read from a property named exactly "id", because GetProperty matches case
            // here, unlike Fields. A model without it makes GetProperty return null and this line
            // throw NullReferenceException.
            parameters.Add(new SqliteParameter("@Id", typeof(T).GetProperty("id").GetValue(model, null)));
            return DbHelperOleDb.ExecuteSql("update [" + TableName + "] set " + sets + " where [Id]=@Id", parameters.ToArray()) > 0;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            // Returns false when no row has that id.
            return DbHelperOleDb.ExecuteSql("delete from [" + TableName + "] where [Id]=@Id", new SqliteParameter("@Id", id)) > 0;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public T GetModel(int id)
        {
            // default(T) is null for the class-type models, so callers get null when no row
            // matches.
            List<T> list = DataTableToList(DbHelperOleDb.Query("select * from [" + TableName + "] where [Id]=@Id", new SqliteParameter("@Id", id)).Tables[0]);
            return list.Count > 0 ? list[0] : default(T);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public virtual DataSet GetList(string strWhere)
        {
            return DbHelperOleDb.Query("select * from [" + TableName + "]" + Where(strWhere));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            // filedOrder must be non-empty because " order by " is always added; Top 0 or less
            // adds no limit. Top 1 with "[Orders]" ends in "order by [Orders] limit 1".
            return DbHelperOleDb.Query("select * from [" + TableName + "]" + Where(strWhere) + " order by " + filedOrder + (Top > 0 ? " limit " + Top : ""));
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<T> GetModelList(string strWhere)
        {
            return DataTableToList(GetList(strWhere).Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<T> DataTableToList(DataTable dt)
        {
            List<T> modelList = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                T model = new T();
                foreach (PropertyInfo p in typeof(T).GetProperties())
                {
                    // DataColumnCollection lookups ignore case, so column "Id" fills property
                    // "id". Missing columns and NULL values are skipped, and those properties keep
                    // their defaults. Nullable properties convert to the underlying type: an int?
                    // gets a 64-bit SQLite 5 as int 5.
                    if (p.CanWrite && dt.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                        p.SetValue(model, Convert.ChangeType(row[p.Name], Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType), null);
                }
                modelList.Add(model);
            }
            return modelList;
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // count(1) counts every row that passes the filter; an empty table gives 0.
            return Convert.ToInt32(DbHelperOleDb.GetSingle("select count(1) FROM [" + TableName + "]" + Where(strWhere)));
        }

        /// <summary>
        /// 分页获取数据列表（行号从1开始，startIndex到endIndex）
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex are inclusive 1-based row numbers, so 11 and 20 give the
            // second page of ten. Without orderby, rows are numbered from the highest id down.
            string strSql = "SELECT * FROM ( SELECT ROW_NUMBER() OVER (order by " + (string.IsNullOrEmpty(orderby) ? "T.[Id] desc" : orderby) + ")AS Row, T.* from [" + TableName + "] T" + Where(strWhere) + " ) TT WHERE TT.Row between " + startIndex + " and " + endIndex;
            return DbHelperOleDb.Query(strSql);
        }
    }
}
