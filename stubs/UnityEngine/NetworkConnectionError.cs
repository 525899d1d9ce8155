// Stand-in for the Unity 4 engine: NetworkConnectionError, the result of Network.InitializeServer and Network.Connect.
namespace UnityEngine
{
	public enum NetworkConnectionError
	{
		NoError = 0,
		ConnectionFailed = 15,
		AlreadyConnectedToServer = 16,
		CreateSocketOrThreadFailure = -2,
		// Also given for an address that is not this machine: the stand-in only talks over loopback.
		IncorrectParameters = -3
	}
}
