namespace LANRETO.Models
{
    /// <summary>
    /// 系统配置(对应 sysconfig 表 sid=1 的一行)
    /// </summary>
    public class ConfigModel
    {
        //登录名
        public string logname { get; set; } = "";
        //登录后服务器返回的令牌
        public string logpwd { get; set; } = "";
        //会员类型
        public int typeid { get; set; }
        //会员到期时间
        public string outofdate { get; set; } = "";
        //可下载数量
        public int itemcount { get; set; }
        //代理类型 0不使用代理 1HTTP代理 2使用浏览器设置
        public int proxy_use_type { get; set; }
        public string proxy_host { get; set; } = "";
        public int proxy_port { get; set; }
        public string proxy_user_name { get; set; } = "";
        public string proxy_user_pwd { get; set; } = "";
        //书籍存储目录,为空时使用程序目录
        public string file_path { get; set; } = "";
        //客服QQ
        public string serviceQQ { get; set; } = "";
    }
}
