// Stand-in for the Unity engine (UnityEngine.dll): WWW and WWWForm, an HTTP request
// over HttpClient that a coroutine waits on until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents)); }

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static int s_Pending;
		internal static int Pending { get { return s_Pending; } }

		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, (byte[])null) { }

		public WWW(string url, WWWForm form) : this(url, form != null ? form.data : null) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			Interlocked.Increment(ref s_Pending);
			Task.Run(() => Fetch(postData));
		}

		async Task Fetch(byte[] postData)
		{
			try
			{
				if (m_Url.StartsWith("file://"))
				{
					m_Bytes = System.IO.File.ReadAllBytes(new Uri(m_Url).LocalPath);
					return;
				}
				HttpResponseMessage r;
				if (postData != null)
				{
					ByteArrayContent body = new ByteArrayContent(postData);
					body.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					r = await s_Client.PostAsync(m_Url, body);
				}
				else r = await s_Client.GetAsync(m_Url);
				m_Bytes = await r.Content.ReadAsByteArrayAsync();
				if (!r.IsSuccessStatusCode) m_Error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				m_Error = (e.InnerException ?? e).Message;
			}
			finally
			{
				m_Done = true;
				Interlocked.Decrement(ref s_Pending);
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : ""; } }
		public int size { get { return bytes.Length; } }

		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				t.name = m_Url;
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

		public void Dispose() { }
	}
}
