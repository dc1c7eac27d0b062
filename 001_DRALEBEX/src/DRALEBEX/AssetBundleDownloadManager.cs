/*
 * Downloads AssetBundles by name, tracking each request by its server URL, which is
 * ServerDownloadingURL plus the bundle name. Until the manifests are loaded, requests wait in a
 * parked list; the Start coroutine fetches the manifests and then replays that list. Download
 * queues a bundle's dependencies before the bundle itself. Update, run per frame, polls in-flight
 * WWWs, retries or fails them, moves finished ones to the succeeded set or a raw byte cache, and
 * starts queued ones up to three at a time. The URL setters must run before any request, since
 * every lookup rebuilds the URL from them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
/// <summary>
/// 预加载队列，WWW类型
/// </summary>
public class WWWRequest
{
    /// <summary>
    /// 资源是位于Streaming还是heighenUrl
    /// </summary>
    public bool fromLocal = false;
    
    /// <summary>
    /// 包名
    /// </summary>
    public string bundleName;
    
    /// <summary>
    /// Url
    /// </summary>
    public string url;
    
    /// <summary>
    /// AssetBundle的hash
    /// </summary>
    public Hash128 hash;

    public bool cacheBundle = true;

    /// <summary>
    /// WWW下载对象
    /// </summary>
    public WWW www;

    /// <summary>
    /// 记录重试次数
    /// </summary>
    public int triedTimes;

    /// <summary>
    /// Each call replaces any earlier WWW and counts one attempt, so triedTimes equals the number
    /// of WWWs created; Update uses it to cap retries.
    /// </summary>
    public void CreateWWW()
    {
        if (www != null)
        {
            www.Dispose();
        }

        this.triedTimes++;

        // A bundle whose StreamingAssets copy matches the server hash loads from the local URL;
        // any other bundle loads from the server URL.
        string loadURL = fromLocal ? AssetBundleDownloadManager.Instance.StreamingAssetBundleURL + bundleName : url;
        this.www = cacheBundle ? 
            WWW.LoadFromCacheOrDownload(loadURL, hash) : new WWW(url);
    }
}

/// <summary>
/// 管理AssetBundle的下载
/// </summary>
public class AssetBundleDownloadManager : SimpleSingleton<AssetBundleDownloadManager>
{
    /// <summary>
    /// 下载服务器上的Bundles Manifest
    /// </summary>
    private AssetBundleManifest _ServerManifest;

    /// <summary>
    /// 本地安装包内的Bundles Manifest
    /// </summary>
    private AssetBundleManifest _LocalManifest;

    /// <summary>
    /// 下载Manifest期间的缓存列表
    /// </summary>
    List<WWWRequest> _BeforeInitRequests = new List<WWWRequest>();
    
    /// <summary>
    /// 等待下载列表
    /// </summary>
    List<WWWRequest> _WaitingRequests = new List<WWWRequest>();
    
    /// <summary>
    /// 同时下载数量
    /// </summary>
    private int _DownloadThreadCount = 3;
    
    /// <summary>
    /// 重试下载次数
    /// </summary>
    private int _DownloadRetryTime = 3;
    
    /// <summary>
    /// 位于下载中的列表信息
    /// </summary>
    XDictionary<string, WWWRequest> _ProcessingRequest = new XDictionary<string, WWWRequest>();
    
    /// <summary>
    /// 下载完成的列表信息
    /// </summary>
    XDictionary<string, WWWRequest> _SucceedRequest = new XDictionary<string, WWWRequest>();
    
    /// <summary>
    /// 下载失败的列表信息
    /// </summary>
    XDictionary<string, WWWRequest> _FailedRequest = new XDictionary<string, WWWRequest>();
    
    /// <summary>
    /// 下载完成的URL
    /// </summary>
    List<string> _FinishedWWW = new List<string>();
    
    /// <summary>
    /// 下载失败的URL
    /// </summary>
    List<string> _FailedWWW = new List<string>();

    /// <summary>
    /// 是否使用本地打包的AssetBundle
    /// </summary>
    private bool _UseStreamingAssetBundle = true;

    /// <summary>
    /// 本地包地址
    /// http://localhost/Resources/IOS/AssetBundle/ (以IOS平台为例)
    /// </summary>
    private string _StreamingAssetBundleURL = string.Empty;

    /// <summary>
    /// 线上包地址
    /// </summary>
    private string _ServerDownloadingURL = string.Empty;

    /// <summary>
    /// 远端 Bundles Manifest文件中的Config (暂时没有用）
    /// </summary>
    private string[] _ActiveVariants = new string[0];

    /// <summary>
    /// 已经缓存的文件
    /// </summary>
    private Dictionary<string, byte[]> _DownloadedAssetBundle = new Dictionary<string, byte[]>();
    
    public bool ConfigLoaded
    {
        get
        {
            if (_UseStreamingAssetBundle)
            {
                // Uses Unity's object truth test, so each manifest must be assigned and not
                // destroyed. With StreamingAssets both are needed because IsBundleInStreamingAsset
                // reads both.
                return _LocalManifest && _ServerManifest;
            }
            else
            {
                return _ServerManifest;
            }
        }
    }

    public bool UseStreamingAssetBundle
    {
        get { return _UseStreamingAssetBundle; }
        set { _UseStreamingAssetBundle = value; }
    }

    public string StreamingAssetBundleURL
    {
        get { return _StreamingAssetBundleURL; }
    }

    public string ServerDownloadingURL { get { return _ServerDownloadingURL; } }

    public string[] ActiveVariants
    {
        get { return _ActiveVariants; }
        set { _ActiveVariants = value; }
    }

    public void SetServerAssetBundleURL(string absolutePath)
    {
        _ServerDownloadingURL = absolutePath + AssetBundleUtility.GetPlatformName() + "/";
    }

    public void SetStreamingAssetBundleURL(string absolutePath)
    {
        _StreamingAssetBundleURL = absolutePath + AssetBundleUtility.GetPlatformName() + "/";
    }

    /// <summary>
    /// 设置开发用的服务器地址
    /// </summary>
    public void SetDevelopmentAssetBundleServer()
    {
        // Reads the server root from a text asset named AssetBundleServerURL in Resources. A
        // missing or blank asset leaves the current server URL unchanged.
        TextAsset urlFileRef = Resources.Load("AssetBundleServerURL") as TextAsset;
        string serverIP = urlFileRef != null ? urlFileRef.text.Trim() : null;

        if (string.IsNullOrEmpty(serverIP))
        {
            return;
        }

        SetServerAssetBundleURL(serverIP);
    }

    bool IsBundleInStreamingAsset(string bundleName)
    {
        if (!_UseStreamingAssetBundle)
            return false;

        // Reads both manifests; every caller in this class reaches this only after ConfigLoaded is
        // true.
        var localHash = _LocalManifest.GetAssetBundleHash(bundleName);
        var serverHash = _ServerManifest.GetAssetBundleHash(bundleName);

        var filePath = _StreamingAssetBundleURL + bundleName;
        System.Uri u = new System.Uri(filePath);
 
        bool exists = System.IO.File.Exists (u.AbsolutePath);
        // A local copy is used only when the file exists and its hash equals the server's, so an
        // outdated StreamingAssets bundle is downloaded instead.
        return exists && localHash == serverHash;
    }
    
    public void StartDownload(string bundleName, bool cacheBundle = true)
    {
        WWWRequest request = new WWWRequest();
        request.bundleName = bundleName;
        request.url = _ServerDownloadingURL + bundleName;
        request.cacheBundle = cacheBundle;
        // Before the manifests load, the request is parked without hash or source, which Start
        // fills in on replay; each URL is parked only once.
        if (!ConfigLoaded)
        {
            if (!IsInBeforeInitList(request.url))
            {
                _BeforeInitRequests.Add(request);
            }
        }
        else
        {
            request.hash = _ServerManifest.GetAssetBundleHash(bundleName);
            request.fromLocal = IsBundleInStreamingAsset(bundleName); 
            Download(request);
        }
    }
    
    /// <summary>
    /// Coroutine form of StartDownload. It waits for the manifests instead of parking, then yields
    /// until the URL leaves both the waiting and in-flight lists. It ends on failure as well as
    /// success, and at once if Download skipped the request.
    /// </summary>
    public IEnumerator WaitDownload(string bundleName, bool cacheBundle = true)
    {
        while(!ConfigLoaded)
            yield return null;

        WWWRequest request = new WWWRequest();
        request.bundleName = bundleName;
        request.url = _ServerDownloadingURL + bundleName;
        request.hash = _ServerManifest.GetAssetBundleHash(bundleName);
        request.fromLocal = IsBundleInStreamingAsset(bundleName);
        request.cacheBundle = cacheBundle;
        
        Download(request);

        while (IsDownloadingUrl(request.url))
        {
            yield return null;
        }
    }
    
    /// <summary>
    /// 尝试停止下载对应的资源包
    /// </summary>
    /// <param name="bundleName">Bundle名称</param>
    public void StopDownload(string bundleName)
    {
        // Only touches parked, queued and in-flight work; a finished request stays in the
        // succeeded or failed set until DisposeWWW.
        if (!ConfigLoaded)
        {
            _BeforeInitRequests.RemoveAll(x => x.bundleName == bundleName);
        }
        else
        {
            string url = _ServerDownloadingURL + bundleName;

            _WaitingRequests.RemoveAll(x => x.bundleName == bundleName);

            if (_ProcessingRequest.ContainsKey(url))
            {
                _ProcessingRequest[url].www.Dispose();
                _ProcessingRequest.Remove(url);
            }
        }
    }
    
    /// <summary>
    /// 停止全部下载
    /// </summary>
    public void StopAll()
    {
        _BeforeInitRequests.Clear();
        
        _WaitingRequests.Clear();
        
        // Entries are reached by index through GetList() and cleared only after the loop, so the
        // count stays fixed while iterating.
        for (int i = 0, imax = _ProcessingRequest.Count; i < imax; i++)
        {
            var request = _ProcessingRequest.GetList()[i].Value;
            request.www.Dispose();
        }
        
        _ProcessingRequest.Clear();
    }
    
    /// <summary>
    /// 释放下载资源包的内存
    /// </summary>
    /// <param name="bundleName">Bundle名称</param>
    public void DisposeWWW(string bundleName)
    {
        // Stopping first removes any queued or in-flight copy, so nothing re-enters the succeeded
        // set after this disposal.
        StopDownload(bundleName);

        string url = _ServerDownloadingURL + bundleName;

        if (_SucceedRequest.ContainsKey(url))
        {
            _SucceedRequest[url].www.Dispose();
            _SucceedRequest.Remove(url);
        }

        if (_FailedRequest.ContainsKey(url))
        {
            _FailedRequest[url].www.Dispose();
            _FailedRequest.Remove(url);
        }
    }

    /// <summary>
    /// 释放全部下载资源包的内存
    /// </summary>
    public void DisposeAll()
    {
        // Before the manifests load, only parked requests exist, because Update and Download do
        // nothing until then.
        if (!ConfigLoaded)
        {
            _BeforeInitRequests.Clear();
        }
        else
        {
            _WaitingRequests.Clear();

            for (int i = 0, imax = _ProcessingRequest.Count; i < imax; i++)
            {
                var request = _ProcessingRequest.GetList()[i].Value;
                request.www.Dispose();
            }
            _ProcessingRequest.Clear();

            for (int i = 0, imax = _SucceedRequest.Count; i < imax; i++)
            {
                var request = _SucceedRequest.GetList()[i].Value;
                request.www.Dispose();
            }
            _SucceedRequest.Clear();


            for (int i = 0, imax = _FailedRequest.Count; i < imax; i++)
            {
                var request = _FailedRequest.GetList()[i].Value;
                request.www.Dispose();
            }
            _FailedRequest.Clear();
        }
    }

    public bool IsUrlRequested(string url)
    {
        // Returns false while the manifests load, even for parked requests.
        if (!ConfigLoaded)
        {
            return false;
        }

        bool result = IsInWaitingList(url) ||
            _ProcessingRequest.ContainsKey(url) ||
            _SucceedRequest.ContainsKey(url) ||
            _FailedRequest.ContainsKey(url);

        return result;
    }

	/// <summary>
	/// 判断某个资源是否已经完全缓存
	/// </summary>
    public bool IsBundleCached(string bundleName)
    {
        if (!ConfigLoaded)
        {
            return false;
        }
        
        string url = _ServerDownloadingURL + bundleName;
        var hash = _ServerManifest.GetAssetBundleHash(bundleName);

        // Checks Unity's cache for the server URL paired with the server manifest's hash.
        return Caching.IsVersionCached(url, hash);
    }
    
    /// <summary>
    /// 查找资源包，必须该资源已下载完毕
    /// </summary>
    /// <param name="bundleName">Bundle名称</param>
    /// <returns>请求对象</returns>
    public WWWRequest GetWWW(string bundleName)
    {
        if (!ConfigLoaded)
        {
            return null;
        }

        string url = _ServerDownloadingURL + bundleName;

        // Only requests with cacheBundle true reach the succeeded set; the others' bytes are read
        // with GetAssetBundleBytes.
        if (_SucceedRequest.ContainsKey(url))
        {
            return _SucceedRequest[url];
        }

        return null;
    }
  
    /// <summary>
    /// 获得成功下载的请求列表
    /// </summary>
    public WWWRequest[] GetSucceedWWWs()
    {
        var tmp = new List<WWWRequest>();
        for (int i = 0, imax = _SucceedRequest.Count; i < imax; i++)
        {
            var request = _SucceedRequest.GetList()[i].Value;
            tmp.Add(request);
        }

        return tmp.ToArray();
    }

	/// <summary>
	/// 判断是否还有未下载完毕的
	/// </summary>
    public bool IsAnyDownloading()
    {
        return _ProcessingRequest.Count != 0 || _WaitingRequests.Count != 0;
    }

	/// <summary>
	/// 获取某个资源的依赖列表
	/// </summary>
    public string[] GetDependencies(string bundleName)
    {
        if (!ConfigLoaded)
        {
            return null;
        }
        
        return _ServerManifest.GetAllDependencies(bundleName);
    }

	/// <summary>
	/// 获取某个资源的内存流
	/// </summary>
    public byte[] GetAssetBundleBytes(string bundleName)
    {
        byte[] bytes = null;
        // Returns null for a name never downloaded or already freed.
        _DownloadedAssetBundle.TryGetValue(bundleName, out bytes);
        return bytes;
    }

    /// <summary>
    /// 释放AssetBundle的内存流
    /// </summary>
    public void FreeAssetBundleBytes(string bundleName)
    {
        if (_DownloadedAssetBundle.ContainsKey(bundleName))
        {
            _DownloadedAssetBundle[bundleName] = null;
            _DownloadedAssetBundle.Remove(bundleName);
        }
    }

	/// <summary>
	/// 判断某个资源是否位于等待下载列表
	/// </summary>
    private bool IsDownloadingUrl(string url)
    {
        // A URL counts as downloading while it is queued or in flight; WaitDownload polls this
        // each frame.
        for (int i = 0, imax = _WaitingRequests.Count; i < imax; i++)
        {
            if (_WaitingRequests[i].url == url)
                return true;
        }

        return _ProcessingRequest.ContainsKey(url);
    }
    
    /// <summary>
    /// 判断某个资源是否在Manifest列表之中
    /// </summary>
    private bool IsBundleNameExist(string bundleName)
    {
        // Scans the full manifest list on each call, so cost grows with the bundle count.
        var allAssets = _ServerManifest.GetAllAssetBundles();
        for (int i = 0; i < allAssets.Length; i++)
        {
            if (bundleName == allAssets[i])
                return true;
        }

        return false;
    }

    /// <summary>
    /// 添加/替换下载资源包的请求
    /// 该方法将排队下载所有依赖资源包
    /// </summary>
    private void Download(WWWRequest request)
    {
        // A request is skipped when it is in flight, already succeeded, already loaded by
        // AssetBundleLoadManager, or absent from the server manifest. A URL in the failed set is
        // not excluded, so asking again queues it anew.
        if (!_ProcessingRequest.ContainsKey(request.url) && !_SucceedRequest.ContainsKey(request.url) &&
            !AssetBundleLoadManager.Instance.GetLoadedAssetBundle(request.bundleName) &&
            IsBundleNameExist(request.bundleName))
        {
            // GetAllDependencies returns direct and indirect dependencies, so each one is queued
            // here without recursion.
            string[] dependencies = _ServerManifest.GetAllDependencies(request.bundleName);

            for (int i = 0; i < dependencies.Length; i++)
            {
                var dependenceUrl = _ServerDownloadingURL + dependencies[i];
                if (!_ProcessingRequest.ContainsKey(dependenceUrl) && !_SucceedRequest.ContainsKey(dependenceUrl)
                    && !AssetBundleLoadManager.Instance.GetLoadedAssetBundle(dependencies[i]))
                {
                    var dependenceRequest = new WWWRequest();
                    dependenceRequest.bundleName = dependencies[i];
                    dependenceRequest.url = dependenceUrl;
                    dependenceRequest.hash = _ServerManifest.GetAssetBundleHash(dependenceRequest.bundleName);
                    dependenceRequest.fromLocal = IsBundleInStreamingAsset(dependenceRequest.bundleName);

                    // Dependencies enter the waiting list ahead of the bundle. With three
                    // downloads at once, the bundle may still finish before them.
                    AddRequestToWaitingList(dependenceRequest);
                }
            }

            AddRequestToWaitingList(request);
        }
    }

	/// <summary>
	/// 判断文件是否位于小manifest文件的等待列表中
	/// </summary>
    private bool IsInBeforeInitList(string url)
    {
        for (int i = 0, imax = _BeforeInitRequests.Count; i < imax; i++)
        {
            if (_BeforeInitRequests[i].url == url) 
                return true;
        }
        return false;
    }

	/// <summary>
	/// 判断文件是否在等待下载的列表中
	/// </summary>
    private bool IsInWaitingList(string url)
    {
        for (int i = 0, imax = _WaitingRequests.Count; i < imax; i++)
        {
            if (_WaitingRequests[i].url == url)
                return true;
        }

        return false;
    }

	/// <summary>
	/// 将资源加入等待下载的列表中
	/// </summary>
    private void AddRequestToWaitingList(WWWRequest request)
    {
        if (!IsInWaitingList(request.url))
        {
            _WaitingRequests.Add(request);
        }
    }
    
    /// <summary>
    /// 读取配置文件
    /// </summary>
    /// <returns>协程</returns>
    IEnumerator Start()
    {
        //局部包
        if (_UseStreamingAssetBundle)
        {
            // The manifest bundle carries the platform name, so the path repeats it:
            // "{platform}/{platform}".
            string localPath = _StreamingAssetBundleURL + AssetBundleUtility.GetPlatformName();
            WWW localWWW = new WWW(localPath);

            yield return localWWW;

            // The manifest asset inside that bundle is named AssetBundleManifest.
            AssetBundleRequest localRequest = localWWW.assetBundle.LoadAssetAsync<AssetBundleManifest>("AssetBundleManifest");
            
            yield return localRequest;

            _LocalManifest = localRequest.asset as AssetBundleManifest;

            // Unload(false) frees the bundle but leaves the loaded manifest object usable.
            localWWW.assetBundle.Unload(false);
            localWWW.Dispose();
        }
        
        //线上资源的配置文件
        {
            string serverPath = _ServerDownloadingURL + AssetBundleUtility.GetPlatformName();

            //下载资源的配置文件
            WWW www = new WWW(serverPath);

            yield return www;

            // Retries with no delay or limit until a bundle arrives, so the manager stays
            // unconfigured while the server is unreachable.
            while (!string.IsNullOrEmpty(www.error) || www.assetBundle == null)
            {
                Debug.LogWarning("Server manifest download failed: " + www.error);
                www.Dispose();
                www = new WWW(serverPath);
                yield return www;
            }

            //load the content as asset bundle.
            AssetBundleRequest loadAssetBundle = www.assetBundle.LoadAssetAsync<AssetBundleManifest>("AssetBundleManifest");

            yield return loadAssetBundle;
         
            // Assigning the server manifest, after the local one when StreamingAssets are used,
            // makes ConfigLoaded true, so Update starts working from the next frame.
            _ServerManifest = loadAssetBundle.asset as AssetBundleManifest;

            //release the memory of AssetBundle itself.
            www.assetBundle.Unload(false);
            www.Dispose();

            //添加在小Manifest中的资源
            //将Manifest的列表添加进来
            for (int i = 0, imax = _BeforeInitRequests.Count; i < imax; i++)
            {
                WWWRequest request = _BeforeInitRequests[i];
                request.hash = _ServerManifest.GetAssetBundleHash(request.bundleName);
                request.fromLocal = IsBundleInStreamingAsset(request.bundleName);
                Download(request);
            }
        }   
    }

	/// <summary>
	/// 判断某个包是否已经下完了
	/// </summary>
    private bool IsDependenciesReady(string bundleName)
    {
        // A bundle counts as ready only when every dependency is in the succeeded set, so a
        // dependency downloaded with cacheBundle false never counts.
        var dependencies = _ServerManifest.GetAllDependencies(bundleName);
        for (int i = 0; i < dependencies.Length; i++)
        {
            string dependenceUrl = _ServerDownloadingURL + dependencies[i];
            if (!_SucceedRequest.ContainsKey(dependenceUrl))
            {
                return false;
            }
        }

        return true;
    }

	/// <summary>
	/// AssetBundle下载器的main loop
	/// </summary>
    void Update()
    {
        // Nothing runs until the manifests are loaded, so parked requests wait for Start.
        if (!ConfigLoaded)
            return;

        //1. 查看下载列表状态
        _FinishedWWW.Clear();

        _FailedWWW.Clear();

        {
            // Results are first collected by URL, because removing from _ProcessingRequest while
            // indexing it would shift the entries.
            for (int i = 0, imax = _ProcessingRequest.Count; i < imax; i++)
            {
                WWWRequest request = _ProcessingRequest.GetList()[i].Value;
                if (request.www.error != null)
                {
                    // triedTimes counts attempts, so with a limit of 3 the first attempt and three
                    // retries run. It retries after attempts 1, 2 and 3, and fails when the fourth
                    // attempt also errors.
                    if (request.triedTimes - 1 < _DownloadRetryTime)
                    {
                        request.CreateWWW();
                    }
                    else
                    {
                        _FailedWWW.Add(request.url);
                        continue;
                    }
                }
                else if (request.www.isDone)
                {
                    _FinishedWWW.Add(request.url);
                    continue;
                }
            }

            for (int i = 0; i < _FinishedWWW.Count; i++)
            {
                WWWRequest request = _ProcessingRequest[_FinishedWWW[i]];
                if (request.cacheBundle)
                {
                    _SucceedRequest.Add(_FinishedWWW[i], request);
                }
                else
                {
                    // The bytes are copied into a fresh array before Dispose, and the request is
                    // then kept in no set.
                    byte[] bytes = new byte[request.www.bytes.Length];
                    request.www.bytes.CopyTo(bytes, 0);
                    _DownloadedAssetBundle[request.bundleName] = bytes;
                    request.www.Dispose();
                }
                _ProcessingRequest.Remove(_FinishedWWW[i]);
            }

            for (int i = 0; i < _FailedWWW.Count; i++)
            {
                // A URL already marked failed keeps its first entry; non-cached failures are only
                // disposed.
                if (!_FailedRequest.ContainsKey(_FailedWWW[i]))
                {
                    if (_ProcessingRequest[_FailedWWW[i]].cacheBundle)
                    {
                        _FailedRequest.Add(_FailedWWW[i], _ProcessingRequest[_FailedWWW[i]]);
                    }
                    else
                    {
                        _ProcessingRequest[_FailedWWW[i]].www.Dispose();
                    }
                }
                _ProcessingRequest.Remove(_FailedWWW[i]);
            }
        }

        //2. 添加新的请求
        {
            int index = 0;

            // Starts queued requests until three are in flight or the scan reaches the end of the
            // waiting list; CreateWWW counts the first attempt.
            while (_ProcessingRequest.Count < _DownloadThreadCount && index < _WaitingRequests.Count)
            {
                WWWRequest request = _WaitingRequests[index++];
                _WaitingRequests.Remove(request);
                request.CreateWWW();
                _ProcessingRequest.Add(request.url, request);
            }
        }
    }
}
}
