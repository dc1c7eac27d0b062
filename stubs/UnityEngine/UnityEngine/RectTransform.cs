// Stand-in of the Unity engine: RectTransform (anchors, pivot, size; the rect follows the parent's rect).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public delegate void ReapplyDrivenProperties(RectTransform driven);

		Vector2 mAnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 mAnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 mAnchoredPosition = Vector2.zero;
		Vector2 mSizeDelta = new Vector2(100f, 100f);
		Vector2 mPivot = new Vector2(0.5f, 0.5f);
		float mZ;

		internal RectTransform() { }

		public Vector2 anchorMin
		{
			get { return mAnchorMin; }
			set { Vector2 before = rect.size; mAnchorMin = value; SizeMayHaveChanged(before); }
		}

		public Vector2 anchorMax
		{
			get { return mAnchorMax; }
			set { Vector2 before = rect.size; mAnchorMax = value; SizeMayHaveChanged(before); }
		}

		public Vector2 sizeDelta
		{
			get { return mSizeDelta; }
			set { Vector2 before = rect.size; mSizeDelta = value; SizeMayHaveChanged(before); }
		}

		public Vector2 anchoredPosition { get { return mAnchoredPosition; } set { mAnchoredPosition = value; } }
		public Vector2 pivot { get { return mPivot; } set { mPivot = value; } }

		void SizeMayHaveChanged(Vector2 before)
		{
			if (rect.size != before) DimensionsChanged();
		}

		// OnRectTransformDimensionsChange to the scripts here, and to the children whose size follows this one's.
		void DimensionsChanged()
		{
			if ((object)mGameObject == null || !mGameObject.activeInHierarchy) return;
			EngineLoop.SendToAwake(mGameObject, "OnRectTransformDimensionsChange");
			foreach (Transform child in mChildren.ToArray())
			{
				RectTransform rt = child as RectTransform;
				if ((object)rt != null && rt.mAnchorMin != rt.mAnchorMax) rt.DimensionsChanged();
			}
		}

		internal override void OnParentChanged()
		{
			base.OnParentChanged();
			DimensionsChanged();
		}

		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(mAnchoredPosition.x, mAnchoredPosition.y, mZ); }
			set { mAnchoredPosition = new Vector2(value.x, value.y); mZ = value.z; }
		}

		// The parent's rect, or for a root the screen in pixels from its lower left corner (so a root canvas sits at
		// the screen's centre and world units on it are pixels, as on the engine's overlay canvas).
		Rect ParentRect
		{
			get
			{
				RectTransform p = mParent as RectTransform;
				if ((object)p != null) return p.rect;
				if ((object)mParent != null) return new Rect(0f, 0f, 0f, 0f);
				return new Rect(0f, 0f, Screen.width, Screen.height);
			}
		}

		Vector2 Size(Rect parentRect)
		{
			return mSizeDelta + Vector2.Scale(mAnchorMax - mAnchorMin, parentRect.size);
		}

		public Rect rect
		{
			get
			{
				Vector2 size = Size(ParentRect);
				return new Rect(-mPivot.x * size.x, -mPivot.y * size.y, size.x, size.y);
			}
		}

		Vector2 AnchorReference(Rect parentRect)
		{
			Vector2 a = mAnchorMin + Vector2.Scale(mAnchorMax - mAnchorMin, mPivot);
			return parentRect.min + Vector2.Scale(a, parentRect.size);
		}

		internal override Vector3 GetLocalPosition()
		{
			Vector2 p = AnchorReference(ParentRect) + mAnchoredPosition;
			return new Vector3(p.x, p.y, mZ);
		}

		internal override void SetLocalPosition(Vector3 v)
		{
			mAnchoredPosition = new Vector2(v.x, v.y) - AnchorReference(ParentRect);
			mZ = v.z;
		}

		public Vector2 offsetMin
		{
			get { return mAnchoredPosition - Vector2.Scale(mSizeDelta, mPivot); }
			set
			{
				Vector2 before = rect.size;
				Vector2 offset = value - (mAnchoredPosition - Vector2.Scale(mSizeDelta, mPivot));
				mSizeDelta -= offset;
				mAnchoredPosition += Vector2.Scale(offset, Vector2.one - mPivot);
				SizeMayHaveChanged(before);
			}
		}

		public Vector2 offsetMax
		{
			get { return mAnchoredPosition + Vector2.Scale(mSizeDelta, Vector2.one - mPivot); }
			set
			{
				Vector2 before = rect.size;
				Vector2 offset = value - (mAnchoredPosition + Vector2.Scale(mSizeDelta, Vector2.one - mPivot));
				mSizeDelta += offset;
				mAnchoredPosition += Vector2.Scale(offset, mPivot);
				SizeMayHaveChanged(before);
			}
		}

		internal override void CopyLayout(Transform other)
		{
			RectTransform o = other as RectTransform;
			if ((object)o == null) return;
			mAnchorMin = o.mAnchorMin;
			mAnchorMax = o.mAnchorMax;
			mAnchoredPosition = o.mAnchoredPosition;
			mSizeDelta = o.mSizeDelta;
			mPivot = o.mPivot;
			mZ = o.mZ;
		}
	}
}
