/*
 * Relative endpoint paths that WithdrawNetCore appends to the configured base URL.
 */
namespace Telnoza.Game.SDK
{
    public class WithdrawService
    {
        public const string path_channel = "/pgd/pay/channel";
        public const string path_order = "/pgd/pay/order";
        public const string path_order_v2 = "/pgd/pay/order/v2";
    }
}
