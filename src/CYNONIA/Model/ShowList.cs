/*
 * Product and picture entity for BaseBLL<ShowList>; ClassControl.StringFromProduct lists rows by
 * id and Title. ShowClassId and ReadCount may be null.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类ShowList：产品（图片资讯）（表 CYNONIA_ShowList）
    /// </summary>
    [Serializable]
    public class ShowList
    {
        public ShowList() { }
        public int id { get; set; }
        public string Title { get; set; }
        public int? ShowClassId { get; set; }
        public string ShowUrl { get; set; }
        public string ShowInfo { get; set; }
        public int ShowType { get; set; }
        public int? ReadCount { get; set; }
        public DateTime AddTime { get; set; }
    }
}
