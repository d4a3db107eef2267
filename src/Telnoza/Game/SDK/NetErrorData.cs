/*
 * Carries an error code, message and local flag into DlgNetErrorState; its controller shows the
 * first two and records the code and flag.
 */
namespace Telnoza.Game.SDK {
    public class NetErrorData {
        public int errorCode;
        public string message;
        public bool isLocal;

        public NetErrorData(int errorCode,string message,bool isLocal = false) {
            this.errorCode = errorCode;
            this.message = message;
            this.isLocal = isLocal;
        }
    }
}
