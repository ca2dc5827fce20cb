// Stand-in for ShareSDK for Unity (the social-sharing plugin): the static calls the game makes.
// The result states and callback types are the game's own (src/.../ShareSDKTypes.cs); this
// adds what that file lacks. No social network can be reached here: configuring is recorded
// and logged, and a share answers at once through its callback with ResponseState.Fail.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	/// <summary>The networks the game names.</summary>
	public enum PlatformType
	{
		SinaWeibo,
		WeChatSession,
		WeChatTimeline,
		WeChatFav,
	}

	/// <summary>The kind of content a share carries.</summary>
	public enum ContentType
	{
		Image,
	}

	public class ShareSDK : MonoBehaviour
	{
		/// <summary>What the error table of a failed share says.</summary>
		public const string NotAvailable = "ShareSDK is not available on this machine";

		static string s_CallbackObjectName;
		static string s_AppKey;
		static readonly Dictionary<PlatformType, Hashtable> s_Configs = new Dictionary<PlatformType, Hashtable>();

		/// <summary>True between open and close.</summary>
		public static bool IsOpen { get { return s_AppKey != null; } }

		/// <summary>The object that the game named to receive ShareSDK's answers.</summary>
		public static string CallbackObjectName { get { return s_CallbackObjectName; } }

		/// <summary>The settings the game gave for a network, or null.</summary>
		public static Hashtable PlatformConfig(PlatformType type)
		{
			Hashtable h;
			return s_Configs.TryGetValue(type, out h) ? h : null;
		}

		public static void setCallbackObjectName(string objectName)
		{
			s_CallbackObjectName = objectName;
		}

		public static void open(string appKey)
		{
			s_AppKey = appKey ?? "";
			Debug.Log("[ShareSDK] not available: open (no social networks can be reached here)");
		}

		public static void close()
		{
			s_AppKey = null;
			s_Configs.Clear();
		}

		/// <summary>Keeps the network's settings; nothing is sent anywhere.</summary>
		public static void setPlatformConfig(PlatformType type, Hashtable configInfo)
		{
			s_Configs[type] = configInfo;
		}

		/// <summary>
		/// No menu can be shown nor anything shared: the callback is told at once that the
		/// share failed, for the first network offered, with error["error_msg"] saying why.
		/// </summary>
		public static void showShareMenu(PlatformType[] types, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			Debug.Log("[ShareSDK] not available: showShareMenu");
			if (resultHandler == null) return;
			PlatformType type = types != null && types.Length > 0 ? types[0] : PlatformType.WeChatTimeline;
			Hashtable error = new Hashtable();
			error["error_code"] = -1;
			error["error_msg"] = NotAvailable;
			resultHandler(ResponseState.Fail, type, null, error, true);
		}
	}
}
