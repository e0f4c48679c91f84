/*
 * Administrator row entity for BaseBLL<Manage>: an id key with UserName and PassWord strings
 * stored as given.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Manage：管理员（表 CYNONIA_Manage）
    /// </summary>
    [Serializable]
    public class Manage
    {
        public Manage() { }
        public int id { get; set; }
        public string UserName { get; set; }
        public string PassWord { get; set; }
    }
}
