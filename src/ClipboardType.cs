using Brisalin.LANLEVO.PRD.Basics.BaseControls;

namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    // 剪贴板数据类型
    public enum ClipboardType
    {
        // 内部和外部数据自定义
        InnerAndDisp = 0,
        // 禁止两者数据间的自定义复制操作
        InnerOnly = 1 ,
    }

}
