/*
 * A dialog moves a set of checked books into another local category. The shelf form passes in the
 * current category sid and a comma-separated id list. initForm shows the current category's name
 * and fills the drop-down with every other category. Submit writes the chosen sid to the database,
 * mirrors it into nativeBookTable, has the shelf refresh and closes. Cancel writes nothing. Both
 * buttons use frm, which only the three-argument constructor sets.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DSkin;
using DSkin.Forms;
using DSkin.Controls;
using DSkin.DirectUI;
using DSkin.Common;
using Microsoft.Win32;
using static LANRETO.Global;



namespace LANRETO
{
    /// <summary>
    /// Dialog that moves the checked local books into another category, writing the change to the
    /// database first and then to nativeBookTable.
    /// </summary>
    public class FormBookEdit : BaseDSkinForm
    {
        /// <summary>
        /// initForm uses this sid both to name the current category and to leave it out of the
        /// choices.
        /// </summary>
        private int curNative;  //当前节点Sid

        private string checkStr;   //选中的结点Sid 格式：'  3,4,5 '
        /// <summary>
        /// Shelf that is refreshed after a move, or notified when the dialog is cancelled.
        /// </summary>
        private FormBookShelf frm;

        private System.ComponentModel.IContainer components = null;
        private DSkin.Controls.DSkinLabel label_native;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private DSkin.Controls.DSkinButton btn_submit;
        private DSkin.Controls.DSkinButton btn_cancel;
        private DSkin.Controls.DSkinLabel label_tips;
        
        public FormBookEdit()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The fields are assigned before initForm because its queries read curNative.
        /// </summary>
        public FormBookEdit(FormBookShelf frmBookShelf, int cur_native,string check_str)
        {
            InitializeComponent();
            frm = frmBookShelf;
            curNative = cur_native;
            checkStr = check_str;
            initForm();
        }


    void initForm()
        {
            // 查询当前结点名称
            string sql = "select name from booklocalcatalog where sid=" + curNative;
            string current_name = SQLiteDBHelper.ExecuteScalar(sql, null).ToString();

            this.label_tips.Text = "当前书籍所属分类:" + current_name;
            // 查询除当前结点的结点Sid结点名称
             sql = "select sid,name from booklocalcatalog where sid<>" + curNative ;
            // The current category is left out, so every choice is a real move.
            DataTable dataTable1 = SQLiteDBHelper.ExecuteDataTable(sql, null);
            comboBoxEx1.DataSource = dataTable1;
            comboBoxEx1.DisplayMember = "name";
            // With sid as the value member, SelectedValue yields the chosen row's sid, which
            // submit writes.
            comboBoxEx1.ValueMember = "sid";

        }

        private void btn_submit_Click(object sender, EventArgs e)
        {
            // The pieces keep any surrounding spaces, so "  3,4,5 " gives "  3", "4" and "5 ".
            string[] books = checkStr.Split(',');
            // checkStr goes into the IN list unquoted, so it must hold only comma-separated book
            // ids. The chosen sid is quoted with any single quote doubled.
            string sql = "update nativebooklist set nativecid='" + Convert.ToString(comboBoxEx1.SelectedValue).Replace("'", "''") + "' where bookid in (" + checkStr + ")";
            // The statement is logged before it runs.
            Utils.consoleLog(sql);
            //执行sql语句
             int affectedRows =SQLiteDBHelper.ExecuteNonQuery(sql, null);
            // nativeBookTable is touched only after the database reports changed rows, so the
            // in-memory table never gets ahead of the stored data.
            if (affectedRows > 0)
            {
                //针对选中的结点，更改nativeBookTable里的nativecid
                for (int i = 0; i < books.Length; ++i)
                {
                    // Every checked id is looked up; one with no local row is passed over.
                    DataRow dataRow = UtilsData.findDataRow(books[i], nativeBookTable);
                    if (dataRow != null)
                    {
                        // This is the same sid object that went into the update, so the table
                        // matches the database.
                        dataRow["nativecid"] = comboBoxEx1.SelectedValue;
                    }
                }

                // The shelf is refreshed only after the rows are updated, so it reads the new
                // nativecid.
                frm.refreshTree();
                frm.refreshForm();
                Close();
  

            }
            else
            {
                // On zero affected rows the dialog stays open with this message, so the user can
                // retry.
                this.label_tips.Text = "编辑失败,请联系客服或重试";
            }
            
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Nothing is written here. The shelf's deleteBookComplete gets null, and then the
            // dialog closes.
            frm.deleteBookComplete(null);
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer layout sets the combo to DropDownList, so only listed categories can be
        /// picked. Its DisplayMember "Text" is replaced by "name" in initForm.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBookEdit));
            this.label_native = new DSkin.Controls.DSkinLabel();
            this.comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.btn_submit = new DSkin.Controls.DSkinButton();
            this.btn_cancel = new DSkin.Controls.DSkinButton();
            this.label_tips = new DSkin.Controls.DSkinLabel();
            this.SuspendLayout();
            // 
            // label_native
            // 
            this.label_native.Location = new System.Drawing.Point(77, 164);
            this.label_native.Name = "label_native";
            this.label_native.Size = new System.Drawing.Size(72, 16);
            this.label_native.TabIndex = 0;
            this.label_native.Text = "移动到分类:";
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DisplayMember = "Text";
            this.comboBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxEx1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEx1.DropDownWidth = 180;
            this.comboBoxEx1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxEx1.FormattingEnabled = true;
            this.comboBoxEx1.ItemHeight = 15;
            this.comboBoxEx1.Location = new System.Drawing.Point(150, 160);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(180, 21);
            this.comboBoxEx1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.comboBoxEx1.TabIndex = 1;
            // 
            // btn_submit
            // 
            this.btn_submit.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_submit.AdaptImage = true;
            this.btn_submit.BaseColor = System.Drawing.Color.FromArgb(133, 186, 233);
            this.btn_submit.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_submit.ButtonBorderWidth = 1;
            this.btn_submit.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_submit.HoverColor = System.Drawing.Color.Empty;
            this.btn_submit.HoverImage = null;
            this.btn_submit.IsPureColor = false;
            this.btn_submit.Location = new System.Drawing.Point(256, 312);
            this.btn_submit.Name = "btn_submit";
            this.btn_submit.NormalImage = null;
            this.btn_submit.PressColor = System.Drawing.Color.Empty;
            this.btn_submit.PressedImage = null;
            this.btn_submit.Radius = 10;
            this.btn_submit.ShowButtonBorder = true;
            this.btn_submit.Size = new System.Drawing.Size(75, 23);
            this.btn_submit.TabIndex = 2;
            this.btn_submit.Text = "确认";
            this.btn_submit.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_submit.TextPadding = 0;
            this.btn_submit.Click += new System.EventHandler(this.btn_submit_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_cancel.AdaptImage = true;
            this.btn_cancel.BaseColor = System.Drawing.Color.FromArgb(133, 186, 233);
            this.btn_cancel.ButtonBorderColor = System.Drawing.Color.Gray;
            this.btn_cancel.ButtonBorderWidth = 1;
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_cancel.HoverColor = System.Drawing.Color.Empty;
            this.btn_cancel.HoverImage = null;
            this.btn_cancel.IsPureColor = false;
            this.btn_cancel.Location = new System.Drawing.Point(348, 312);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.NormalImage = null;
            this.btn_cancel.PressColor = System.Drawing.Color.Empty;
            this.btn_cancel.PressedImage = null;
            this.btn_cancel.Radius = 10;
            this.btn_cancel.ShowButtonBorder = true;
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 3;
            this.btn_cancel.Text = "取消";
            this.btn_cancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btn_cancel.TextPadding = 0;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // label_tips
            // 
            this.label_tips.Location = new System.Drawing.Point(77, 111);
            this.label_tips.Name = "label_tips";
            this.label_tips.Size = new System.Drawing.Size(254, 23);
            this.label_tips.TabIndex = 4;
            // 
            // FormBookEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightSkyBlue;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BorderColor = System.Drawing.Color.FromArgb(100, 0, 0, 0);
            this.CanResize = false;
            this.ClientSize = new System.Drawing.Size(430, 342);
            this.Controls.Add(this.label_tips);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_submit);
            this.Controls.Add(this.comboBoxEx1);
            this.Controls.Add(this.label_native);
            this.DrawIcon = false;
            this.EnableAnimation = false;
            this.IsLayeredWindowForm = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MoveMode = DSkin.Forms.MoveModes.Title;
            this.Name = "FormBookEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ShowShadow = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "书籍分类";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
