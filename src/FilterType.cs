/*
 * Filter comparison kinds with fixed values zero through three.
 */
namespace Brisalin.LANLEVO.PRD.Basics.BaseControls
{
    // 过滤方式
    public enum FilterType
    {
        Equal = 0,
        NotEqual = 1,
        Like = 2,
        NotLike = 3,
    }
}
