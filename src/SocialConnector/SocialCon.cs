/*
 * Shares a screenshot on iPhone or Android builds through a coroutine. SetShare starts the
 * coroutine, which captures "image.png", waits, and passes the caption, URL and the file under
 * persistentDataPath to SocialConnector.Share. Start deletes any earlier copy of that file.
 */
using UnityEngine;
using System.Collections;
using SocialConnector;
using System.IO;
using System.Collections.Generic;

namespace SocialConnector
{
		public class SocialCon : MonoBehaviour {
		
				void Start () {
			File.Delete (imagePath);
				}
		string text=string.Empty;
		string URL=string.Empty;
		
				void Update () {
		
				}
		
				private string imagePath {
						get {
								return Application.persistentDataPath + "/image.png";
						}
				}
		
				public void SetShare () {
			// On other platforms the call does nothing.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
				StartCoroutine (CoSetShare ());
			}
		}
		
				private IEnumerator CoSetShare () {
						Application.CaptureScreenshot ("image.png");
						// Waits for the end of the frame, after rendering, before the capture is
						// used.
						yield return new WaitForEndOfFrame ();

						
		// Both branches currently leave the caption and URL empty.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			text = string.Empty;
			URL = string.Empty;
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			text = string.Empty;
			URL = string.Empty;
		}
						// The extra second gives the capture time to reach the file before Share
						// reads it.
						yield return new WaitForSeconds (1.0f);
						SocialConnector.Share (text, URL, imagePath);
				}
		}
}
