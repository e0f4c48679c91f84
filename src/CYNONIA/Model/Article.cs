/*
 * Article row entity for BaseBLL. A NULL ArticleClassId stays null, while ReadCount, AddTime and
 * IsSys keep their type defaults when their columns are NULL.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Article：文章（表 CYNONIA_Article）
    /// </summary>
    [Serializable]
    public class Article
    {
        public Article() { }
        public int id { get; set; }
        public string Title { get; set; }
        public string ArtContent { get; set; }
        public int? ArticleClassId { get; set; }
        public string LinkShowIds { get; set; }
        public int ReadCount { get; set; }
        public DateTime AddTime { get; set; }
        public bool IsSys { get; set; }
    }
}
