/*
 * Contact row entity for BaseBLL<Contact>. PageBase reads Logo from the row with id 1 for 3G
 * pages.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Contact：联系方式（表 CYNONIA_Contact）
    /// </summary>
    [Serializable]
    public class Contact
    {
        public Contact() { }
        public int id { get; set; }
        public string Tel { get; set; }
        public string Fax { get; set; }
        public string QQ { get; set; }
        public string Mail { get; set; }
        public string Address { get; set; }
        public string ServiceTel { get; set; }
        public string Logo { get; set; }
    }
}
