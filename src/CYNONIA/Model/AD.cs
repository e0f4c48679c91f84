/*
 * Ad row entity for BaseBLL<AD>: each property maps to the column of the same name, and id is the
 * key that Add leaves out.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类AD：广告（表 CYNONIA_AD）
    /// </summary>
    [Serializable]
    public class AD
    {
        public AD() { }
        public int id { get; set; }
        public string PicUrl { get; set; }
        public string PicAlt { get; set; }
        public string LinkUrl { get; set; }
        public string Code { get; set; }
        public int AdShowType { get; set; }
        public int AdType { get; set; }
    }
}
