namespace EvvoNor.View.LayoutEdit
{
    /// <summary>
    /// 橡皮筋编辑框：双击后重画其范围的布局项
    /// </summary>
    public class frmLayOutEditRF : SurfaceItem
    {
    }
}
