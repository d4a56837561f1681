/*
 * Caches the Unity player's current Android activity on first use and asks it, through a Java
 * method call, whether a named permission is granted.
 */
using UnityEngine;

public class AndroidDeviceUtil
{
    static AndroidJavaObject javaObject = null;

    public static AndroidJavaObject JavaObject {
        get {
            // The activity is looked up once and the cached object is reused on later calls.
            if (javaObject == null) {
                AndroidJavaClass m_JavaClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
                javaObject = m_JavaClass.GetStatic<AndroidJavaObject> ("currentActivity");
            }
            return javaObject;
        }
    }

    void Start () {
		
	}
	
	void Update () {
		
	}

    public static bool HasPermission(string permissionName) {
        try {
            return JavaObject.Call<bool>("HasPermission", permissionName);
        } catch(System.Exception e) {
            Debug.LogException(e);
        }
        return true;
    }
}
