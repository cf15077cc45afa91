// Stand-in for the Unity engine: placeholder of UnityEngine.SocialPlatforms, so that its using compiles.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
