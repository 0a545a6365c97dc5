/*
 * Sends GET requests to the configured content server and returns the reply as UTF-8 text. The
 * proxy is chosen for each request from Global.configModel.proxy_use_type. The file also maps
 * catalog ids to display names and tag colors. The one-argument overload passes a timeout of 0,
 * which the two-argument overload turns into 30000 ms. Both catalog helpers parse the id with
 * Utils.StrToInt, so unknown or non-numeric ids fall through to their defaults.
 */
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace LANRETO
{
    /// <summary>
    /// 服务器数据访问
    /// </summary>
    public static class ServiceDataCore
    {
        //服务器地址,取自配置文件 appSettings 的 server_domain
        public static string server_domain = (ConfigurationManager.AppSettings["server_domain"] ?? "http://127.0.0.1:8090").TrimEnd('/');

        /// <summary>
        /// GET 请求服务器,超时30秒,返回UTF-8文本
        /// </summary>
        public static string getWebResponseDataStr(string query)
        {
            return getWebResponseDataStr(query, 0);
        }

        /// <summary>
        /// GET server_domain/?query(去掉开头的&amp;),timeout小于等于0时为30000毫秒
        /// </summary>
        public static string getWebResponseDataStr(string query, int timeout)
        {
            if (timeout <= 0)
            {
                timeout = 30000;
            }
            // Leading '&' characters are stripped, so a query built from appended pairs such as
            // "&act=x&sid=5" becomes server_domain + "/?act=x&sid=5". A null query gives just
            // server_domain + "/?". The TrimEnd('/') on server_domain prevents a double slash
            // here.
            string url = server_domain + "/?" + (query ?? "").TrimStart('&');
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)";
            request.KeepAlive = false;
            // Timeout covers getting the response headers, and ReadWriteTimeout covers reading the
            // body stream. Both use the same value, so a slow body can take up to that long again
            // after the headers arrive.
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            //代理设置
            if (Global.configModel.proxy_use_type == 1)
            {
                WebProxy proxy = new WebProxy(Global.configModel.proxy_host, Global.configModel.proxy_port);
                // Credentials are attached only when a user name is set; the password may be
                // empty.
                if (Global.configModel.proxy_user_name.Length > 0)
                {
                    proxy.Credentials = new NetworkCredential(Global.configModel.proxy_user_name, Global.configModel.proxy_user_pwd);
                }
                request.Proxy = proxy;
            }
            else if (Global.configModel.proxy_use_type == 2)
            {
                // Mode 2 uses the operating system's configured proxy. Any value other than 1 or 2
                // reaches the else branch and disables proxying for this request.
                request.Proxy = WebRequest.GetSystemWebProxy();
            }
            else
            {
                //不使用代理
                request.Proxy = null;
            }
            // GetResponse throws WebException on timeouts and non-success status codes, so
            // failures reach the caller as exceptions rather than as text. The using chain
            // disposes the reader, stream and response in reverse order.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// 取节点下的子元素
        /// </summary>
        public static XmlNodeList GetListByNode(string nodeName, XmlDocument doc)
        {
            // nodeName is an XPath step from the document root; for example "root" selects every
            // element directly under <root>. A path that matches nothing gives an empty list.
            return doc.SelectNodes(nodeName + "/*");
        }

        /// <summary>
        /// 主分类名称
        /// </summary>
        public static string getCatalogName(string catalogid)
        {
            // Because of StrToInt, "37", " 37 " and "37.0" all match case 37. Null or text parses
            // to 0 and falls to the default name.
            switch (Utils.StrToInt(catalogid))
            {
                case 37: return "建筑设计";
                case 38: return "结构设计";
                case 70: return "给水排水";
                case 80: return "暖通空调";
                case 84: return "建筑电气";
                case 88: return "施工验收";
                case 103: return "城乡规划";
                case 119: return "工程造价";
                default: return "其他";
            }
        }

        /// <summary>
        /// 主分类标签颜色
        /// </summary>
        public static Color setSpecialBackColor(object catalogid)
        {
            // The ids are the same as in getCatalogName, so each name keeps its own color; an
            // unmatched id gives Color.Gray.
            switch (Utils.StrToInt(catalogid))
            {
                case 37: return Color.FromArgb(52, 152, 219);
                case 38: return Color.FromArgb(230, 126, 34);
                case 70: return Color.FromArgb(26, 188, 156);
                case 80: return Color.FromArgb(155, 89, 182);
                case 84: return Color.FromArgb(212, 160, 23);
                case 88: return Color.FromArgb(46, 204, 113);
                case 103: return Color.FromArgb(231, 76, 60);
                case 119: return Color.FromArgb(52, 73, 94);
                default: return Color.Gray;
            }
        }
    }
}
