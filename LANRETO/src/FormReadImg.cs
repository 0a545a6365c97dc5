/*
 * Shows a downloaded picture book one page at a time, with a chapter tree built from the book's
 * XML catalogue on the left and the current page image rendered as generated HTML in an embedded
 * browser. initTree runs once the form is shown; it loads the catalogue into xmlTree and the tree,
 * then picks the starting chapter and page. From then on, the tree selection, curNodeId and
 * curImgId together mark the current position. Tree clicks and the previous and next buttons move
 * that position and re-render it through initContent, crossing chapter boundaries by walking XML
 * siblings and ancestors. Bookmarks are stored per chapter in a SQLite table, and the bookmark
 * button's text doubles as their on/off state. Printing either previews the current browser page
 * or builds one HTML string of all pages reached by forward paging and previews it in a second
 * browser.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevComponents.AdvTree;

namespace LANRETO
{
    /// <summary>
    /// Navigation code assumes cata_tree.SelectedNode, curNodeId and curImgId describe the same
    /// chapter and page. The paging and bookmark methods read SelectedNode, so they need initTree
    /// to have selected a node first.
    /// </summary>
    public class FormReadImg : BaseDSkinForm
    {
        #region 初始化变量

        /// <summary>
        /// Filled only by initTree when the book file exists. Every chapter lookup by id queries it
        /// with XPath, so the navigation and print handlers depend on that load having succeeded.
        /// </summary>
        private XmlDocument xmlTree;//当前书籍树文件

        /// <summary>
        /// 当前书籍Id
        /// </summary>
        private int bookId;

        /// <summary>
        /// 当前节点Id
        /// </summary>
        private int curNodeId;

        /// <summary>
        /// 当前图片Id
        /// </summary>
        private string curImgId;


        /// <summary>
        /// Set nowhere in the shown code.
        /// </summary>
        private bool isLoaded;//控件是否已加载过
        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="book_sid">书籍id</param>
        public FormReadImg(int book_sid,string name, int curimgId = 0)
        {
            this.bookId = book_sid;
            // The third argument is a chapter id, not a page id. It is kept in curNodeId, and zero
            // means the book opens at the first chapter.
            this.curNodeId = curimgId;
            Text = name;
            // InitializeComponent must come first, because initForm positions buttons that it
            // creates.
            InitializeComponent();
            initForm();

        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        private void initForm()
        {
            // The vertical position centres the 72-pixel paging buttons, as FormImg_Resize does
            // whenever the window size changes.
            btn_prev.Location = new Point(this.browser_content.Left + 12, (this.Height - 72) / 2);
            // The next button's right edge sits 30 pixels inside the browser's right edge, since
            // 72 is the button width.
            btn_next.Location = new Point(this.browser_content.Left + this.browser_content.Width - 72 - 30, (this.Height - 72) / 2);
            // A nonzero starting chapter shows the remove-bookmark text until FormImg_Shown calls
            // setBookMarkButton, which rereads the table for the selected chapter.
            if (this.curNodeId != 0)
            {
                this.btn_bookmark.Text = "取消书签";
            }
        }
        /// <summary>
        /// Loads the catalogue and opens the first page. If the book file is missing, or any step
        /// throws, it tells the user and closes the form.
        /// </summary>
        private void initTree()
        {
            try
            {
                XmlDocument xdInformation = new System.Xml.XmlDocument();
                string fileName = "";
                // An empty configured path falls back to the application folder; initContent and
                // the print handler follow the same rule.
                if (string.IsNullOrEmpty(Global.configModel.file_path))
                {
                    fileName = Global.applicationPath + "/BookFile/book_" + bookId + "/book.mct";
                }
                else
                {
                    fileName = Global.configModel.file_path + "/BookFile/book_" + bookId + "/book.mct";
                }
                if (Utils.ExistBookFile(bookId))
                {
                    xdInformation.Load(fileName);
                    this.xmlTree = xdInformation;
                    // Only direct node children of root become top-level tree nodes, and
                    // GetChildNode adds the deeper levels. A tree node's DataKey holds the XML id
                    // attribute and its Text holds the text attribute.
                    XmlNodeList nodes = xdInformation.SelectSingleNode("root").SelectNodes("node");//获取第一级子节点
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        Node item = new Node();
                        item.DataKey = nodes[i].Attributes["id"].Value;
                        item.Text = nodes[i].Attributes["text"].Value;
                        this.cata_tree.Nodes.Add(item);
                        GetChildNode(item, nodes[i]);
                    }
                    // Runs after GetChildNode has collapsed every node with children, so the whole
                    // tree ends up open.
                    this.cata_tree.ExpandAll();
                    if (curNodeId != 0)
                    {
                        // Relies on the starting chapter id existing in the tree.
                        // FindNodeByDataKey compares strings, so the int is turned back into text.
                        this.cata_tree.SelectedNode = this.cata_tree.FindNodeByDataKey(curNodeId.ToString());
                        this.cata_tree.SelectedIndex = this.cata_tree.SelectedNode.Index;
                    }
                    else
                    {
                        // Without a starting chapter, the first top-level node is used, and its
                        // key becomes curNodeId.
                        this.cata_tree.SelectedIndex = 0;
                        curNodeId = Utils.StrToInt(cata_tree.SelectedNode.DataKey);
                    }
                    this.lbl_navi.Text = this.cata_tree.SelectedNode.Text;
                    // The XPath '//' finds the chapter at any depth, and only the first match with
                    // that id is used.
                    XmlNode xnSelected = this.xmlTree.SelectNodes("//node[@id='" + cata_tree.SelectedNode.DataKey + "']")[0];
                    XmlNodeList xnlSelected = xnSelected.SelectNodes("imgnode");

                    // The first imgnode of the chapter is its first page. A chapter without
                    // imgnode children gets an empty id, as in getPrevImg.
                    curImgId = xnlSelected.Count > 0 ? xnlSelected[0].Attributes["name"].Value : string.Empty;
                    this.browser_content.DocumentText = initContent(curImgId);
                }
                else
                {
                    if (string.IsNullOrEmpty(Global.configModel.file_path))
                    {
                        // This writes the fallback into the shared configuration, so later path
                        // checks elsewhere see the application folder.
                        Global.configModel.file_path = Global.applicationPath;
                    }
                    // Clears the book's folder and its download records in memory and in SQLite,
                    // so the book must be downloaded again.
                    Utils.DeleteDirectory(Global.configModel.file_path + "/BookFile/book_" + bookId);
                    UtilsData.removeDataRow(bookId, Global.downloadTable);
                    SQLiteDBHelper.ExecuteNonQuery("delete from downloadlist where bookid='" + bookId + "'");
                    if (MessageBox.Show("书籍数据缺失,请重新下载阅读!", "提示", MessageBoxButtons.OK) == DialogResult.OK)
                    {
                        this.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message includes the full exception text, and confirming it closes the form.
                if (MessageBox.Show("书籍数据读取异常,请重新下载阅读!" + ex.ToString(), "提示", MessageBoxButtons.OK) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }


        /// <summary>
        /// 获取子节点
        /// </summary>
        /// <param name="node">父树</param>
        /// <param name="ParentNode">父节点</param>
        private void GetChildNode(Node node, XmlNode ParentNode)
        {
            XmlNodeList xnlChild = ParentNode.SelectNodes("node");
            if (xnlChild.Count > 0)
            {
                // Leaves any parent node collapsed, though initTree expands the whole tree
                // afterwards.
                node.Expanded = false;
            }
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
        /// Builds a complete HTML page around the image file breif_&lt;id&gt;.mci and returns it.
        /// On any failure, such as a missing file, it shows a message and returns an empty string.
        /// </summary>
        private string initContent(string paramImgId)
        {
            string filePath = "";
            string initContent = "";
            try
            {
                if (string.IsNullOrEmpty(Global.configModel.file_path))
                {
                    filePath = Global.applicationPath + "/BookFile/book_" + bookId + "/breif_" + paramImgId + ".mci";
                }
                else
                {
                    filePath = Global.configModel.file_path + "/BookFile/book_" + bookId + "/breif_" + paramImgId + ".mci";
                }
                using Image imgPlayer = Image.FromFile(filePath);

                // The container takes the browser's height so the zero-width inline-block span can
                // centre the image vertically.
                initContent = @"<html><head><style>*{padding:0px;margin:0px;}.conn{width:100%;height:" + browser_content.Height;
                initContent = initContent + @";text-align:center;}.imgmid{display:inline-block;*display:inline;*zoom:1;width:1px;height:100%;margin-left:-1px;vertical-align:middle}.conn img{";
                // Each side is capped on its own, so proportions can change. For example, in an
                // 816x655 browser, a 1000x500 image gets width 796px and keeps height 500px.
                if (imgPlayer.Width > browser_content.Width)
                {
                    initContent = initContent + @"width:" + (browser_content.Width - 20) + "px;";
                }
                else
                {
                    initContent = initContent + @"width:" + imgPlayer.Width + "px;";
                }
                if (imgPlayer.Height > browser_content.Height)
                {
                    initContent = initContent + @"height:" + (browser_content.Height - 20) + "px;";
                }
                else
                {
                    initContent = initContent + @"height:" + imgPlayer.Height + "px;";
                }
                // The wheel script changes the CSS zoom by wheelDelta/12, so a wheelDelta of 120
                // adds 10 percent. Any step that would leave the 50–200 percent range is ignored.
                initContent = initContent + @"vertical-align:middle;}</style></head><body><div class='conn'><img src='" + filePath + "' onmousewheel='return bbimg(this)'><span class='imgmid'></span></div><script language='javascript'>function bbimg(o){ var zoom=parseInt(o.style.zoom, 10)||100;zoom+=event.wheelDelta/12;if (zoom>=50&&zoom<=200) o.style.zoom=zoom+'%';return false;}</script></body></html>";
            }
            catch (Exception)
            {
                MessageBox.Show("章节文件缺失,请删除该书籍重新下载");
            }
            return initContent;
        }


        #region 控件事件

        /// <summary>
        /// 节点点击
        /// </summary>
        private void cata_tree_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Chapter clicks open the chapter's first page. A chapter without imgnode pages only
        /// updates curNodeId and the label, and the shown page and bookmark button stay as they
        /// were.
        /// </summary>
        private void cata_tree_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            curNodeId = Utils.StrToInt(e.Node.DataKey);
            this.lbl_navi.Text = e.Node.Text;
            // The XML lookup uses the tree's SelectedNode rather than e.Node, as the paging
            // methods do.
            XmlNode xnSelected = this.xmlTree.SelectNodes("//node[@id='" + cata_tree.SelectedNode.DataKey + "']")[0];
            XmlNodeList xnlSelected = xnSelected.SelectNodes("imgnode");
            if (xnlSelected.Count > 0)
            {
                curImgId = xnlSelected[0].Attributes["name"].Value;
                this.browser_content.DocumentText = initContent(curImgId);

                setBookMarkButton();
            }
        }

        /// <summary>
        /// 调整窗体大小
        /// </summary>
        private void FormImg_Resize(object sender, EventArgs e)
        {
            // The page HTML embeds the browser's size, so it is rebuilt after each resize. This is
            // skipped while the form is hidden, for instance during InitializeComponent, before
            // any page is chosen.
            if (this.Visible)
            {
                this.browser_content.DocumentText = initContent(curImgId);
            }
            btn_prev.Location = new Point(this.browser_content.Left + 12, (this.Height - 72) / 2);
            // Uses browser_content.Right, the same value initForm computes as Left plus Width.
            btn_next.Location = new Point(this.browser_content.Right - 72 - 30, (this.Height - 72) / 2);
        }



        /// <summary>
        /// 前一页
        /// </summary>
        private void btn_prev_Click(object sender, EventArgs e)
        {
            // The order matters, because getPrevImg can change the tree selection that
            // setBookMarkButton reads.
            getPrevImg();
            setBookMarkButton();
        }


        /// <summary>
        /// 后一页
        /// </summary>
        private void btn_next_Click(object sender, EventArgs e)
        {
            getNextImg();
            setBookMarkButton();
        }

        /// <summary>
        /// Advances one page. For pages a, b, c: from b it moves to c; from c, or from a chapter
        /// without pages, it moves to the next chapter's first page. If the current id is not found
        /// in a chapter with pages, the position stays put and the same page is re-rendered.
        /// </summary>
        private void getNextImg()
        {
            XmlNode xnSelected = this.xmlTree.SelectNodes("//node[@id='" + cata_tree.SelectedNode.DataKey + "']")[0];
            XmlNodeList xnlSelected = xnSelected.SelectNodes("imgnode");
            //没有页面的章节直接往后一节
            bool isNextNode = xnlSelected.Count == 0;
            for (int i = 0; i < xnlSelected.Count; i++)
            {
                if (xnlSelected[i].Attributes["name"].Value == curImgId)
                {
                    if (i == xnlSelected.Count - 1)
                    {
                        isNextNode = true;
                        break;
                    }
                    else
                    {
                        curImgId = xnlSelected[i + 1].Attributes["name"].Value;
                        break;
                    }
                }
            }
            if (isNextNode)
            {
                XmlNode xnNext = getNextNode(xnSelected);
                // At the end of the book getNextNode returns null, and the last page is shown
                // again.
                if (xnNext != null)
                {
                    xnlSelected = xnNext.SelectNodes("imgnode");
                    curNodeId = Utils.StrToInt(xnNext.Attributes["id"].Value);
                    // As in getPrevImg, a following chapter with no pages gets an empty id.
                    curImgId = xnlSelected.Count > 0 ? xnlSelected[0].Attributes["name"].Value : string.Empty;
                    // Moving the tree selection keeps SelectedNode in step with curNodeId, so the
                    // label and bookmark lookups follow the new chapter.
                    this.cata_tree.SelectedNode = this.cata_tree.FindNodeByDataKey(curNodeId.ToString());
                }
            }
            this.lbl_navi.Text = this.cata_tree.SelectedNode.Text;
            this.browser_content.DocumentText = initContent(curImgId);
            this.cata_tree.Focus();
        }

        /// <summary>
        /// Goes back one page. From a chapter's first page, or from a chapter without pages, it
        /// moves to the previous chapter's last page. With no previous chapter, the same page is
        /// re-rendered.
        /// </summary>
        private void getPrevImg()
        {
            XmlNode xnSelected = xmlTree.SelectNodes("//node[@id='" + cata_tree.SelectedNode.DataKey + "']")[0];
            XmlNodeList xnlSelected = xnSelected.SelectNodes("imgnode");
            bool isPrevNode = false;
            //没有页面的章节直接往前一节
            if (xnlSelected.Count == 0 || xnlSelected[0].Attributes["name"].Value == curImgId)
            {
                isPrevNode = true;
            }
            if (isPrevNode)
            {
                XmlNode xnPrev = getPrevNode(xnSelected);
                if (xnPrev != null)
                {
                    // Cleared first so that a previous chapter without pages leaves an empty id.
                    curImgId = string.Empty;
                    curNodeId = Utils.StrToInt(xnPrev.Attributes["id"].Value);
                    this.cata_tree.SelectedNode = this.cata_tree.FindNodeByDataKey(curNodeId.ToString());
                    XmlNodeList xnl = xnPrev.SelectNodes("imgnode");
                    if (xnl.Count > 0)
                    {
                        curImgId = xnl[xnl.Count - 1].Attributes["name"].Value;
                    }
                }
            }
            else
            {
                for (int i = 0; i < xnlSelected.Count; i++)
                {
                    if (xnlSelected[i].Attributes["name"].Value == curImgId)
                    {
                        // i is never 0 here, because a match on the first page takes the
                        // isPrevNode branch. If the id is not found, curImgId is unchanged.
                        curImgId = xnlSelected[i - 1].Attributes["name"].Value;//这里只能减一次，因为操作上一节方法只能进行一次
                        break;
                    }
                }
            }
            this.lbl_navi.Text = this.cata_tree.SelectedNode.Text;
            this.browser_content.DocumentText = initContent(curImgId);
            this.cata_tree.Focus();
        }

        /// <summary>
        /// 获取上一个Node
        /// </summary>
        /// <param name="paramNode"></param>
        /// <returns></returns>
        private XmlNode getPrevNode(XmlNode paramNode)
        {
            // Returns the preceding sibling itself, without descending into its children. When
            // there is none, it climbs to the parent and takes the parent's preceding sibling. It
            // returns null once a direct child of root has no preceding sibling.
            XmlNode xn = paramNode;
            if (xn.PreviousSibling == null)
            {
                if (xn.ParentNode.Name == "root" || xn.ParentNode == null)
                {
                    xn = null;
                }
                else
                {
                    xn = getPrevNode(xn.ParentNode);
                }
            }
            else
            {
                xn = xn.PreviousSibling;
            }
            return xn;
        }

        /// <summary>
        /// 获取下一个Node
        /// </summary>
        /// <param name="paramNode"></param>
        /// <returns></returns>
        private XmlNode getNextNode(XmlNode paramNode)
        {
            // Mirrors getPrevNode: it takes the following sibling at the same level, not a first
            // child, and climbs ancestors when the level is exhausted. It returns null past the
            // last direct child of root.
            XmlNode xn = paramNode;
            if (xn.NextSibling == null)
            {
                if (xn.ParentNode.Name == "root" || xn.ParentNode == null)
                {
                    xn = null;
                }
                else
                {
                    xn = getNextNode(xn.ParentNode);
                }
            }
            else
            {
                xn = xn.NextSibling;
            }
            return xn;
        }


        /// <summary>
        /// The tree and first page load here, after the form is shown, so initContent sizes the
        /// page from the browser as displayed.
        /// </summary>
        private void FormImg_Shown(object sender, EventArgs e)
        {
            initTree();
            //书籍文件缺失时 initTree 已关闭窗口,树中没有选中的章节
            if (this.cata_tree.SelectedNode != null)
                setBookMarkButton();
        }

        /// <summary>
        /// The button text is the bookmark state. Adding inserts one row for the selected chapter;
        /// removing deletes every row with this book and chapter id. The text flips only when at
        /// least one row was affected.
        /// </summary>
        private void btn_bookmark_Click(object sender, EventArgs e)
        {
            if (this.btn_bookmark.Text == "加入书签")
            {
                string str = "insert into bookmarklist (bookid,breifid,breifname) values (@bookid,@breifid,@breifname)";
                SQLiteParameter[] sp = {
                                     new SQLiteParameter("@bookid",bookId),
                                     new SQLiteParameter("@breifid",cata_tree.SelectedNode.DataKey),
                                     new SQLiteParameter("@breifname",cata_tree.SelectedNode.Text)
                                 };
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
        /// 根据当前页面节点是否存在于书签表里，设置按钮状态
        /// </summary>
        private void setBookMarkButton()
        {
            // Bookmarks are keyed by book id and chapter DataKey, so every page of a chapter
            // shares one state.
            string str = "select count(*) from bookmarklist where bookid=@bookid and breifid=@breifid";
            SQLiteParameter[] sp = {
                                 new SQLiteParameter("@bookid",bookId),
                                 new SQLiteParameter("@breifid",cata_tree.SelectedNode.DataKey)
                             };
            // Any count above zero, including duplicate rows, counts as bookmarked.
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

        /// <summary>
        /// The image is turned 90 degrees, then limited to the paper size minus a 24-pixel margin
        /// along its longer side, and drawn 12 pixels in from the corner. The other side is scaled
        /// by the same factor, keeping the image's proportions. For example, on 827×1169 paper with
        /// a rotated 1000×600 image, width becomes 803 and height becomes 600×803/1000, about 482.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            //得到打印的纸张信息
            //打印的时候选择指定的纸张
            System.Drawing.Printing.PaperSize ps = this.printDocument1.DefaultPageSettings.PaperSize;
            // Draws the current page, curImgId, using the same path rule as initContent.
            string filePath = "";
            if (string.IsNullOrEmpty(Global.configModel.file_path))
            {
                filePath = Global.applicationPath + "/BookFile/book_" + bookId + "/breif_" + curImgId + ".mci";
            }
            else
            {
                filePath = Global.configModel.file_path + "/BookFile/book_" + bookId + "/breif_" + curImgId + ".mci";
            }
            using Image imgPlayer = Image.FromFile(filePath);
            imgPlayer.RotateFlip(RotateFlipType.Rotate90FlipNone);
            int imgWidth;
            int imgHeight;
            // Only the longer side of the rotated image is compared with the paper. The other side
            // follows by the same ratio, or both are kept unchanged when the image fits.
            if (imgPlayer.Width > imgPlayer.Height)
            {
                if (imgPlayer.Width > ps.Width - 24)
                {
                    imgWidth = ps.Width - 24;
                    imgHeight = Convert.ToInt32(imgPlayer.Height * ((decimal)(ps.Width - 24) / imgPlayer.Width));
                }
                else
                {
                    imgWidth = imgPlayer.Width;
                    imgHeight = imgPlayer.Height;
                }
            }
            else
            {
                if (imgPlayer.Height > ps.Height - 24)
                {
                    imgHeight = ps.Height - 24;
                    imgWidth = Convert.ToInt32(imgPlayer.Width * ((decimal)(ps.Height - 24) / imgPlayer.Height));
                }
                else
                {
                    imgWidth = imgPlayer.Width;
                    imgHeight = imgPlayer.Height;
                }
            }
            e.Graphics.DrawImage(imgPlayer, 12, 12, imgWidth, imgHeight);
        }
        /// <summary>
        /// Handles DocumentCompleted for the print-all browser by opening the preview and then
        /// disposing that browser.
        /// </summary>
        private void PrintDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ((WebBrowser)sender).ShowPrintPreviewDialog();
            ((WebBrowser)sender).Dispose();
        }
        /// <summary>
        /// Names one position as chapter id plus page id. Empty strings mean no position, which is
        /// how getAllChapter knows paging has ended.
        /// </summary>
        public class TuJiModel
        {
            /// <summary>
            /// 标识
            /// </summary>
            public string nodeId = "";
            /// <summary>
            /// 图片id
            /// </summary>
            public string imgId = "";
        }

        /// <summary>
        /// This follows the same rules as getNextImg but doesn't touch the form state, and it
        /// passes over chapters with no pages. If paramImgId isn't found in a chapter that has
        /// pages, the returned model stays empty.
        /// </summary>
        private TuJiModel getNextImgModel(string paramNodeId, string paramImgId)
        {
            TuJiModel tj = new TuJiModel();
            // Takes the first node at any depth with this id, as the paging methods do.
            XmlNode xnSelected = this.xmlTree.SelectNodes("//node[@id='" + paramNodeId + "']")[0];
            XmlNodeList xnlSelected = xnSelected.SelectNodes("imgnode");
            bool isNextNode = xnlSelected.Count == 0;
            for (int i = 0; i < xnlSelected.Count; i++)
            {
                if (xnlSelected[i].Attributes["name"].Value == paramImgId)
                {
                    if (i == xnlSelected.Count - 1)
                    {
                        isNextNode = true;
                        break;
                    }
                    else
                    {
                        // A next page in the same chapter keeps the chapter id unchanged.
                        tj.nodeId = paramNodeId;
                        tj.imgId = xnlSelected[i + 1].Attributes["name"].Value;
                        break;
                    }
                }
            }
            if (isNextNode)
            {
                XmlNode xnNext = getNextNode(xnSelected);
                if (xnNext != null)
                {
                    xnlSelected = xnNext.SelectNodes("imgnode");
                    //没有页面的章节不打印, 从它往后找
                    if (xnlSelected.Count == 0) return getNextImgModel(xnNext.Attributes["id"].Value, "");
                    tj.nodeId = xnNext.Attributes["id"].Value;
                    tj.imgId = xnlSelected[0].Attributes["name"].Value;
                }
            }
            return tj;
        }

        /// <summary>
        /// Recursively appends the HTML of each page after paramModel, one full document per page,
        /// until getNextImgModel returns an empty model. Recursion depth equals the number of pages
        /// that follow.
        /// </summary>
        private string getAllChapter(TuJiModel paramModel)
        {
            StringBuilder sb = new StringBuilder();
            TuJiModel tj = getNextImgModel(paramModel.nodeId, paramModel.imgId);
            if (tj.nodeId.Length > 0)
            {
                sb.Append(initContent(tj.imgId));
                sb.Append(getAllChapter(tj));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one string from the book's pages, starting at the first top-level chapter. The
        /// preview opens once the new browser finishes loading it.
        /// </summary>
        private void btn_print_all_Click(object sender, EventArgs e)
        {
            WebBrowser printbrowser = new WebBrowser();
            // The browser is given the form as parent, and PrintDocument disposes it after
            // previewing.
            printbrowser.Parent = this;
            printbrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(PrintDocument);
            StringBuilder sb = new StringBuilder();
            TuJiModel tj = new TuJiModel();
            tj.nodeId = cata_tree.Nodes[0].DataKey.ToString();
            XmlNode xnSelected = this.xmlTree.SelectNodes("//node[@id='" + tj.nodeId + "']")[0];
            XmlNodeList xnlSelected = xnSelected.SelectNodes("imgnode");
            // If the first chapter has no pages, the id is empty and getNextImgModel moves
            // straight on to the next chapter.
            tj.imgId = xnlSelected.Count > 0 ? xnlSelected[0].Attributes["name"].Value : "";
            if (tj.imgId.Length > 0) sb.Append(initContent(tj.imgId));
            sb.Append(getAllChapter(tj));
            printbrowser.DocumentText = sb.ToString();
        }

        private void btn_print_Click(object sender, EventArgs e)
        {
            try
            {
                // Previews whatever page the reading browser currently shows. Any exception is
                // shown in full in a message box.
                this.browser_content.ShowPrintPreviewDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        #endregion

        #region 控件定义

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Chapter tree in which each node's DataKey holds the catalogue id of a node element.
        /// </summary>
        private LANRETO.Custom.AdvTreeWithoutKey cata_tree;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.LabelX lbl_navi;
        private DevComponents.DotNetBar.ButtonX btn_print;
        private DevComponents.DotNetBar.ButtonX btn_bookmark;
        private DevComponents.DotNetBar.ButtonX btn_prev;
        private DevComponents.DotNetBar.ButtonX btn_next;
        /// <summary>
        /// Shows the current page HTML from initContent, and its size feeds the HTML's sizing
        /// rules.
        /// </summary>
        private System.Windows.Forms.WebBrowser browser_content;
        /// <summary>
        /// Its PrintPage handler draws the current page rotated and scaled to the paper.
        /// </summary>
        private System.Drawing.Printing.PrintDocument printDocument1;
        private DevComponents.DotNetBar.ButtonX btn_print_all;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the container's components before the base form cleans up.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReadImg));
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.btn_bookmark = new DevComponents.DotNetBar.ButtonX();
            this.btn_print = new DevComponents.DotNetBar.ButtonX();
            this.lbl_navi = new DevComponents.DotNetBar.LabelX();
            this.btn_next = new DevComponents.DotNetBar.ButtonX();
            this.btn_prev = new DevComponents.DotNetBar.ButtonX();
            this.browser_content = new System.Windows.Forms.WebBrowser();
            this.cata_tree = new LANRETO.Custom.AdvTreeWithoutKey();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.btn_print_all = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cata_tree)).BeginInit();
            this.SuspendLayout();
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(190, 0);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(6, 686);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            this.expandableSplitter1.TabIndex = 1;
            this.expandableSplitter1.TabStop = false;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.panelEx1.Controls.Add(this.btn_bookmark);
            this.panelEx1.Controls.Add(this.btn_print);
            this.panelEx1.Controls.Add(this.btn_print_all);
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
            this.btn_bookmark.Location = new System.Drawing.Point(569, 4);
            this.btn_bookmark.Name = "btn_bookmark";
            this.btn_bookmark.Size = new System.Drawing.Size(75, 23);
            this.btn_bookmark.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_bookmark.TabIndex = 2;
            this.btn_bookmark.Text = "加入书签";
            this.btn_bookmark.Click += new System.EventHandler(this.btn_bookmark_Click);
            // 
            // btn_print
            // 
            this.btn_print.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_print.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_print.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_print.Location = new System.Drawing.Point(649, 4);
            this.btn_print.Name = "btn_print";
            this.btn_print.Size = new System.Drawing.Size(75, 23);
            this.btn_print.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_print.TabIndex = 1;
            this.btn_print.Text = "打印";
            this.btn_print.Click += new System.EventHandler(this.btn_print_Click);
            // 
            // lbl_navi
            // 
            this.lbl_navi.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lbl_navi.Location = new System.Drawing.Point(17, 4);
            this.lbl_navi.Name = "lbl_navi";
            this.lbl_navi.Size = new System.Drawing.Size(427, 23);
            this.lbl_navi.TabIndex = 0;
            // 
            // btn_next
            // 
            this.btn_next.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_next.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_next.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_next.Image = LANRETO.Properties.Resources.btn_next;
            this.btn_next.Location = new System.Drawing.Point(925, 323);
            this.btn_next.Name = "btn_next";
            this.btn_next.Size = new System.Drawing.Size(72, 72);
            this.btn_next.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_next.TabIndex = 8;
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_prev
            // 
            this.btn_prev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_prev.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_prev.Image = LANRETO.Properties.Resources.btn_prev;
            this.btn_prev.Location = new System.Drawing.Point(186, 323);
            this.btn_prev.Name = "btn_prev";
            this.btn_prev.Size = new System.Drawing.Size(72, 72);
            this.btn_prev.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_prev.TabIndex = 7;
            this.btn_prev.Click += new System.EventHandler(this.btn_prev_Click);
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
            this.cata_tree.AllowDrop = true;
            this.cata_tree.BackColor = System.Drawing.SystemColors.Window;
            this.cata_tree.BackgroundStyle.Class = "TreeBorderKey";
            this.cata_tree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.cata_tree.Dock = System.Windows.Forms.DockStyle.Left;
            this.cata_tree.Location = new System.Drawing.Point(0, 0);
            this.cata_tree.Name = "cata_tree";
            this.cata_tree.NodesConnector = this.nodeConnector1;
            this.cata_tree.NodeStyle = this.elementStyle1;
            this.cata_tree.PathSeparator = ";";
            this.cata_tree.Size = new System.Drawing.Size(190, 686);
            this.cata_tree.Styles.Add(this.elementStyle1);
            this.cata_tree.TabIndex = 0;
            this.cata_tree.Text = "advTreeWithoutKey1";
            this.cata_tree.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.cata_tree_NodeClick);
            this.cata_tree.Click += new System.EventHandler(this.cata_tree_Click);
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
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // btn_print_all
            // 
            this.btn_print_all.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_print_all.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_print_all.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btn_print_all.Location = new System.Drawing.Point(729, 4);
            this.btn_print_all.Name = "btn_print_all";
            this.btn_print_all.Size = new System.Drawing.Size(75, 23);
            this.btn_print_all.Style = DevComponents.DotNetBar.eDotNetBarStyle.VisualStudio2008;
            this.btn_print_all.TabIndex = 1;
            this.btn_print_all.Text = "全书打印";
            this.btn_print_all.Click += new System.EventHandler(this.btn_print_all_Click);
            // 
            // FormReadImg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.CaptionOffset = new System.Drawing.Point(5, 5);
            this.ClientSize = new System.Drawing.Size(835, 605);
            this.CloseBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.CloseBox.HoverImage")));
            this.CloseBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.CloseBox.NormalImage")));
            this.CloseBox.PressImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.CloseBox.PressImage")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IconRectangle = new System.Drawing.Rectangle(7, 7, 16, 16);
            this.IsLayeredWindowForm = false;
            this.MaxBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.MaxBox.HoverImage")));
            this.MaxBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.MaxBox.NormalImage")));
            this.MaxBox.PressImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.MaxBox.PressImage")));
            this.MinBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.MinBox.HoverImage")));
            this.MinBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.MinBox.NormalImage")));
            this.MinBox.PressImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.MinBox.PressImage")));
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "FormImg";
            this.NormalBox.HoverImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.NormalBox.HoverImage")));
            this.NormalBox.NormalImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.NormalBox.NormalImage")));
            this.NormalBox.PressImage = ((System.Drawing.Image)(resources.GetObject("FormReadTxt.NormalBox.PressImage")));
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.FormImg_Shown);
            this.Resize += new System.EventHandler(this.FormImg_Resize);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1012, 686);
            this.Controls.Add(this.btn_next);
            this.Controls.Add(this.btn_prev);
            this.Controls.Add(this.browser_content);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.cata_tree);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cata_tree)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
