/*
 * Short link entity for BaseBLL<ShortURL>, holding ShortUrl and RelUrl strings under an id key.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类ShortURL：短网址（表 CYNONIA_ShortURL）
    /// </summary>
    [Serializable]
    public class ShortURL
    {
        public ShortURL() { }
        public int id { get; set; }
        public string ShortUrl { get; set; }
        public string RelUrl { get; set; }
    }
}
