/*
 * Label row entity for BaseBLL<Labels>: an id key plus one LabelName column.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Labels：标签（表 CYNONIA_Labels）
    /// </summary>
    [Serializable]
    public class Labels
    {
        public Labels() { }
        public int id { get; set; }
        public string LabelName { get; set; }
    }
}
