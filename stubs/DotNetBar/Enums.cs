// Stand-in for the DotNetBar UI library (not served by any registry): only the members this project uses, built on Windows Forms.
using System;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor
    {
        Flat
    }

    public enum eDotNetBarStyle
    {
        StyleManagerControlled,
        VisualStudio2008,
        Metro
    }

    public enum eColorSchemePart
    {
        BarBackground,
        BarBackground2,
        BarDockedBorder,
        ItemPressedBackground,
        ItemPressedBackground2,
        ItemText,
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText
    }

    //0 表示无边框
    public enum eBorderType
    {
        SingleLine = 1
    }

    //0（未设置）表示四边都画
    [Flags]
    public enum eBorderSide
    {
        Left = 1,
        Right = 2,
        Bottom = 4
    }

    public enum eCornerType
    {
        Square
    }

    public enum eTabStripStyle
    {
        VS2005
    }

    public enum eTabLayoutType
    {
        FixedWithNavigationBox
    }

    public enum eSplitterStyle
    {
        Mozilla
    }
}
