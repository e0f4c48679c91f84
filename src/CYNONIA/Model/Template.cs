/*
 * Template entity. PageBase picks the row with IsDefault true and Is3G matching the page kind, and
 * builds the template path from TemplatePath.
 */
using System;
namespace CYNONIA.Model
{
    /// <summary>
    /// 实体类Template：模板（表 CYNONIA_Template）
    /// </summary>
    [Serializable]
    public class Template
    {
        public Template() { }
        public int id { get; set; }
        public string TemplateName { get; set; }
        public string TemplatePath { get; set; }
        public string ICO { get; set; }
        public string LogoSize { get; set; }
        public bool Is3G { get; set; }
        public bool IsDefault { get; set; }
    }
}
