using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// One loaded resource: its main asset, the request of an asynchronous load, and the owners
	/// that keep it loaded.
	/// </summary>
	public class ResLoader
	{
		public string mPath;
		public Object mMainAsset;
		public ResRequest mResourceRequest;

		/// <summary>
		/// When set, Purge leaves the resource loaded.
		/// </summary>
		public bool mDontDispose;
		private List<object> mOwners = new List<object>();
		private Object[] mAll;

		/// <summary>
		/// An asynchronous load: done once asset is there.
		/// </summary>
		public class ResRequest
		{
			public bool isDone;
			public Object asset;
		}

		public ResLoader(string path)
		{
			mPath = path;
		}

		/// <summary>
		/// The assets at the path: the main asset and the path's sprite (an atlas's sprites are
		/// found among them by name).
		/// </summary>
		public Object[] LoadAll()
		{
			if (mAll == null)
			{
				List<Object> all = new List<Object>();
				if (mMainAsset != null)
				{
					all.Add(mMainAsset);
				}
				Sprite sprite = Resources.Load<Sprite>(mPath);
				if (sprite != null && sprite != mMainAsset)
				{
					all.Add(sprite);
				}
				mAll = all.ToArray();
			}
			return mAll;
		}

		public void Retain(object owner)
		{
			if (owner != null && !mOwners.Contains(owner))
			{
				mOwners.Add(owner);
			}
		}

		public void Release(object owner)
		{
			mOwners.Remove(owner);
		}

		public bool IsRetained
		{
			get { return mOwners.Count > 0; }
		}

		public void DisposeFalse()
		{
			mDontDispose = true;
		}

		public void Unload()
		{
			mMainAsset = null;
			mAll = null;
			mResourceRequest = null;
			mOwners.Clear();
		}
	}
}
