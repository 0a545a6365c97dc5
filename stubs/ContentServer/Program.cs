// Content server stand-in for this project: a small HTTP server on 127.0.0.1 that answers the
// update tool's and the reader's requests from its data folder (catalog.txt, books.xml,
// users.txt, files/). It is not the real service: every account is an ordinary member, books
// marked vip cannot be downloaded, and the scan-code sign-in is confirmed through /wxconfirm.
// 内容服务器替身：按 data 文件夹回答两个程序的请求，不是真实服务。
// 用法：mono bin/ContentServer.exe <port> <dataFolder>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace ContentServer
{
    class Program
    {
        const int pageSize = 20;
        static string dataDir;
        static XElement books;              // books.xml
        static List<string[]> catalog;      // id, 上级id, 名称
        static readonly object usersLock = new object();
        static readonly Dictionary<string, string> tickets = new Dictionary<string, string>(); // 扫码票据 → 确认的用户名（未确认为 ""）

        static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port) || !Directory.Exists(args[1]))
            {
                Console.Error.WriteLine("usage: mono ContentServer.exe <port> <dataFolder>");
                return 1;
            }
            dataDir = Path.GetFullPath(args[1]).TrimEnd(Path.DirectorySeparatorChar);
            books = XElement.Load(Path.Combine(dataDir, "books.xml"));
            catalog = readTable("catalog.txt");

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("ContentServer ready on http://127.0.0.1:" + port + "/ (data " + dataDir + ")");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => handle(context));
            }
        }

        /// <summary>
        /// 一个请求：/?act=... 为接口，/network.txt、/wxconfirm 另行回答，其余为 data 文件夹中的文件。
        /// </summary>
        static void handle(HttpListenerContext context)
        {
            try
            {
                string raw = context.Request.RawUrl;
                int q = raw.IndexOf('?');
                string path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
                Dictionary<string, string> query = parseQuery(q < 0 ? "" : raw.Substring(q + 1));
                // 图片和 PDF 地址用请求的 Host，换了端口也能用
                string baseUrl = "http://" + (context.Request.Headers["Host"] ?? context.Request.Url.Authority);

                if (path == "/network.txt")
                {
                    sendText(context, 200, "text/plain", "ok");
                }
                else if (path == "/wxconfirm")
                {
                    wxConfirm(context, arg(query, "ticket"), arg(query, "logname"));
                }
                else if (path == "/" && arg(query, "act") == "forgot")
                {
                    sendPage(context, "找回密码", "这是本地内容服务器替身，不提供找回密码，请联系管理员重置。");
                }
                else if (path == "/" && arg(query, "act") == "upgrade")
                {
                    sendPage(context, "会员升级", "这是本地内容服务器替身，不出售会员。");
                }
                else if (path == "/")
                {
                    sendText(context, 200, "text/xml", answer(query, baseUrl).ToString(SaveOptions.DisableFormatting));
                }
                else
                {
                    sendFile(context, path);
                }
            }
            catch (HttpListenerException) { }   // 客户端提前断开（如只取长度的 PDF 请求）
            catch (IOException) { }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        /// <summary>
        /// 接口 /?act=... 的 XML 回答。
        /// </summary>
        static XElement answer(Dictionary<string, string> query, string baseUrl)
        {
            switch (arg(query, "act"))
            {
                case "getcrierioncatalog":
                    return new XElement("root", catalog.Where(c => c[1] == "0").Select(catalogNode));
                case "getcrierionlist":
                    return bookList(arg(query, "cid"), arg(query, "page"), "");
                case "searchcrierion":
                    return bookList(arg(query, "cid"), arg(query, "page"), arg(query, "key"));
                case "getcrierionbrief":
                    {
                        XElement book = findBook(arg(query, "sid"));
                        XElement refused = downloadCheck(query, book);
                        if (refused != null) return refused;
                        if (book.Attribute("pdf") != null) return error("该书籍为PDF,没有目录");
                        return new XElement("root", book.Elements("chapter").Select(c => briefNode(c, baseUrl)));
                    }
                case "getcrieriondetail":
                    {
                        XElement chapter = books.Descendants("chapter").FirstOrDefault(c => (string)c.Attribute("id") == arg(query, "sid"));
                        XElement refused = downloadCheck(query, chapter == null ? null : chapter.Ancestors("book").First());
                        if (refused != null) return refused;
                        return new XElement("root", new XElement("node",
                            new XAttribute("id", (string)chapter.Attribute("id")),
                            new XAttribute("text", (string)chapter.Attribute("text")),
                            new XElement("content", (string)chapter.Element("content") ?? ""),
                            new XElement("markcollection", chapter.Elements("mark").Select(m => new XElement("mark",
                                new XAttribute("id", (string)m.Attribute("id")),
                                new XAttribute("src", baseUrl + "/files/" + (string)m.Attribute("src")))))));
                    }
                case "getcrierionpath":
                    {
                        XElement book = findBook(arg(query, "sid"));
                        XElement refused = downloadCheck(query, book);
                        if (refused != null) return refused;
                        if (book.Attribute("pdf") == null) return error("该书籍不是PDF");
                        return new XElement("root", new XAttribute("result", baseUrl + "/files/" + (string)book.Attribute("pdf")));
                    }
                case "checklogin":
                    {
                        string name = arg(query, "logname");
                        string[] user = findUser(name);
                        if (user == null || !string.Equals(user[1], arg(query, "logpwd"), StringComparison.OrdinalIgnoreCase))
                            return error("用户名或密码错误");
                        string token = tokenOf(user);
                        // 替身不出售会员：人人都是普通会员（vipmode 0），没有到期日
                        return new XElement("root", new XElement("userstatus", new XAttribute("token", token),
                            new XAttribute("vipmode", 0), new XAttribute("outofdate", ""), new XAttribute("itemcount", 0)));
                    }
                case "register":
                    return register(arg(query, "regname").Trim(), arg(query, "regpwd").Trim().ToLowerInvariant());
                case "wxticket":
                    {
                        string ticket = Guid.NewGuid().ToString("N");
                        lock (tickets) tickets[ticket] = "";
                        return new XElement("root", new XAttribute("ticket", ticket), new XAttribute("qrcode", baseUrl + "/files/qrcode.png"));
                    }
                case "wxcheck":
                    {
                        string name;
                        lock (tickets) tickets.TryGetValue(arg(query, "ticket"), out name);
                        if (name == null) return error("二维码已失效");
                        if (name == "") return new XElement("root", new XAttribute("state", 0));
                        // 凭据即该用户密码的 MD5，客户端用它走 checklogin
                        return new XElement("root", new XAttribute("state", 1), new XAttribute("logname", name),
                            new XAttribute("credential", findUser(name)[1]));
                    }
                default:
                    return error("未知请求");
            }
        }

        /// <summary>
        /// 分类节点，子分类嵌套其中。
        /// </summary>
        static XElement catalogNode(string[] c)
        {
            List<XElement> children = catalog.Where(x => x[1] == c[0]).Select(catalogNode).ToList();
            return new XElement("node", new XAttribute("id", c[0]), new XAttribute("text", c[2]),
                new XAttribute("childCount", children.Count), children);
        }

        /// <summary>
        /// 分类（含子分类；cid 为 0 或空时全部）中名称含 key 的书籍，按更新日期从新到旧，每页 20 本，页码从 0 起。
        /// </summary>
        static XElement bookList(string cid, string pageArg, string key)
        {
            int page;
            int.TryParse(pageArg, out page);
            page = Math.Max(page, 0);
            List<XElement> found = books.Elements("book")
                .Where(b => cid == "" || cid == "0" || (string)b.Attribute("catalogid") == cid || (string)b.Attribute("subcategory") == cid)
                .Where(b => ((string)b.Attribute("name")).Contains(key))
                .OrderByDescending(b => (string)b.Attribute("updatedate"))
                .ThenByDescending(b => (string)b.Attribute("id"))
                .ToList();
            string[] fields = { "id", "name", "typeid", "catalogid", "version", "size", "updatedate" };
            return new XElement("root", new XAttribute("total", found.Count), new XAttribute("page", page),
                found.Skip(page * pageSize).Take(pageSize).Select(b =>
                    new XElement("book", fields.Select(f => new XAttribute(f, (string)b.Attribute(f) ?? "")))));
        }

        /// <summary>
        /// 目录节点：文本书为嵌套的章节，图集的章节带页面图片（name 为 章节id_序号）。
        /// </summary>
        static XElement briefNode(XElement chapter, string baseUrl)
        {
            string id = (string)chapter.Attribute("id");
            XElement node = new XElement("node", new XAttribute("id", id), new XAttribute("text", (string)chapter.Attribute("text")));
            int n = 0;
            foreach (XElement page in chapter.Elements("page"))
            {
                n++;
                node.Add(new XElement("imgnode", new XAttribute("name", id + "_" + n),
                    new XAttribute("src", baseUrl + "/files/" + (string)page.Attribute("src"))));
            }
            node.Add(chapter.Elements("chapter").Select(c => briefNode(c, baseUrl)));
            return node;
        }

        static XElement findBook(string id)
        {
            return books.Elements("book").FirstOrDefault(b => (string)b.Attribute("id") == id);
        }

        /// <summary>
        /// 下载类请求（目录、章节、PDF 地址）的检查：要登录、书要存在、会员书籍不给普通用户。通过时为 null。
        /// </summary>
        static XElement downloadCheck(Dictionary<string, string> query, XElement book)
        {
            string[] user = findUser(arg(query, "logname"));
            if (user == null || tokenOf(user) != arg(query, "token")) return error("登录已失效,请重新登录");
            if (book == null) return error("书籍不存在");
            if ((string)book.Attribute("vip") == "1") return error("会员权限不足");
            return null;
        }

        /// <summary>
        /// 用户的 token：由用户名和密码MD5算出，服务器重启后仍然有效，改了密码即失效。
        /// </summary>
        static string tokenOf(string[] user)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(user[0] + "\t" + user[1].ToLowerInvariant()))).Replace("-", "").ToLowerInvariant();
        }

        static XElement register(string name, string md5)
        {
            if (name == "" || md5 == "") return error("用户名或密码不能为空");
            lock (usersLock)
            {
                if (findUser(name) != null) return error("用户名已存在");
                string file = Path.Combine(dataDir, "users.txt");
                string text = File.Exists(file) ? File.ReadAllText(file) : "";
                File.AppendAllText(file, (text == "" || text.EndsWith("\n") ? "" : "\n") + name + "\t" + md5 + "\n");
            }
            return new XElement("root", new XAttribute("result", "ok"));
        }

        /// <summary>
        /// 扫码登录的确认（代替手机扫码）：/wxconfirm?ticket=…&amp;logname=…
        /// </summary>
        static void wxConfirm(HttpListenerContext context, string ticket, string name)
        {
            lock (tickets)
            {
                if (!tickets.ContainsKey(ticket))
                {
                    sendText(context, 404, "text/plain", "二维码不存在");
                    return;
                }
                if (findUser(name) == null)
                {
                    sendText(context, 404, "text/plain", "用户不存在");
                    return;
                }
                tickets[ticket] = name;
            }
            sendText(context, 200, "text/plain", "ok");
        }

        /// <summary>
        /// users.txt 中的用户（名称, 密码MD5），没有时为 null。每次都读文件，注册的用户立即可用。
        /// </summary>
        static string[] findUser(string name)
        {
            lock (usersLock) return readTable("users.txt").FirstOrDefault(u => u[0] == name && u.Length > 1);
        }

        /// <summary>
        /// data 文件夹中以制表符分隔的文件，跳过空行和 # 开头的说明行。
        /// </summary>
        static List<string[]> readTable(string fileName)
        {
            string file = Path.Combine(dataDir, fileName);
            if (!File.Exists(file)) return new List<string[]>();
            return File.ReadAllLines(file, Encoding.UTF8)
                .Where(l => l.Trim() != "" && !l.StartsWith("#"))
                .Select(l => l.TrimEnd('\r').Split('\t'))
                .ToList();
        }

        static Dictionary<string, string> parseQuery(string queryString)
        {
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in queryString.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (pair == "") continue;
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                query[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return query;
        }

        static string arg(Dictionary<string, string> query, string key)
        {
            string value;
            return query.TryGetValue(key, out value) ? value : "";
        }

        static XElement error(string text)
        {
            return new XElement("root", new XElement("error", new XAttribute("result", text)));
        }

        static void sendPage(HttpListenerContext context, string title, string text)
        {
            sendText(context, 200, "text/html", "<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head>"
                + "<body><h3>" + title + "</h3><p>" + text + "</p></body></html>");
        }

        static void sendText(HttpListenerContext context, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// data 文件夹中的文件。Range: bytes=N- 时 206 + Content-Range，否则 200 + 全长。
        /// </summary>
        static void sendFile(HttpListenerContext context, string path)
        {
            string file = Path.GetFullPath(Path.Combine(dataDir, path.TrimStart('/')));
            if (!file.StartsWith(dataDir + Path.DirectorySeparatorChar) || !File.Exists(file))
            {
                sendText(context, 404, "text/plain", "not found");
                return;
            }
            HttpListenerResponse response = context.Response;
            using (FileStream stream = File.OpenRead(file))
            {
                long length = stream.Length, start = 0, end = length - 1;
                string range = context.Request.Headers["Range"];
                if (range != null && range.StartsWith("bytes=") && range.EndsWith("-") && long.TryParse(range.Substring(6, range.Length - 7), out start))
                {
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", "bytes " + start + "-" + end + "/" + length);
                }
                response.AddHeader("Accept-Ranges", "bytes");
                response.ContentType = contentType(file);
                response.ContentLength64 = end - start + 1;
                stream.Seek(start, SeekOrigin.Begin);
                byte[] buffer = new byte[65536];
                long left = end - start + 1;
                while (left > 0)
                {
                    int read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, left));
                    if (read <= 0) break;
                    response.OutputStream.Write(buffer, 0, read);
                    left -= read;
                }
            }
        }

        static string contentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".pdf": return "application/pdf";
                case ".zip": return "application/zip";
                case ".xml": return "text/xml; charset=utf-8";
                case ".txt": return "text/plain; charset=utf-8";
                default: return "application/octet-stream";
            }
        }
    }
}
