using System.Data;
using System.Windows.Forms;
using LANRETO.Custom;
using LANRETO.Models;

namespace LANRETO
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public static class Global
    {
        //程序目录
        public static string applicationPath = Application.StartupPath;
        //系统配置
        public static ConfigModel configModel = new ConfigModel();
        //下载队列
        public static ThreadQueuePool queuePool;
        //下载列表(downloadlist)
        public static DataTable downloadTable;
        //本地书籍(nativebooklist)
        public static DataTable nativeBookTable;
        //收藏列表(collectlist)
        public static DataTable collectTable;
        //是否已登录
        public static bool isLogin;
    }
}
