// Stand-in of the Unity engine: RectTransform (anchors, pivot, size; the rect follows the parent's rect).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public delegate void ReapplyDrivenProperties(RectTransform driven);

		public static event ReapplyDrivenProperties reapplyDrivenProperties;

		public enum Edge
		{
			Left = 0,
			Right = 1,
			Top = 2,
			Bottom = 3
		}

		public enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		Vector2 mAnchorMin = new Vector2(0.5f, 0.5f);
		Vector2 mAnchorMax = new Vector2(0.5f, 0.5f);
		Vector2 mAnchoredPosition = Vector2.zero;
		Vector2 mSizeDelta = new Vector2(100f, 100f);
		Vector2 mPivot = new Vector2(0.5f, 0.5f);
		float mZ;

		internal RectTransform() { }

		public Vector2 anchorMin { get { return mAnchorMin; } set { mAnchorMin = value; } }
		public Vector2 anchorMax { get { return mAnchorMax; } set { mAnchorMax = value; } }
		public Vector2 anchoredPosition { get { return mAnchoredPosition; } set { mAnchoredPosition = value; } }
		public Vector2 sizeDelta { get { return mSizeDelta; } set { mSizeDelta = value; } }
		public Vector2 pivot { get { return mPivot; } set { mPivot = value; } }

		public Vector3 anchoredPosition3D
		{
			get { return new Vector3(mAnchoredPosition.x, mAnchoredPosition.y, mZ); }
			set { mAnchoredPosition = new Vector2(value.x, value.y); mZ = value.z; }
		}

		// The parent's rect, or the screen for a root.
		Rect ParentRect
		{
			get
			{
				RectTransform p = mParent as RectTransform;
				if ((object)p != null) return p.rect;
				if ((object)mParent != null) return new Rect(0f, 0f, 0f, 0f);
				return new Rect(-Screen.width * 0.5f, -Screen.height * 0.5f, Screen.width, Screen.height);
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
				Vector2 offset = value - (mAnchoredPosition - Vector2.Scale(mSizeDelta, mPivot));
				mSizeDelta -= offset;
				mAnchoredPosition += Vector2.Scale(offset, Vector2.one - mPivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return mAnchoredPosition + Vector2.Scale(mSizeDelta, Vector2.one - mPivot); }
			set
			{
				Vector2 offset = value - (mAnchoredPosition + Vector2.Scale(mSizeDelta, Vector2.one - mPivot));
				mSizeDelta += offset;
				mAnchoredPosition += Vector2.Scale(offset, mPivot);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			int i = (int)axis;
			Vector2 s = mSizeDelta;
			s[i] = size - ParentRect.size[i] * (mAnchorMax[i] - mAnchorMin[i]);
			mSizeDelta = s;
		}

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			int axis = (edge == Edge.Top || edge == Edge.Bottom) ? 1 : 0;
			bool end = edge == Edge.Top || edge == Edge.Right;
			float anchor = end ? 1f : 0f;
			Vector2 v = mAnchorMin; v[axis] = anchor; mAnchorMin = v;
			v = mAnchorMax; v[axis] = anchor; mAnchorMax = v;
			v = mSizeDelta; v[axis] = size; mSizeDelta = v;
			v = mAnchoredPosition;
			v[axis] = end ? -inset - size * (1f - mPivot[axis]) : inset + size * mPivot[axis];
			mAnchoredPosition = v;
		}

		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			Rect r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
			fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
			fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
		}

		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}

		public void ForceUpdateRectTransforms()
		{
			if (reapplyDrivenProperties != null) reapplyDrivenProperties(this);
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
