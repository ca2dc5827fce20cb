/*
 * Declares sharing result states, menu arrow directions and callback signatures for auth,
 * user-info and share results, each reporting a ResponseState and a PlatformType.
 */
using System.Collections;

namespace cn.sharesdk.unity3d
{
	public enum ResponseState
	{
		Begin = 0,
		Success,
		Fail,
		Cancel,
	}

	public enum MenuArrowDirection
	{
		Up = 1,
		Down = 2,
		Left = 4,
		Right = 8,
		/// <summary>
		/// Up, Down, Left and Right combined: 1+2+4+8 = 15.
		/// </summary>
		Any = 15,
		Unknown = 2147483647,
	}

	public delegate void AuthResultEvent(ResponseState state, PlatformType type, Hashtable error);

	public delegate void GetUserInfoResultEvent(ResponseState state, PlatformType type, Hashtable userInfo, Hashtable error);

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);
}
