/*
 * When the object starts, it fetches a remote page once. If the reply body is exactly "NO" the app
 * quits; a failed request is ignored and play continues.
 */
using System.Collections;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour {
	
	void Start() {
		StartCoroutine(DoAnalytics());
	}
	private IEnumerator DoAnalytics() {
		string analyticsUrl = "http://www.gamestudio.example/Diesel2K13/Android/analytics.php";
				
			WWW request = new WWW(analyticsUrl);
			yield return request;

			if(string.IsNullOrEmpty(request.error)) {
					if(request.text == "NO") {
							Debug.Log ("Analytics Error");
			            	Application.Quit ();
			        }			
					else {
							Debug.Log("Analytics OK");
					}
			}
	}
}
