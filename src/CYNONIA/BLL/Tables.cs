namespace CYNONIA.BLL
{
    /// <summary>
    /// AD 的业务逻辑（表 CYNONIA_AD）
    /// </summary>
    public class AD : BaseBLL<CYNONIA.Model.AD>
    {
        public AD() : base("AD") { }
    }
    /// <summary>
    /// Article 的业务逻辑（表 CYNONIA_Article）
    /// </summary>
    public class Article : BaseBLL<CYNONIA.Model.Article>
    {
        public Article() : base("Article") { }
    }
    /// <summary>
    /// Contact 的业务逻辑（表 CYNONIA_Contact）
    /// </summary>
    public class Contact : BaseBLL<CYNONIA.Model.Contact>
    {
        public Contact() : base("Contact") { }
    }
    /// <summary>
    /// Down 的业务逻辑（表 CYNONIA_Down）
    /// </summary>
    public class Down : BaseBLL<CYNONIA.Model.Down>
    {
        public Down() : base("Down") { }
    }
    /// <summary>
    /// Item 的业务逻辑（表 CYNONIA_Item）
    /// </summary>
    public class Item : BaseBLL<CYNONIA.Model.Item>
    {
        public Item() : base("Item") { }
    }
    /// <summary>
    /// Labels 的业务逻辑（表 CYNONIA_Labels）
    /// </summary>
    public class Labels : BaseBLL<CYNONIA.Model.Labels>
    {
        public Labels() : base("Labels") { }
    }
    /// <summary>
    /// Manage 的业务逻辑（表 CYNONIA_Manage）
    /// </summary>
    public class Manage : BaseBLL<CYNONIA.Model.Manage>
    {
        public Manage() : base("Manage") { }
    }
    /// <summary>
    /// Messages 的业务逻辑（表 CYNONIA_Messages）
    /// </summary>
    public class Messages : BaseBLL<CYNONIA.Model.Messages>
    {
        public Messages() : base("Messages") { }
    }
    /// <summary>
    /// Setting 的业务逻辑（表 CYNONIA_Setting）
    /// </summary>
    public class Setting : BaseBLL<CYNONIA.Model.Setting>
    {
        public Setting() : base("Setting") { }
    }
    /// <summary>
    /// ShortURL 的业务逻辑（表 CYNONIA_ShortURL）
    /// </summary>
    public class ShortURL : BaseBLL<CYNONIA.Model.ShortURL>
    {
        public ShortURL() : base("ShortURL") { }
    }
    /// <summary>
    /// ShowList 的业务逻辑（表 CYNONIA_ShowList）
    /// </summary>
    public class ShowList : BaseBLL<CYNONIA.Model.ShowList>
    {
        public ShowList() : base("ShowList") { }
    }
    /// <summary>
    /// Template 的业务逻辑（表 CYNONIA_Template）
    /// </summary>
    public class Template : BaseBLL<CYNONIA.Model.Template>
    {
        public Template() : base("Template") { }
    }
}

namespace CYNONIA.BLL.Extend
{
}

namespace CYNONIA.DBUtility
{
}
