// Stand-in of the Unity engine: WWW (HTTP through System.Net.Http; file:// and plain paths read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		internal static readonly HttpClient sHttp = new HttpClient();

		readonly string mUrl;
		readonly CancellationTokenSource mCancel = new CancellationTokenSource();
		volatile bool mDone;
		byte[] mBytes = new byte[0];
		string mError;
		Dictionary<string, string> mResponseHeaders = new Dictionary<string, string>();
		long mExpected;
		long mReceived;
		Texture2D mTexture;
		AssetBundle mBundle;
		Action<byte[]> mOnBytes;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null) { }

		WWW(string url, byte[] postData, Dictionary<string, string> headers, Action<byte[]> onBytes)
		{
			mUrl = url;
			mOnBytes = onBytes;
			Task.Run(() => Fetch(postData, headers));
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				string local = LocalPath(mUrl);
				if (local != null)
				{
					if (!File.Exists(local)) throw new FileNotFoundException("Couldn't open file " + local);
					mBytes = await File.ReadAllBytesAsync(local, mCancel.Token);
					mReceived = mExpected = mBytes.Length;
				}
				else
				{
					HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, mUrl);
					if (postData != null) req.Content = new ByteArrayContent(postData);
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> h in headers)
						{
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
					}
					using (HttpResponseMessage resp = await sHttp.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, mCancel.Token))
					{
						Dictionary<string, string> rh = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						rh["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						mResponseHeaders = rh;
						mExpected = resp.Content.Headers.ContentLength ?? -1;
						MemoryStream ms = new MemoryStream();
						using (Stream s = await resp.Content.ReadAsStreamAsync(mCancel.Token))
						{
							byte[] buf = new byte[81920];
							int n;
							while ((n = await s.ReadAsync(buf, 0, buf.Length, mCancel.Token)) > 0)
							{
								ms.Write(buf, 0, n);
								Interlocked.Add(ref mReceived, n);
							}
						}
						mBytes = ms.ToArray();
						if (!resp.IsSuccessStatusCode) mError = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
				if (mError == null && mOnBytes != null) mOnBytes(mBytes);
			}
			catch (OperationCanceledException)
			{
				mError = "Request aborted";
			}
			catch (Exception e)
			{
				mError = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				mDone = true;
			}
		}

		// A file path for file:// URLs and plain paths, null for web URLs.
		internal static string LocalPath(string url)
		{
			if (string.IsNullOrEmpty(url)) return "";
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string p = url.Substring(7);
				if (p.StartsWith("/") && p.Length > 2 && p[2] == ':') p = p.Substring(1);
				return Uri.UnescapeDataString(p);
			}
			if (url.IndexOf("://", StringComparison.Ordinal) >= 0) return null;
			return url;
		}

		public string url { get { return mUrl; } }
		public bool isDone { get { return mDone; } }
		public override bool keepWaiting { get { return !mDone; } }
		public string error { get { return mDone ? mError : null; } }
		public int bytesDownloaded { get { return (int)Interlocked.Read(ref mReceived); } }
		public ulong uploadProgress { get { return mDone ? 1UL : 0UL; } }
		public Dictionary<string, string> responseHeaders { get { return mResponseHeaders; } }

		public float progress
		{
			get
			{
				if (mDone) return 1f;
				long e = mExpected;
				return e > 0 ? Mathf.Clamp01((float)Interlocked.Read(ref mReceived) / e) : 0f;
			}
		}

		void Require()
		{
			if (!mDone) throw new UnityException("WWW is not ready downloading yet");
		}

		public byte[] bytes
		{
			get
			{
				if (!mDone) return new byte[0];
				return mBytes;
			}
		}

		public string text
		{
			get
			{
				if (!mDone) return "";
				byte[] b = mBytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		public Texture2D texture
		{
			get
			{
				Require();
				if ((object)mTexture == null)
				{
					mTexture = new Texture2D(2, 2);
					mTexture.LoadImage(mBytes);
					mTexture.name = Path.GetFileNameWithoutExtension(mUrl);
				}
				return mTexture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				Require();
				if ((object)mBundle == null && mError == null) mBundle = AssetBundle.FromBytes(mBytes, mUrl);
				return mBundle;
			}
		}

		public void Dispose()
		{
			if (!mDone) mCancel.Cancel();
		}

		// Downloads once: a copy is kept in the cache folder under the bundle's name and hash (see Caching).
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return LoadFromCacheOrDownload(url, hash, 0); }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return LoadFromCacheOrDownload(url, Hash128.Parse(version.ToString("x32")), 0); }

		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc)
		{
			string cached = Caching.PathFor(url, hash);
			if (File.Exists(cached)) return new WWW("file://" + cached);
			return new WWW(url, null, null, bytes =>
			{
				Directory.CreateDirectory(Path.GetDirectoryName(cached));
				File.WriteAllBytes(cached, bytes);
			});
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public Dictionary<string, string> headers
		{
			get
			{
				Dictionary<string, string> h = new Dictionary<string, string>();
				h["Content-Type"] = "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> kv in mFields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
