// Stand-in for the Unity engine: WWW, only its URL escaping (no network).
namespace UnityEngine
{
	public class WWW
	{
		/// <summary>UTF-8 percent-escaping with spaces as '+', as Unity's WWW.EscapeURL does.</summary>
		public static string EscapeURL(string s)
		{
			return System.Web.HttpUtility.UrlEncode(s);
		}
	}
}
