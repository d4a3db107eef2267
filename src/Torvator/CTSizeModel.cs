/*
 * Width and height for an ad; BannerAd passes null when the caller gives no size.
 */
namespace Torvator
{
    // 广告尺寸
    public class CTSizeModel
    {
        public float width;
        public float height;

        public CTSizeModel (float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

}
