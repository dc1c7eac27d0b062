// Stand-in for FXMaker's NcCurveAnimation: an effect animation that plays for its delay plus duration, then ends (and destroys its object when set to).
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
	public bool m_bAutoDestruct = true;

	float mDelayTime = 0f;
	float mDurationTime = 1f;
	float mStartTime = -1f;

	void Start()
	{
		if (mStartTime < 0f)
			ResetAnimation();
	}

	void Update()
	{
		if (m_bAutoDestruct && IsEndAnimation())
			Destroy(gameObject);
	}

	/// <summary>
	/// Plays the animation again from its start.
	/// </summary>
	public void ResetAnimation()
	{
		mStartTime = Time.time;
	}

	public bool IsEndAnimation()
	{
		return mStartTime >= 0f && Time.time - mStartTime >= mDelayTime + mDurationTime;
	}
}
