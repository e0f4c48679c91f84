/*
 * Reads named request values from the query string or the form, with typed helpers that fall back
 * to a caller default.
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace LibHelper
{
    /// <summary>
    /// 取值来源：Get/GET 为地址参数，Post/Form/FORM 为表单
    /// </summary>
    public enum Method
    {
        Get,
        Post,
        Form,
        /// <summary>
        /// GET and FORM are aliases with the same values as Get and Form, so they compare equal.
        /// </summary>
        GET = Get,
        FORM = Form
    }

    /// <summary>
    /// 读取请求参数：字符串缺失时返回默认值，数字与日期缺失或类型不符时返回默认值
    /// </summary>
    public class GetRequest
    {
        private static string Value(string name, Method method)
        {
            HttpRequest request = HttpContext.Current.Request;
            // Only Get and GET read the query string; Post, Form and FORM all read the posted
            // form.
            NameValueCollection source = method == Method.Get ? request.QueryString : request.Form;
            return source[name];
        }

        public static string GetString(string name, Method method, string defaultValue)
        {
            return Value(name, method) ?? defaultValue;
        }

        public static int GetInt32(string name, Method method, int defaultValue)
        {
            int value;
            // TryParse fails on null, so a missing value and "abc" both give defaultValue, while
            // "12" gives 12.
            return int.TryParse(Value(name, method), out value) ? value : defaultValue;
        }

        public static DateTime GetDateTime(string name, Method method, DateTime defaultValue)
        {
            DateTime value;
            // DateTime.TryParse reads the text with the server's current culture, so the accepted
            // formats depend on it.
            return DateTime.TryParse(Value(name, method), out value) ? value : defaultValue;
        }
    }
}
