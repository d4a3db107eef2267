/*
 * Two banner placements, top and bottom, with TOP as the default value 0.
 */
namespace Torvator
{
    // banner 位置
    public enum BannerShowType
    {
        TOP,
        BOTTOM,
    }

}
