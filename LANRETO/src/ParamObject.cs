using System.Xml;

namespace LANRETO
{
    /// <summary>
    /// 异步任务入参
    /// </summary>
    public class ParamObjectIn
    {
        public string p1, p2, p3, p4;
        public int p5;
    }

    /// <summary>
    /// 异步任务结果
    /// </summary>
    public class ParamObjectOut
    {
        //是否成功
        public bool isSuccess;
        //返回的文本
        public string retStr;
        //错误信息
        public string errStr;
        //返回的xml
        public XmlDocument retXmlDoc;
    }
}
