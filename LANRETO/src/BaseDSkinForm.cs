/*
 * Gives derived forms two overlay panels that cover the whole window: a loading mask and a failure
 * panel. The loading mask is built once in the constructor and stays hidden until it is needed.
 * The failure panel is rebuilt on every ShowRetry call. Both panels take the form's current Width
 * and Height when shown, and the size-change handler stretches whichever of them exists. Showing
 * the failure panel hides the loading mask first, but showing the loading mask leaves any failure
 * panel as it is.
 */
using LANRETO.Custom;
using System;
using System.Windows.Forms;

namespace LANRETO
{
    /// <summary>
    /// Makes the form's public members reachable from COM clients.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class BaseDSkinForm : DSkin.Forms.DSkinForm
    {
        /// <summary>
        /// 遮罩层
        /// </summary>
        public OpaqueLayer opalayer = null;

        /// <summary>
        /// 操作失败遮罩层
        /// </summary>
        public retryLayer retrylayer = null;


        public BaseDSkinForm()
        {
            // The mask exists from construction on, which is why ShowLoading uses opalayer without
            // the null check the other methods make.
            initLoadingLayer();
        }

        /// <summary>
        /// 显示加载遮罩，不遮罩背景
        /// </summary>
        public void ShowLoading()
        {
            ShowLoading(false);
        }

        /// <summary>
        ///  显示加载遮罩
        /// </summary>
        /// <param name="showBg">是否遮罩背景</param>
        public void ShowLoading(bool showBg)
        {
            // The mask is placed again on every show because the form may have been resized since
            // the last placement.
            opalayer.resetPosition(0, 0, this.Width, this.Height, true);
            opalayer.ShowLayer(showBg);
        }

        /// <summary>
        /// 隐藏加载遮罩
        /// </summary>
        public void HideLoading()
        {
            if (opalayer != null)
            {
                opalayer.Visible = false;
            }
        }

        public void setLayerText(string message)
        {
            if (opalayer != null)
            {
                opalayer.resetTips(message);
            }
        }

        //窗体大小改变事件
        private void FormMain_SizeChanged(object sender, EventArgs e)
        {
            if (opalayer != null)
            {
                // Either layer may still be null here, since the failure panel only exists after
                // the first ShowRetry call.
                opalayer.resetPosition(0, 0, this.Width, this.Height, true);
            }
            if (retrylayer != null)
            {
                retrylayer.resetPosition(0, 0, this.Width, this.Height);
            }
        }


        /// <summary>
        /// 初始化遮罩层
        /// </summary>
        public void initLoadingLayer()
        {
            if (opalayer == null)
            {
                opalayer = new OpaqueLayer(true);
                opalayer.setBG();
                // The mask is added hidden and brought to the top of the z-order, so once shown it
                // covers every control already on the form.
                this.Controls.Add(opalayer);
                opalayer.BringToFront();
                opalayer.Visible = false;
            }
        }


        /// <summary>
        /// 显示失败界面
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        /// <param name="frmsource"></param>
        public void ShowRetry(int type ,string message,Form frmsource)
        {
            ShowRetry(type, message);
            // This is set only after the call above, because that overload swaps retrylayer for a
            // new instance; a value assigned earlier would be lost.
            retrylayer.frmSource = frmsource;
        }

        public void ShowRetry(int type,string message)
        {
            HideLoading();
            // Every call builds a fresh retry layer rather than reusing the last one, which is
            // removed from the form and released first.
            if (retrylayer != null) retrylayer.Dispose();
            retrylayer = null;
            if (retrylayer == null)
            {
                retrylayer = new retryLayer();
                this.Controls.Add(retrylayer);
                // Brought to the front so it sits above the loading mask and the form's other
                // controls.
                retrylayer.BringToFront();
                retrylayer.Visible = false;
            }
            retrylayer.SetLabelText(message);
            retrylayer.resetPosition(0, 0, this.Width, this.Height);
            retrylayer.SourceType = type;
            retrylayer.ShowLayer();
        }

        public void HideRetry()
        {
            if (retrylayer != null)
            {
                retrylayer.Visible = false;
            }
        }
    }
}
