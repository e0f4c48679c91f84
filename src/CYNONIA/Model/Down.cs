/*
 * Download row entity mapped column for column by BaseBLL<Down>. DownClassType and DownNum stay
 * null for NULL columns, and AddTime stays DateTime.MinValue.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Down：下载（表 CYNONIA_Down）
    /// </summary>
    [Serializable]
    public class Down
    {
        public Down() { }
        public int id { get; set; }
        public string DownName { get; set; }
        public int? DownClassType { get; set; }
        public string DownVer { get; set; }
        public string DownMust { get; set; }
        public string DownSpace { get; set; }
        public DateTime AddTime { get; set; }
        public int? DownNum { get; set; }
        public string DownInfo { get; set; }
        public string DownUrl { get; set; }
        public string FacePic { get; set; }
    }
}
