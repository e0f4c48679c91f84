/*
 * Base page for the public site. During Init it picks the default template for PC or 3G, makes the
 * TemplateHelper th and puts the site settings into it. PC pages also get the navigation items,
 * and 3G pages get the mobile logo. Subclasses use th once base initialisation has run.
 */
using System;
using System.Collections.Generic;

namespace LibHelper
{
    /// <summary>
    /// 前台页面基类：按默认模板（类名以 _PC 结尾的用电脑版，其余用3G版）生成模板助手 th，并放入网站设置 Setting，
    /// 电脑版再放入导航栏目 itemList，3G版再放入手机站 Logo
    /// </summary>
    public class PageBase : System.Web.UI.Page
    {
        protected TemplateHelper th;

        protected override void OnInit(EventArgs e)
        {
            Type page = GetType();
            // Walks up to the class directly derived from PageBase, so a page inheriting from
            // another page still takes PC or 3G from that ancestor's name; Index_PC gives PC.
            while (page.BaseType != typeof(PageBase))
                page = page.BaseType;
            bool is3G = !page.Name.EndsWith("_PC");
            // The bool is written as "True" or "False". list[0] throws unless at least one default
            // template exists for that kind.
            List<CYNONIA.Model.Template> list = new CYNONIA.BLL.Template().GetModelList("[IsDefault]=True And [Is3G]=" + is3G);
            th = new TemplateHelper("/Template/" + list[0].TemplatePath + "/");
            th.Put("Setting", new CYNONIA.BLL.Setting().GetModel(1));
            if (is3G)
                th.Put("Logo", new CYNONIA.BLL.Contact().GetModel(1).Logo);
            else
                th.Put("itemList", new CYNONIA.BLL.Item().GetModelList("SiteType=1"));
            // th is filled before base.OnInit raises the Init event, so Init handlers can already
            // use it.
            base.OnInit(e);
        }
    }
}
