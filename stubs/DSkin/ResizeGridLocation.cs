// Stand-in for the DSkin UI library (not served by any registry): only the members this project uses, built on Windows Forms.
namespace DSkin
{
    /// <summary>
    /// 下拉框调整大小手柄的位置
    /// </summary>
    public enum ResizeGridLocation
    {
        BottomRight
    }
}
