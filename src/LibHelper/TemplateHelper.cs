/*
 * Collects values under names with Put, then Display reads a template file from a folder under the
 * site root, renders it with Scriban against those values and writes the result to the current
 * response, ending it. The class is also the Scriban template loader, so include statements inside
 * a template resolve their names against the same folder through GetPath and Load. Put calls must
 * come before Display, because the values are pushed as globals only when rendering starts.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using Scriban;
using Scriban.Parsing;
using Scriban.Runtime;

namespace LibHelper
{
    /// <summary>
    /// 模板助手：Put 放入变量，Display 用模板目录下的文件输出页面并结束响应；include 的文件也从模板目录读取
    /// </summary>
    public class TemplateHelper : ITemplateLoader
    {
        private string folder;
        /// <summary>
        /// Shared by Put and Display; a later Put with the same name replaces the earlier value.
        /// </summary>
        private ScriptObject values = new ScriptObject();

        public TemplateHelper(string templateFolder)
        {
            folder = templateFolder;
        }

        public void Put(string name, object value)
        {
            DataRowCollection rows = value as DataRowCollection;
            if (rows != null)
            {
                // 模板读不了DataRow，转为以列名为键的字典（空值为 null）
                List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
                foreach (DataRow row in rows)
                {
                    Dictionary<string, object> item = new Dictionary<string, object>();
                    foreach (DataColumn column in row.Table.Columns)
                        item[column.ColumnName] = row[column] == System.DBNull.Value ? null : row[column];
                    list.Add(item);
                }
                value = list;
            }
            values[name] = value;
        }

        public void Display(string file)
        {
            HttpContext context = HttpContext.Current;
            // No separator is inserted between folder and file name, so the folder has to end with
            // one for the path to come out right.
            Template template = Template.Parse(File.ReadAllText(context.Server.MapPath(folder + file)), file);
            // The MemberRenamer keeps .NET member names as written instead of Scriban's default
            // snake_case renaming.
            TemplateContext templateContext = new TemplateContext { MemberRenamer = m => m.Name, TemplateLoader = this };
            templateContext.PushGlobal(values);
            context.Response.Write(template.Render(templateContext));
            // Response.End stops the request here, so nothing the calling page does afterwards
            // reaches the output.
            context.Response.End();
        }

        public string GetPath(TemplateContext context, SourceSpan callerSpan, string templateName)
        {
            return HttpContext.Current.Server.MapPath(folder + templateName);
        }

        public string Load(TemplateContext context, SourceSpan callerSpan, string templatePath)
        {
            return File.ReadAllText(templatePath);
        }

        public ValueTask<string> LoadAsync(TemplateContext context, SourceSpan callerSpan, string templatePath)
        {
            return new ValueTask<string>(Load(context, callerSpan, templatePath));
        }
    }
}
