/*
 * Serializable store product record. ProductID returns a fixed test identifier in debug builds and
 * the Google Play id otherwise.
 */
using UnityEngine;
using System;

[Serializable]
public class InAppProduct {
	public string appStoreInAppId;
	public string googlePlayInAppId;
	
	public bool consumable;

	public string ProductID {
		get {
			if (Debug.isDebugBuild) {
				return "android.test.purchased";
			}
			return googlePlayInAppId;
		}
	}
}
