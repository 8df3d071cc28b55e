// Stand-in of the SocialConnector plug-in (the phone's share sheet): prints what would be shared
// and whether the image file exists.
using System.IO;
using UnityEngine;

namespace SocialConnector
{
	public static class SocialConnector
	{
		public static void Share(string text, string url, string textureUrl)
		{
			Debug.Log("share: text \"" + text + "\" url \"" + url + "\" image " + textureUrl + (File.Exists(textureUrl) ? " (exists)" : " (missing)"));
		}
	}
}
