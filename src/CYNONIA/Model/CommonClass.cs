/*
 * Category row entity read through CommonClass. ClassControl treats ParentStr as comma-separated
 * ancestor ids, with "0" for a top-level class. It returns ChildStr as stored, uses Depth for
 * indenting, and filters on ClassType as a LibHelper.ClassType number.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类CommonClass：分类（表 CYNONIA_CommonClass）
    /// </summary>
    [Serializable]
    public class CommonClass
    {
        public CommonClass() { }
        public int id { get; set; }
        public string ClassName { get; set; }
        public string Alias { get; set; }
        public int ClassType { get; set; }
        public int? ParentID { get; set; }
        public string ParentStr { get; set; }
        public string ChildStr { get; set; }
        public int? Child { get; set; }
        public int? Depth { get; set; }
        /// <summary>
        /// RootId, then Orders, sets the row order returned by CommonClass.GetList.
        /// </summary>
        public int? RootId { get; set; }
        public int? Orders { get; set; }
        public string Info { get; set; }
        public string ServiceICO { get; set; }
        public string Page_title { get; set; }
        public string Page_key { get; set; }
        public string Page_directions { get; set; }
        public bool IsSys { get; set; }
    }
}
