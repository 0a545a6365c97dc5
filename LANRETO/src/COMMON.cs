/*
 * Enumerates which screen, the bookshelf or the download center, opened an empty or retry layer.
 */
namespace utility
{
    public class COMMON
    {
        /// <summary>
        /// 空白层/重试层的来源界面
        /// </summary>
        public enum CHECK_NET_FROM
        {
            BOOKSHELF = 0,
            DOWNLOAD_CENTER = 1
        }
    }
}
