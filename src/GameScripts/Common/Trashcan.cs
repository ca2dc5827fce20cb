/*
 * Frees memory by unloading unused assets and forcing garbage collection, either at once or, on
 * Android, only after the device reports available memory at or below a threshold.
 */
using UnityEngine;  


public class Trashcan {

	private static CustomDelegate.AppArgDelegate notifyMethord = null;

	/// <summary>
	/// Static, so getAvailMemory compares against the threshold from the latest trashIfNeed call.
	/// </summary>
	private static int minMemory;
	
	public static void trash() {
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	
	public static void trash(UnityEngine.Object assetBody) {
		assetBody = null;
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	
	public static void trash(object instance) {
		instance = null;
		System.GC.Collect ();
	}
	
	
	public static void trashIfNeed(int _minMemory) {
		minMemory = _minMemory;
		
		if (Application.platform == RuntimePlatform.Android) {
			AndroidApi.getAvailMemory();
			
			notifyMethord = new CustomDelegate.AppArgDelegate(getAvailMemory);
			
			DeviceAndroidMonoFunction.getInstance().SetAvailMemoryNotifyMethord(notifyMethord);
		
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
	}
	
	
	private static void getAvailMemory(object availMemory) {
		// For a threshold of 100 and a reported 80, 80 <= 100 so trash runs.
		if ((int)availMemory <= minMemory) {
			trash ();
		}
		
		notifyMethord = null;
	}
}
