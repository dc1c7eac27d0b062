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
		long mExpected;
		long mReceived;
		Texture2D mTexture;
		AssetBundle mBundle;
		Action<byte[]> mOnBytes;

		public WWW(string url) : this(url, null) { }

		WWW(string url, Action<byte[]> onBytes)
		{
			mUrl = url;
			mOnBytes = onBytes;
			Task.Run(() => Fetch());
		}

		async Task Fetch()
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
					HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Get, mUrl);
					using (HttpResponseMessage resp = await sHttp.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, mCancel.Token))
					{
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

		public bool isDone { get { return mDone; } }
		public override bool keepWaiting { get { return !mDone; } }
		public string error { get { return mDone ? mError : null; } }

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
					mTexture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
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
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash)
		{
			string cached = Caching.PathFor(url, hash);
			if (File.Exists(cached)) return new WWW("file://" + cached);
			return new WWW(url, bytes =>
			{
				Directory.CreateDirectory(Path.GetDirectoryName(cached));
				File.WriteAllBytes(cached, bytes);
			});
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
