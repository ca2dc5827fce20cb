/*
 * Fetches a URL synchronously with WWW by spinning until the request is done. It then reports
 * whether the request succeeded, returns its texture, or returns a copy of its bytes. Any error
 * yields false or null.
 */
using UnityEngine;

public class WWWExt
{
    public static bool Exists(string url)
    {
		bool isExist = false;
        WWW www = new WWW(url);
        while (!www.isDone) ;

        if (www.error == null)
        {
		    isExist = true;
        }
        else
        {
		    isExist = false;
        }
        www.Dispose();
        return isExist;
    }

    public static Texture2D readTexture2D(string url)
    {
        Texture2D texture2D = null;

        WWW www = new WWW(url);
        while (!www.isDone) ;

        if (www.error == null)
        {
            texture2D = www.texture;
        }
        www.Dispose();
        return texture2D;
    }

    public static byte[] readBytes(string url)
    {
        byte[] value = null;

        WWW www = new WWW(url);
        while (!www.isDone);

        if (www.error == null && www.bytes != null)
        {
            // The bytes are cloned before Dispose, so the returned array is independent of the
            // request.
            value = (byte[])www.bytes.Clone();
        }
        www.Dispose();

        return value;
    }
}
