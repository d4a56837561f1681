using SSJJ.Manager;

namespace SSJJ.Server {
	//服务器主动结束必须通过cs协议，tcp和UDP底层的结束只是影响client而已
	//服务器自动结束，走类型相关的Client对象结束回调
	//手动结束，走UNKOWN
	public delegate void LobbyServerDisconnectDelegate(CloseType type, string message);
}
