/*
 * Navigation item entity. PageBase loads the rows with SiteType=1 as itemList for PC pages.
 * ClassId may be null, while the int fields read 0 when their column is NULL.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Item：栏目（表 CYNONIA_Item）
    /// </summary>
    [Serializable]
    public class Item
    {
        public Item() { }
        public int id { get; set; }
        public string ItemName { get; set; }
        public int? ClassId { get; set; }
        public int ClassType { get; set; }
        public int ShowId { get; set; }
        public int ShowStyle { get; set; }
        public string OutLinkUrl { get; set; }
        public string FacePic { get; set; }
        public string Remark { get; set; }
        public int Orders { get; set; }
        public int SiteType { get; set; }
    }
}
