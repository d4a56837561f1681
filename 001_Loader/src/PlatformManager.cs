/*
 * Classifies the running Unity platform and maps it to an id string: iOS "1", Android "2", editor
 * or desktop player "1000", anything else "0". The checks run in that order and the first match
 * decides.
 */
using System;
using UnityEngine;

namespace Loader
{
	public class PlatformManager
	{
		public static string PlatformID {
			get {
				if (IsIOS) { 
					return "1";
				}

				if (IsAndroid) {
					return "2";
				}

                if (IsEditor || IsPC){
                    return "1000";
                }

                return "0";
			}
		}

        public static bool IsAndroid
        {
            get
            {
                return Application.platform == RuntimePlatform.Android;
            }
        }

        public static bool IsIOS
        {
            get
            {
                return Application.platform == RuntimePlatform.IPhonePlayer;
            }
        }

        public static bool IsPC
        {
            get
            {
                // Windows and macOS standalone, web and dashboard players all count as desktop.
                return Application.platform == RuntimePlatform.WindowsPlayer
                    || Application.platform == RuntimePlatform.WindowsWebPlayer
                    || Application.platform == RuntimePlatform.OSXPlayer
                    || Application.platform == RuntimePlatform.OSXDashboardPlayer
                    || Application.platform == RuntimePlatform.OSXWebPlayer;
            }
        }

        public static bool IsEditor
        {
            get
            {
                return Application.platform == RuntimePlatform.WindowsEditor
                    || Application.platform == RuntimePlatform.OSXEditor;
            }
        }

        public static bool IsTestBundle
        {
            get
            {
                // True when the bundle identifier ends in ".test" in any case, e.g. an identifier
                // ending ".Test".
                return Application.bundleIdentifier.ToLower().EndsWith(".test");
            }
        }
    }
}
