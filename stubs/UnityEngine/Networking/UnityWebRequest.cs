// Stand-in of the Unity engine: UnityEngine.Networking.UnityWebRequest (HTTP through System.Net.Http; file:// read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly Dictionary<string, string> mHeaders = new Dictionary<string, string>();
		volatile bool mDone;

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
			downloadHandler = new DownloadHandlerBuffer();
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return mDone; } }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return responseCode >= 400; } }
		public float downloadProgress { get { return mDone ? 1f : 0f; } }
		public ulong downloadedBytes { get { return (ulong)(downloadHandler == null ? 0 : downloadHandler.data.Length); } }

		public void SetRequestHeader(string name, string value) { mHeaders[name] = value; }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation(this);
			Task.Run(async () =>
			{
				try
				{
					string local = WWW.LocalPath(url);
					if (local != null)
					{
						if (!File.Exists(local)) throw new FileNotFoundException("Cannot connect to destination host");
						downloadHandler.mData = await File.ReadAllBytesAsync(local);
						responseCode = 200;
					}
					else
					{
						HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), url);
						foreach (KeyValuePair<string, string> h in mHeaders)
						{
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
						}
						System.Threading.CancellationTokenSource cts = timeout > 0 ? new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new System.Threading.CancellationTokenSource();
						using (HttpResponseMessage resp = await WWW.sHttp.SendAsync(req, cts.Token))
						{
							responseCode = (long)resp.StatusCode;
							downloadHandler.mData = await resp.Content.ReadAsByteArrayAsync();
							if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
						}
					}
				}
				catch (Exception e)
				{
					isNetworkError = true;
					error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				finally
				{
					mDone = true;
				}
			});
			return op;
		}

		public void Abort() { }

		public void Dispose() { }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

		public UnityWebRequest webRequest { get; private set; }

		internal override bool Done { get { return webRequest.isDone; } }
	}

	public abstract class DownloadHandler : IDisposable
	{
		internal byte[] mData = new byte[0];

		public byte[] data { get { return mData; } }
		public string text { get { return Encoding.UTF8.GetString(mData); } }
		public bool isDone { get { return true; } }

		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}
}
