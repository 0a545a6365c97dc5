/*
 * Shows a text book as a chapter tree on the left and one chapter's HTML on the right. When the
 * form is first shown, initTree loads the book's tree file into the tree and opens a start
 * chapter. Every chapter change goes through showChapter. It records curNodeId, selects the
 * matching tree node, renders the chapter's content file and its mark images into the browser, and
 * sets the bookmark button from the bookmarklist table. The previous and next buttons step through
 * xmlTree in document order. A missing book removes its folder and download records and then
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevComponents.AdvTree;

namespace LANRETO
{
    /// <summary>
    /// 文本类书籍阅读窗口(类型0/3):左侧章节树,右侧章节详情与批注图片
    /// </summary>
    public class FormReadTxt : BaseDSkinForm
    {
        #region 初始化变量

        /// <summary>
        /// Kept so moveChapter can walk every chapter. It stays null until initTree loads the file,
        /// and while it is null the previous and next buttons do nothing.
        /// </summary>
        private XmlDocument xmlTree;//当前书籍树文件

        /// <summary>
        /// 当前书籍Id
        /// </summary>
        private int bookId;

        /// <summary>
        /// 当前章节Id
        /// </summary>
        private int curNodeId;
        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="bookId">书籍id</param>
        /// <param name="name">书名</param>
        /// <param name="breifId">打开的章节id,0为第一章</param>
        public FormReadTxt(int bookId, string name, int breifId)
        {
            this.bookId = bookId;
            // A breifId of 0 makes initTree open the first top-level chapter instead of searching
            // for an id.
            this.curNodeId = breifId;
            InitializeComponent();
            Text = name;
        }

        /// <summary>
        /// 读取章节树,书籍文件缺失时与图片阅读窗口同样处理
        /// </summary>
        private void initTree()
        {
            // Any exception while loading or building the tree shows the exception text and closes
            // the form. Examples are a malformed file, a node without an id or text attribute, or
            // a root with no nodes.
            try
            {
                if (Utils.ExistBookFile(bookId))
                {
                    XmlDocument xdInformation = new XmlDocument();
                    xdInformation.Load(Utils.getBookDir(bookId) + "/book.mct");
                    this.xmlTree = xdInformation;
                    // Only the direct node children of root become top-level items. GetChildNode
                    // adds the deeper levels. Each id attribute is stored as the item's DataKey
                    // string, which FindNodeByDataKey and showChapter later match.
                    XmlNodeList nodes = xdInformation.SelectSingleNode("root").SelectNodes("node");//获取第一级子节点
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        Node item = new Node();
                        item.DataKey = nodes[i].Attributes["id"].Value;
                        item.Text = nodes[i].Attributes["text"].Value;
                        this.cata_tree.Nodes.Add(item);
                        GetChildNode(item, nodes[i]);
                    }
                    this.cata_tree.ExpandAll();
                    // 书签打开时定位到书签章节,找不到则打开第一章
                    Node node = curNodeId != 0 ? this.cata_tree.FindNodeByDataKey(curNodeId.ToString()) : null;
                    // An id that is not found in the tree, such as a bookmark for a chapter that
                    // no longer exists, also falls back to the first top-level node.
                    if (node == null)
                    {
                        node = this.cata_tree.Nodes[0];
                    }
                    // The tree must already be filled at this point, because showChapter selects
                    // the node by its key.
                    showChapter(node.DataKey.ToString());
                }
                else
                {
                    // The folder, the row in Global.downloadTable and the downloadlist record are
                    // all removed before the user is asked to download again.
                    Utils.DeleteDirectory(Utils.getBookDir(bookId));
                    UtilsData.removeDataRow(bookId, Global.downloadTable);
                    SQLiteDBHelper.ExecuteNonQuery("delete from downloadlist where bookid=@bookid", new SQLiteParameter[] { new SQLiteParameter("@bookid", bookId) });
                    if (MessageBox.Show("书籍数据缺失,请重新下载阅读!", "提示", MessageBoxButtons.OK) == DialogResult.OK)
                    {
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                if (MessageBox.Show("书籍数据读取异常,请重新下载阅读!" + ex.ToString(), "提示", MessageBoxButtons.OK) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// 递归添加子节点
        /// </summary>
        private void GetChildNode(Node node, XmlNode parentNode)
        {
            // SelectNodes("node") matches only direct children, so each level is handled by one
            // recursive call.
            XmlNodeList xnlChild = parentNode.SelectNodes("node");
            for (int i = 0; i < xnlChild.Count; i++)
            {
                Node item = new Node();
                item.DataKey = xnlChild[i].Attributes["id"].Value;
                item.Text = xnlChild[i].Attributes["text"].Value;
                node.Nodes.Add(item);
                GetChildNode(item, xnlChild[i]);
            }
        }

        /// <summary>
        /// 显示章节:选中树节点,更新标题、内容和书签按钮
        /// </summary>
        private void showChapter(string nodeId)
        {
            // curNodeId is updated first, because moveChapter finds its position from this value.
            curNodeId = Utils.StrToInt(nodeId);
            // The id is expected to exist in the tree. The label on the next line and
            // setBookMarkButton both read SelectedNode.
            this.cata_tree.SelectedNode = this.cata_tree.FindNodeByDataKey(nodeId);
            this.lbl_navi.Text = this.cata_tree.SelectedNode.Text;
            this.browser_content.DocumentText = initContent(nodeId);
            setBookMarkButton();
        }

        /// <summary>
        /// 生成章节的HTML:标题、正文(breif_{id}.mct的root/node/content)和批注图片(breif_{id}_{markid}.mci)
        /// </summary>
        public string initContent(string paramNodeId)
        {
            // For example, nodeId "12" reads dir/breif_12.mct, and a mark with id 3 is shown from
            // dir/breif_12_3.mci.
            string dir = Utils.getBookDir(bookId);
            StringBuilder sb = new StringBuilder();
            sb.Append("<html><head><meta charset='utf-8'><style>body{font-family:宋体;font-size:14px;line-height:1.8;padding:12px 24px;}img{display:block;max-width:100%;margin:8px 0;}</style></head><body>");
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while the chapter
                // file loads.
                doc.XmlResolver = null;
                doc.Load(dir + "/breif_" + paramNodeId + ".mct");
                // Only the first root/node element is rendered. Its text attribute is optional and
                // becomes the heading.
                XmlNode node = doc.SelectSingleNode("root/node");
                if (node.Attributes["text"] != null)
                {
                    sb.Append("<h3>" + htmlText(node.Attributes["text"].Value) + "</h3>");
                }
                XmlNode content = node.SelectSingleNode("content");
                if (content != null)
                {
                    // Escaping runs before the line-break replacement so the inserted <br/> tags
                    // stay intact. CRLF is reduced to LF first, so "a\r\nb" gives one break and
                    // not two.
                    sb.Append("<div>" + htmlText(content.InnerText).Replace("\r\n", "\n").Replace("\n", "<br/>") + "</div>");
                }
                // 批注图片按文件路径引用,未下载的图片不显示
                foreach (XmlNode mark in node.SelectNodes("markcollection/mark"))
                {
                    string imgPath = dir + "/breif_" + paramNodeId + "_" + mark.Attributes["id"].Value + ".mci";
                    if (File.Exists(imgPath))
                    {
                        // The absolute path is turned into a file URI so the browser control can
                        // load the image from disk.
                        sb.Append("<img src='" + new Uri(Path.GetFullPath(imgPath)).AbsoluteUri + "'/>");
                    }
                }
            }
            catch (Exception)
            {
                // On any failure, including a missing file or a missing root/node, whatever was
                // already appended stays. This notice is added, and the page is still closed
                // properly below.
                sb.Append("<p>章节文件缺失,请删除该书籍重新下载</p>");
            }
            sb.Append("</body></html>");
            return sb.ToString();
        }

        //文字转为HTML文本(只转义 & < >,中文原样保留)
        private static string htmlText(string text)
        {
            // "&" is replaced first. Doing it later would re-escape the "&" in the "&lt;" and
            // "&gt;" entities produced by the other replacements.
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        #region 控件事件

        private void FormReadTxt_Shown(object sender, EventArgs e)
        {
            // The tree is built only once the form is visible, and any load error there closes the
            // form.
            initTree();
        }

        private void cata_tree_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            showChapter(e.Node.DataKey.ToString());
        }

        /// <summary>
        /// 上一章(按文档顺序)
        /// </summary>
        private void btn_prev_Click(object sender, EventArgs e)
        {
            moveChapter(-1);
        }

        /// <summary>
        /// 下一章(按文档顺序)
        /// </summary>
        private void btn_next_Click(object sender, EventArgs e)
        {
            moveChapter(1);
        }

        /// <summary>
        /// 在全部章节(文档顺序)中前后移动,到头不变
        /// </summary>
        private void moveChapter(int step)
        {
            // The tree file never loaded, so there is no order to move through.
            if (xmlTree == null)
            {
                return;
            }
            // "//node" returns nodes of every depth in document order, which matches the order of
            // the expanded tree. For root→A(1){B(2)}, C(3), the order is 1,2,3. Next from 2 opens
            // 3, and previous from 1 stays on 1.
            XmlNodeList all = xmlTree.SelectNodes("//node");
            for (int i = 0; i < all.Count; i++)
            {
                if (Utils.StrToInt(all[i].Attributes["id"].Value) == curNodeId)
                {
                    // At either end, or when curNodeId is not found at all, the current chapter
                    // stays unchanged.
                    if (i + step >= 0 && i + step < all.Count)
                    {
                        showChapter(all[i + step].Attributes["id"].Value);
                    }
                    break;
                }
            }
            // Focus goes back to the tree after every previous or next click, including clicks
            // that do not move.
            this.cata_tree.Focus();
        }

        /// <summary>
        /// 加入书签/取消书签,按钮文字即当前状态
        /// </summary>
        private void btn_bookmark_Click(object sender, EventArgs e)
        {
            // The button caption is the only record of bookmark state. setBookMarkButton keeps it
            // in step with bookmarklist after each chapter change.
            if (this.btn_bookmark.Text == "加入书签")
            {
                string str = "insert into bookmarklist (bookid,breifid,breifname) values (@bookid,@breifid,@breifname)";
                SQLiteParameter[] sp = {
                                     new SQLiteParameter("@bookid",bookId),
                                     new SQLiteParameter("@breifid",cata_tree.SelectedNode.DataKey),
                                     new SQLiteParameter("@breifname",cata_tree.SelectedNode.Text)
                                 };
                // The caption changes only when the returned count is above zero. Otherwise it
                // stays as it was and an error is shown.
                int i = SQLiteDBHelper.ExecuteNonQuery(str, sp);
                if (i > 0)
                {
                    this.btn_bookmark.Text = "取消书签";
                }
                else
                {
                    MessageBox.Show("加入书签失败,请重试或联系客服");
                }
            }
            else
            {
                // This deletes every row for this book and chapter, so duplicate bookmarks are all
                // removed together.
                string str = "delete from bookmarklist where bookid=@bookid and breifid=@breifid";
                SQLiteParameter[] sp = {
                                     new SQLiteParameter("@bookid",bookId),
                                     new SQLiteParameter("@breifid",cata_tree.SelectedNode.DataKey)
                                 };
                int i = SQLiteDBHelper.ExecuteNonQuery(str, sp);
                if (i > 0)
                {
                    this.btn_bookmark.Text = "加入书签";
                }
                else
                {
                    MessageBox.Show("取消书签失败,请重试或联系客服");
                }
            }
        }

        /// <summary>
        /// 根据当前章节是否存在于书签表里，设置按钮状态
        /// </summary>
        private void setBookMarkButton()
        {
            string str = "select count(*) from bookmarklist where bookid=@bookid and breifid=@breifid";
            SQLiteParameter[] sp = {
                                 new SQLiteParameter("@bookid",bookId),
                                 new SQLiteParameter("@breifid",cata_tree.SelectedNode.DataKey)
                             };
            // Any count above zero shows the remove caption. A count of zero shows the add
            // caption.
            int i = Utils.StrToInt(SQLiteDBHelper.ExecuteScalar(str, sp));
            if (i > 0)
            {
                this.btn_bookmark.Text = "取消书签";
            }
            else
            {
                this.btn_bookmark.Text = "加入书签";
            }
        }

        #endregion

        #region 控件定义

        private System.ComponentModel.IContainer components;
        private LANRETO.Custom.AdvTreeWithoutKey cata_tree;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.LabelX lbl_navi;
        private DevComponents.DotNetBar.ButtonX btn_prev;
        private DevComponents.DotNetBar.ButtonX btn_next;
        private DevComponents.DotNetBar.ButtonX btn_bookmark;
        private System.Windows.Forms.WebBrowser browser_content;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 指定设计时所需的默认布局,呈现
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.btn_bookmark = new DevComponents.DotNetBar.ButtonX();
            this.btn_next = new DevComponents.DotNetBar.ButtonX();
            this.btn_prev = new DevComponents.DotNetBar.ButtonX();
            this.lbl_navi = new DevComponents.DotNetBar.LabelX();
            this.browser_content = new System.Windows.Forms.WebBrowser();
            this.cata_tree = new LANRETO.Custom.AdvTreeWithoutKey();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cata_tree)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.panelEx1.Controls.Add(this.btn_bookmark);
            this.panelEx1.Controls.Add(this.btn_next);
            this.panelEx1.Controls.Add(this.btn_prev);
            this.panelEx1.Controls.Add(this.lbl_navi);
            this.panelEx1.DisabledBackColor = System.Drawing.Color.Empty;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(196, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(816, 31);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 2;
            // 
            // btn_bookmark
            // 
            this.btn_bookmark.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_bookmark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_bookmark.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_bookmark.Location = new System.Drawing.Point(729, 4);
            this.btn_bookmark.Name = "btn_bookmark";
            this.btn_bookmark.Size = new System.Drawing.Size(75, 23);
            this.btn_bookmark.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_bookmark.TabIndex = 3;
            this.btn_bookmark.Text = "加入书签";
            this.btn_bookmark.Click += new System.EventHandler(this.btn_bookmark_Click);
            // 
            // btn_next
            // 
            this.btn_next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_next.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_next.Location = new System.Drawing.Point(649, 4);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(75, 23);
            this.btn_next.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_next.TabIndex = 2;
            this.btn_next.Text = "下一章";
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_prev
            // 
            this.btn_prev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_prev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_prev.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_prev.Location = new System.Drawing.Point(569, 4);
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(75, 23);
            this.btn_prev.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_prev.TabIndex = 1;
            this.btn_prev.Text = "上一章";
            this.btn_prev.Click += new System.EventHandler(this.btn_prev_Click);
            // 
            // lbl_navi
            // 
            this.lbl_navi.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbl_navi.Location = new System.Drawing.Point(17, 4);
            this.lbl_navi.Name = "lbl_navi";
            this.lbl_navi.Size = new System.Drawing.Size(427, 23);
            this.lbl_navi.TabIndex = 0;
            // 
            // browser_content
            // 
            this.browser_content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browser_content.Location = new System.Drawing.Point(196, 31);
            this.browser_content.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser_content.Name = "browser_content";
            this.browser_content.Size = new System.Drawing.Size(816, 655);
            this.browser_content.TabIndex = 9;
            // 
            // cata_tree
            // 
            this.cata_tree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.cata_tree.BackColor = System.Drawing.SystemColors.Window;
            this.cata_tree.BackgroundStyle.Class = "TreeBorderKey";
            this.cata_tree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cata_tree.Dock = System.Windows.Forms.DockStyle.Left;
            this.cata_tree.Location = new System.Drawing.Point(0, 0);
            this.cata_tree.Name = "cata_tree";
            this.cata_tree.NodesConnector = this.nodeConnector1;
            this.cata_tree.NodeStyle = this.elementStyle1;
            this.cata_tree.PathSeparator = ";";
            this.cata_tree.Size = new System.Drawing.Size(196, 686);
            this.cata_tree.Styles.Add(this.elementStyle1);
            this.cata_tree.TabIndex = 0;
            this.cata_tree.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.cata_tree_NodeClick);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // FormReadTxt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.CaptionOffset = new System.Drawing.Point(5, 5);
            this.ClientSize = new System.Drawing.Size(1012, 686);
            this.IsLayeredWindowForm = false;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormReadTxt";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Controls.Add(this.browser_content);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.cata_tree);
            this.Shown += new System.EventHandler(this.FormReadTxt_Shown);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cata_tree)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
