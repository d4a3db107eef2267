/*
 * Request body carrying UserData and an integer set_op value.
 */
namespace Telnoza.Game.SDK
{
    public class UserDataBody : WBodyBase
    {
        public UserData user_data;
        public int set_op;
    }
}
