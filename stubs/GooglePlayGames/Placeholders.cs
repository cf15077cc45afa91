// Stand-in for the Google Play Games plugin: empty types named by src/GooglePlayGames, nothing runs them.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
	}

	public enum CommonStatusCodes
	{
	}

	public class PlayerStats
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}
