// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
namespace DSkin.Common
{
    /// <summary>
    /// 通用集合；树节点集合由它派生，加入时同步到真正的 TreeNodeCollection
    /// </summary>
    public class Collection<T> : System.Collections.ObjectModel.Collection<T>
    {
    }
}
