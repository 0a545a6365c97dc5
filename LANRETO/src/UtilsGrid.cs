/*
 * Turns a book's download state into the button label, status text and color shown in the grid. It
 * checks the passed state against the download list, the native book table and the file on disk.
 * getPercentage reads the progress column of the same download row for the downloading and paused
 * texts.
 */
using System.Data;
using System.Drawing;

namespace LANRETO
{
    /// <summary>
    /// 下载状态的显示信息
    /// </summary>
    public class StateInfo
    {
        //操作按钮文字
        public string ButtonText { get; set; }
        //状态文字颜色
        public Color StateColor { get; set; }
        //状态文字
        public string StateText { get; set; }
    }

    /// <summary>
    /// 表格显示相关
    /// </summary>
    public static class UtilsGrid
    {
        /// <summary>
        /// 根据下载状态取按钮文字、状态文字和颜色
        /// -1无记录 0、1等待 2下载中 3暂停 5完成 6登录失效 7权限不足 10及其他失败
        /// </summary>
        public static StateInfo GetStateInfo(object bookid, object state)
        {
            // A null or non-numeric state becomes 0 and shows as waiting, unless the local-book
            // check below overrides it.
            int bookState = Utils.StrToInt(state);
            StateInfo info = new StateInfo();
            //无下载记录(下载完成后记录即移除):本地已有则视为已下载
            if (UtilsData.findDataRow(bookid, Global.downloadTable) == null && UtilsData.findDataRow(bookid, Global.nativeBookTable) != null && Utils.ExistBook(bookid))
            {
                bookState = 5;
            }
            else if (bookState == -1)
            {
                info.ButtonText = "下载";
                info.StateText = "未下载";
                info.StateColor = Color.Gray;
                return info;
            }
            // States 4, 8, 9, 10 and any other unlisted value reach the default branch and read as
            // a failure.
            switch (bookState)
            {
                case 0:
                case 1:
                    info.ButtonText = "暂停";
                    info.StateText = "等待下载";
                    info.StateColor = Color.DarkOrange;
                    break;
                case 2:
                    info.ButtonText = "暂停";
                    // The percentage shows 0 once the download row is gone.
                    info.StateText = "下载中 " + getPercentage(bookid) + "%";
                    info.StateColor = Color.DodgerBlue;
                    break;
                case 3:
                    info.ButtonText = "继续";
                    info.StateText = "已暂停 " + getPercentage(bookid) + "%";
                    info.StateColor = Color.DarkOrange;
                    break;
                case 5:
                    info.ButtonText = "阅读";
                    info.StateText = "已下载";
                    info.StateColor = Color.Green;
                    break;
                case 6:
                    info.ButtonText = "重试";
                    info.StateText = "登录失效";
                    info.StateColor = Color.Red;
                    break;
                case 7:
                    info.ButtonText = "重试";
                    info.StateText = "权限不足";
                    info.StateColor = Color.Red;
                    break;
                default:
                    info.ButtonText = "重试";
                    info.StateText = "下载失败";
                    info.StateColor = Color.Red;
                    break;
            }
            return info;
        }

        //下载列表中书籍的进度
        private static int getPercentage(object bookid)
        {
            DataRow row = UtilsData.findDataRow(bookid, Global.downloadTable);
            // StrToInt turns a null or non-numeric percentage into 0.
            return row == null ? 0 : Utils.StrToInt(row["percentage"]);
        }
    }
}
