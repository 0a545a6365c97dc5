using DevComponents.DotNetBar;
using LANRETO.Class;
using LANRETO.OperateLog;
using LANRETO.ReadForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using LANRETO.Properties;
using DSkin.Controls;

namespace LANRETO
{
    public class FrmBookStore : LANRETO.BaseDSkinForm
    {
        #region 参数对象
        public class ParamObject
        {
            public string p1;
            public string p2;
            public string p3;
            public string p4;
            public int p5;
        }
        #endregion

        #region 控件属性
        private DSkinSplitContainer dSkinSplitContainer1;
        private DSkinTreeView dSkinTreeView1;
        #endregion

        public FrmBookStore()
        {
            InitializeComponent();
        }

        private void FrmBookStore_Shown(object sender, EventArgs e)
        {

            DSkinTreeViewNode root = new DSkinTreeViewNode();
            root.CheckBoxCheckedNormal = null;
            root.CheckState = CheckState.Checked;
            root.Font = new Font("宋体", (float)9, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
            root.Text = "最近更新";
            root.ShowCheckBox = false;
            root.ShowIcon=true;
            root.Icon = Resources.icon_cate_6;

            dSkinTreeView1.Nodes.Add(root);

            ShowLoading();
            ParamObject paramO = new ParamObject();
            // p5 is sent as the "sid" value of the catalogue request.
            paramO.p5 = 4;
            TaskTools task = new TaskTools();
            // asycMethed builds and sends the request and asycMethedCallback parses the reply; the
            // callback updates the tree, so it must run where the controls may be touched.
            task.Run(this, paramO, asycMethed, asycMethedCallback);
        }

        private string asycMethed(object paramO)
        {
            // On any exception the empty string is returned, so the callback's XML load fails and
            // the user sees that error.
            string result = string.Empty;
            try
            {
                ParamObject param = (ParamObject)paramO;
                string url = string.Format("act=getcrierioncatalog&all=1&sid={0}", param.p5);

                url = Utils.setParamData(url);
                result = ServiceDataCore.getWebResponseDataStr(url, -1);
            }
            catch (Exception err)
            {
                Utils.writeLog("FrmBookStore", err.ToString());
            }

            return result;
        }

        private void asycMethedCallback(string result)
        {
            try
            {
                StringReader stream = new StringReader(result);
                XmlDocument xmlDoc = new XmlDocument();
                // Setting the resolver to null stops the parser from fetching external DTDs or
                // entities named in the service response.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(stream);

                XmlNode root = xmlDoc.SelectSingleNode("root");
                // A response carrying an "error" element under "root" is treated as a service
                // failure; its "result" attribute is the text shown to the user. A response with
                // no "root" element makes root null here, and the catch below reports that.
                if (root.SelectSingleNode("error") == null)
                {
                    XmlNodeList nodeList = ServiceDataCore.GetListByNode("root", xmlDoc);

                    MessageBox.Show(nodeList.Count + ",");

                    // Category nodes are appended after the fixed "最近更新" entry added on Shown, so
                    // that entry always stays first.
                    expandNode(dSkinTreeView1.Nodes, nodeList);
                }
                else
                {
                    string errorStr = root.SelectSingleNode("error").Attributes["result"].Value;
                    MessageBox.Show(errorStr);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.ToString());
            }


            // HideLoading runs after the try/catch, so the busy indicator is cleared whether
            // parsing succeeds or fails.
            HideLoading();
        }


        /// <summary>
        /// Recursively adds one tree node per element, with the "text" attribute as caption and the
        /// "id" attribute as Tag.
        /// </summary>
        private void expandNode(DSkin.Common.Collection<DSkin.Controls.DSkinTreeViewNode> treeNodes, XmlNodeList nodeList)
        {
            //列表循环绑定
            for (int i = 0; i < nodeList.Count; i++)
            {
                // The cast requires every item in the list to be an element; a text or comment
                // node at this level throws.
                XmlElement element = (XmlElement)nodeList[i];

                DSkinTreeViewNode node = new DSkinTreeViewNode();
                node.Text = element.Attributes["text"].Value.ToString();
                node.Tag = element.Attributes["id"].Value.ToString();
                node.ShowIcon = false;

                // Only these main category ids get an icon; all other ids keep ShowIcon false.
                switch (Utils.StrToInt(element.Attributes["id"].Value))
                {
                    case 37:
                        node.Icon = Resources.icon_cate_2;
                        node.ShowIcon = true;
                        break;
                    case 38:
                        node.Icon = Resources.icon_cate_5;
                        node.ShowIcon = true;
                        break;
                    case 70:
                        node.Icon = Resources.icon_cate_0;
                        node.ShowIcon = true;
                        break;
                    case 80:
                        node.Icon = Resources.icon_cate_3;
                        node.ShowIcon = true;
                        break;
                    case 84:
                        node.Icon = Resources.icon_cate_7;
                        node.ShowIcon = true;
                        break;
                    case 88:
                        node.Icon = Resources.icon_cate_4;
                        node.ShowIcon = true;
                        break;
                    case 103:
                        node.Icon = Resources.icon_cate_1;
                        node.ShowIcon = true;
                        break;
                    case 119:
                        node.Icon = Resources.icon_cate_8;
                        node.ShowIcon = true;
                        break;
                }

                node.CheckBoxCheckedNormal = null;
                node.CheckState = CheckState.Checked;
                node.Font = new Font("宋体", (float)9, FontStyle.Regular, GraphicsUnit.Point, (byte)134);
                node.ShowCheckBox = false;
                treeNodes.Add(node);

                // Children are read only when childCount is above zero, so an element that has
                // child nodes but a childCount of "0" shows as a leaf.
                if (Utils.StrToInt(element.Attributes["childCount"].Value) > 0)
                {
                    expandNode(node.Nodes, element.ChildNodes);
                }
            }
        }

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            dSkinSplitContainer1 = new DSkin.Controls.DSkinSplitContainer();
            dSkinTreeView1 = new DSkin.Controls.DSkinTreeView();
            ((System.ComponentModel.ISupportInitialize)(dSkinSplitContainer1)).BeginInit();
            dSkinSplitContainer1.Panel1.SuspendLayout();
            dSkinSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dSkinTreeView1)).BeginInit();
            SuspendLayout();
            // 
            // dSkinSplitContainer1
            // 
            dSkinSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            dSkinSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            dSkinSplitContainer1.Location = new System.Drawing.Point(4, 0);
            dSkinSplitContainer1.Margin = new System.Windows.Forms.Padding(0);
            dSkinSplitContainer1.Name = "dSkinSplitContainer1";
            // 
            // dSkinSplitContainer1.Panel1
            // 
            dSkinSplitContainer1.Panel1.Controls.Add(dSkinTreeView1);
            dSkinSplitContainer1.Panel1MinSize = 180;
            dSkinSplitContainer1.Size = new System.Drawing.Size(1099, 735);
            dSkinSplitContainer1.SplitterDistance = 200;
            dSkinSplitContainer1.SplitterWidth = 6;
            dSkinSplitContainer1.TabIndex = 1;
            // 
            // dSkinTreeView1
            // 
            dSkinTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            dSkinTreeView1.IconSize = new System.Drawing.Size(18, 18);
            dSkinTreeView1.Location = new System.Drawing.Point(0, 0);
            dSkinTreeView1.Name = "dSkinTreeView1";
            dSkinTreeView1.ShowCheckBox = false;
            dSkinTreeView1.Size = new System.Drawing.Size(200, 735);
            dSkinTreeView1.TabIndex = 0;
            dSkinTreeView1.Text = "dSkinTreeView1";
            // 
            // FrmBookStore
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            BorderWidth = 0;
            CanResize = false;
            ClientSize = new System.Drawing.Size(1107, 739);
            ControlBox = false;
            Controls.Add(dSkinSplitContainer1);
            IsLayeredWindowForm = false;
            Name = "FrmBookStore";
            Padding = new System.Windows.Forms.Padding(0, -30, 0, 0);
            Text = "";
            Shown += new EventHandler(FrmBookStore_Shown);
            Controls.SetChildIndex(dSkinSplitContainer1, 0);
            dSkinSplitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dSkinSplitContainer1)).EndInit();
            dSkinSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dSkinTreeView1)).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
