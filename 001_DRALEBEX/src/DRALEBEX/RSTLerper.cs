/*
 * Each Update eases an entity's Unity transform toward its view model's position, scale and yaw
 * using a factor of 0.35, and FlushImmediately snaps all three at once. RotMode sets how yaw is
 * handled: 1 eases it, 2 copies it, and any other value, such as 3, leaves rotation alone.
 */
using UnityEngine;

namespace DRALEBEX
{
	public sealed class RSTLerper : VComponent
	{
		public const byte MODE_LERP_ANGLE = 1;
		
		public const byte MODE_SET_ANGLE = 2;
		
		public const byte MODE_IGNORE_ANGLE = 3;
		
		public byte RotMode;

		private Transform mTransform
		{
			get
			{
				return (Entity == null) ? null : Entity.mTransform;
			}
		}

		public override void Update(float t)
		{
			if (!mDisposed && Enabled && null != mTransform && Entity != null)
			{
				ViewEntityModel model = Entity.Model;
				if (model != null)
				{
					LerpNoAttach(model);
				}
			}
		}

		private void LerpNoAttach(ViewEntityModel data)
		{
			Transform transform = mTransform;
			Vector3 current = transform.position;
			Vector3 targetPosition = data.Position;
			MathX.Lerp(ref current, ref current, ref targetPosition, 0.35f);
			transform.position = current;
			Vector3 current2 = transform.localScale;
			Vector3 targetScale = data.Scale;
			MathX.Lerp(ref current2, ref current2, ref targetScale, 0.35f);
			transform.localScale = current2;
			switch (RotMode)
			{
			case 1:
				float angleY = transform.rotation.eulerAngles.y;
				// LerpAngle takes the shorter way round: from 350 toward 10 degrees with t 0.35 it
				// gives 357, not 234.
				angleY = Mathf.LerpAngle(angleY, data.AngleY, 0.35f);
				transform.rotation = Quaternion.Euler(0f, angleY, 0f);
				break;
			case 2:
				transform.rotation = Quaternion.Euler(0f, data.AngleY, 0f);
				break;
			}
		}

		public override void FlushImmediately()
		{
			if (!mDisposed && Enabled && null != mTransform && Entity != null)
			{
				ViewEntityModel model = Entity.Model;
				if (model != null)
				{
					Transform transform = mTransform;
					transform.position = model.Position;
					transform.localScale = model.Scale;
					transform.rotation = Quaternion.Euler(0f, model.AngleY, 0f);
				}
			}
		}

		public override void Release()
		{
			// Sets the mode back to easing before the base release, so a pooled instance starts in
			// mode 1.
			RotMode = 1;
			base.Release();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}
	}
}
