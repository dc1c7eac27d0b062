using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Loads resources by path through the engine's Resources and keeps one ResLoader a path, so
	/// a second load of the same path reuses the first.
	/// </summary>
	public class ResManager : SimpleSingleton<ResManager>
	{
		private Dictionary<string, ResLoader> mLoaders = new Dictionary<string, ResLoader>();
		private Dictionary<string, ResLoader> mShowHeroLoaders = new Dictionary<string, ResLoader>();

		/// <summary>
		/// Loads path; a path that holds nothing gives a loader whose mMainAsset is null. With
		/// keep set the resource stays through Purge.
		/// </summary>
		public ResLoader Load(string path, bool keep = false)
		{
			return Load(mLoaders, path, keep);
		}

		public ResLoader LoadFromResource(string path)
		{
			ResLoader loader = Load(mLoaders, path, false);
			return loader.mMainAsset == null ? null : loader;
		}

		/// <summary>
		/// The hero models of the show scene, kept apart so PurgeShowHeroRes drops only them.
		/// </summary>
		public ResLoader LoadShowHero(string path)
		{
			return Load(mShowHeroLoaders, path, false);
		}

		public ResLoader LoadShowHeroResourcesAsync(string path, bool keep)
		{
			ResLoader loader;
			if (!mShowHeroLoaders.TryGetValue(path, out loader))
			{
				loader = new ResLoader(path);
				mShowHeroLoaders.Add(path, loader);
			}
			if (keep)
			{
				loader.DisposeFalse();
			}
			if (loader.mResourceRequest == null)
			{
				// The engine stand-in loads at once, so the request is done when it is made.
				ResLoader.ResRequest request = new ResLoader.ResRequest();
				request.asset = Resources.Load(path);
				request.isDone = true;
				loader.mResourceRequest = request;
			}
			return loader;
		}

		public void RemoveRes(string path)
		{
			ResLoader loader;
			if (path != null && mLoaders.TryGetValue(path, out loader))
			{
				loader.Unload();
				mLoaders.Remove(path);
			}
		}

		/// <summary>
		/// Drops every loaded resource that is neither kept nor retained.
		/// </summary>
		public static void Purge()
		{
			Instance.PurgeLoaders(Instance.mLoaders);
		}

		public static void PurgeShowHeroRes()
		{
			Instance.PurgeLoaders(Instance.mShowHeroLoaders);
		}

		private ResLoader Load(Dictionary<string, ResLoader> loaders, string path, bool keep)
		{
			ResLoader loader;
			if (!loaders.TryGetValue(path, out loader))
			{
				loader = new ResLoader(path);
				loaders.Add(path, loader);
			}
			if (keep)
			{
				loader.DisposeFalse();
			}
			if (loader.mMainAsset == null)
			{
				loader.mMainAsset = Resources.Load(path);
			}
			return loader;
		}

		private void PurgeLoaders(Dictionary<string, ResLoader> loaders)
		{
			List<string> removes = new List<string>();
			foreach (KeyValuePair<string, ResLoader> pair in loaders)
			{
				if (!pair.Value.mDontDispose && !pair.Value.IsRetained)
				{
					pair.Value.Unload();
					removes.Add(pair.Key);
				}
			}
			for (int i = 0; i < removes.Count; i++)
			{
				loaders.Remove(removes[i]);
			}
		}
	}
}
