/*
 * Site settings entity for BaseBLL<Setting>. PageBase loads the row with id 1 and puts it into the
 * template as "Setting". Every property is a string, so a NULL column leaves it null. Column names
 * only need to match the property names apart from case, because DataTableToList looks up columns
 * without regard to case; lower-case keywords and description rely on this.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Setting：网站设置（表 CYNONIA_Setting）
    /// </summary>
    [Serializable]
    public class Setting
    {
        public Setting() { }
        public int id { get; set; }
        public string SiteName { get; set; }
        public string SiteUrl { get; set; }
        public string SiteTitle { get; set; }
        public string Sitemii { get; set; }
        public string CompanyName { get; set; }
        public string keywords { get; set; }
        public string description { get; set; }
        public string Logo { get; set; }
        public string ShareCode { get; set; }
        public string StatisticalCode { get; set; }
        public string ContactName { get; set; }
        public string ContactAddress { get; set; }
        public string ContactTel { get; set; }
        public string ContactFax { get; set; }
        public string ContactMail { get; set; }
        public string ContactZip { get; set; }
        public string ContactQQ { get; set; }
        public string CYNONIA_UserName { get; set; }
        public string CYNONIA_PassWord { get; set; }
        public string CYNONIA_SN { get; set; }
        public string RegCode { get; set; }
    }
}
