/*
 * Drives the site over HTTP the way a browser would. Send issues GET or POST requests through a
 * shared cookie container and remembers the final URL and HTML of each response. Click rebuilds a
 * Web Forms postback from that HTML: it copies every hidden __ field, adds the given name/value
 * pairs and the pressed button, and posts to the remembered URL. Get or Logon must therefore run
 * before Click, and each Click acts on the page the previous request returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENDATO.Tests
{
    /// <summary>
    /// 像浏览器一样访问网站：保存 Cookie，回发页面的隐藏字段
    /// </summary>
    public class Browser
    {
        public const string Site = "http://localhost:8080/";
        /// <summary>
        /// Shared across requests, so the session cookie set during Logon is sent with later pages.
        /// </summary>
        public CookieContainer Cookies = new CookieContainer();
        public string Url;
        public string Html;

        public string Get(string url)
        {
            return Send(Site + url, null);
        }

        /// <summary>
        /// 在登录页面登录
        /// </summary>
        public string Logon(string userCode, string passWord)
        {
            Get("Login.aspx");
            return Click("Btn_Logon", "Txt_UserCode", userCode, "Txt_PassWord", passWord);
        }

        /// <summary>
        /// 按下页面上的按钮（或回发事件），可带上文本框的值
        /// </summary>
        public string Click(string button, params string[] fields)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            // Only hidden inputs written as name, id, value in that order, with a name starting
            // with __, are copied, which covers fields such as __VIEWSTATE. Values are
            // HTML-decoded because the form posts them raw.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                data[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            // fields alternates names and values: ("a","1","b","2") sets a=1 and b=2 and overrides
            // any copied hidden field of the same name, such as __EVENTTARGET.
            for (int i = 0; i < fields.Length; i += 2)
                data[fields[i]] = fields[i + 1];
            // A null button posts without any button, as a pager link does, with __EVENTTARGET
            // naming the control instead.
            if (button != null)
                data[button] = "1";
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in data)
                body.Append(field.Key + "=" + Uri.EscapeDataString(field.Value) + "&");
            return Send(Url, body.ToString());
        }

        /// <summary>
        /// 表格各行第一列的数字，用逗号连接
        /// </summary>
        public string RowIDs()
        {
            List<string> ids = new List<string>();
            // Matches rows whose first cell holds only digits; header rows, which start with th,
            // do not match.
            foreach (Match m in Regex.Matches(Html, "<tr>\\s*<td>(\\d+)</td>"))
                ids.Add(m.Groups[1].Value);
            return string.Join(",", ids.ToArray());
        }

        private string Send(string url, string data)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = Cookies;
            // A null body means GET; any other string, even an empty one, is posted as a form.
            if (data != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (StreamWriter w = new StreamWriter(request.GetRequestStream()))
                    w.Write(data);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader r = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // Redirects are followed, so Url is the page finally shown, such as the ReturnUrl
                // after logging in, and the next Click posts there.
                Url = response.ResponseUri.ToString();
                return Html = r.ReadToEnd();
            }
        }
    }
}
