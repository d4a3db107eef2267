/*
 * Ad error made of a code and a message. Two shared instances cover a failed load (1) and an empty
 * cache (2), and ToString prints " [code] message".
 */
namespace Torvator
{
    // 广告错误
    public class CTAdError
    {
        public static readonly CTAdError CTAD_ERROR_LOAD_FAIL = new CTAdError (1, "load failed");
        public static readonly CTAdError CTAD_ERROR_NO_CACHE = new CTAdError (2, "no cache");

        public int code;
        public string message;

        public CTAdError (int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public override string ToString ()
        {
            return " [" + code + "] " + message;
        }
    }

}
