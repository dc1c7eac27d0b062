/*
 * Plays and stops sounds for one view entity in response to audio events. Every started MAudio
 * goes into a list keyed by config id, so StopCurrent can stop all instances of that id. Type 4
 * plays a skill resource's configured audio, types 2 and 3 play the id directly, type 8 plays only
 * for the player, and any other type clears mAudioInfo. For the player, Update also rolls an idle
 * voice line every 15 seconds out of combat.
 */
using System;
using System.Collections.Generic;
using TBL;
using UnityEngine;
using X_SkillResConfig = TBL.X_SkillResConfig;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
	public class VAudioCtrl : VComponent
	{
		private float totalTime;

		private const float mDuringTime = 15f;

		private const int probability = 25;

		private int resId;

		private int audioId;

		private MAudio mAudioInfo;

		private XDictionary<int, XList<MAudio>> mAudioId2MAudio = new XDictionary<int, XList<MAudio>>();

		protected override void Init()
		{
			base.Init();
			resId = 0;
			audioId = 0;
			mAudioId2MAudio.Clear();
		}

		public override void OnEventRecv(EventData ed)
		{
			AudioData audioData = ed as AudioData;
			if (audioData.PlayOrStop)
			{
				Play(audioData.AudioID, audioData.AudioType);
			}
			else
			{
				StopCurrent(audioData.AudioID);
			}
		}

		public override void Reset()
		{
			base.Reset();
			if (mAudioId2MAudio.Count > 0)
			{
				// Each list is emptied before the map is cleared; this method does not stop the
				// sounds.
				XList<KeyValuePair<int, XList<MAudio>>> list = mAudioId2MAudio.GetList();
				for (int i = 0; i < list.Count; i++)
				{
					XList<MAudio> value = list[i].Value;
					value.Clear();
				}
			}
			mAudioId2MAudio.Clear();
			resId = 0;
			audioId = 0;
		}

		public override void Release()
		{
			// Only entity types 10 and 6 check this. The recorded skill sound stops when its
			// config has auto_stop 1 and a numeric audio field.
			if (Entity.EntityType == 10 || Entity.EntityType == 6)
			{
				string idStr = ((short)resId).IntToPath();
				string resKeyInSkillResConfig = EditorInfo.GetResKeyInSkillResConfig(idStr);
				X_SkillResConfig.Data.Values value = null;
				int result;
				if (X_SkillResConfig.Data.map.TryGetValue(resKeyInSkillResConfig, out value) && value.auto_stop == 1 && int.TryParse(value.audio, out result))
				{
					StopCurrent(audioId);
				}
			}
			base.Release();
			Cache.VAudioCtrlPool.Put(this);
		}

		protected override void OnDispose()
		{
			mAudioId2MAudio.Clear();
			base.OnDispose();
		}

		public void Play(int res, int type)
		{
			ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();
			switch (type)
			{
			case 4:
			{
				resId = res;
				string idStr = ((short)res).IntToPath();
				string resKeyInSkillResConfig = EditorInfo.GetResKeyInSkillResConfig(idStr);
				X_SkillResConfig.Data.Values value;
				if (X_SkillResConfig.Data.map.TryGetValue(resKeyInSkillResConfig, out value) && value.audio.Filled())
				{
					mAudioInfo = Play(int.Parse(value.audio), Entity.mTransform, Entity);
					if (mAudioInfo != null && mAudioInfo.Config != null)
					{
						audioId = mAudioInfo.Config.ID;
					}
				}
				break;
			}
			case 2:
			case 3:
				mAudioInfo = Play(res, Entity.mTransform, Entity);
				break;
			case 8:
				if (Entity.Model.IsPlayer())
				{
					mAudioInfo = Play(res, Entity.mTransform, Entity);
				}
				break;
			default:
				mAudioInfo = null;
				break;
			}
		}

		private MAudio Play(int audioId, Transform tf, ViewEntity entity)
		{
			MAudioManager instance = SimpleSingleton<MAudioManager>.Instance;
			mAudioInfo = instance.PlayAudioFilterId(audioId, Entity.mTransform, Entity);
			XList<MAudio> value;
			// Keyed by the played sound's config id when there is one, otherwise by the requested
			// id. A null result is still added to the list.
			int key = (mAudioInfo != null && mAudioInfo.Config != null) ? mAudioInfo.Config.ID : audioId;
			if (mAudioId2MAudio.TryGetValue(key, out value))
			{
				value.Add(mAudioInfo);
			}
			else
			{
				value = new XList<MAudio>();
				value.Add(mAudioInfo);
				mAudioId2MAudio.Add(key, value);
			}
			return mAudioInfo;
		}

		public void StopCurrent(int AudioId)
		{
			XList<MAudio> value;
			if (mAudioId2MAudio.TryGetValue(AudioId, out value))
			{
				for (int i = 0; i < value.Count; i++)
				{
					MAudio mAudio = value[i];
					// Entries with a different config id are skipped, so only exact matches stop.
					if (mAudio != null && mAudio.Config != null && mAudio.Config.ID == AudioId)
					{
						mAudio.Stop();
					}
				}
			}
		}

		public override void Update(float t)
		{
			base.Update(t);
			if (Entity != null && Entity.Model != null && Entity.Model.IsPlayer())
			{
				if (Entity.Model.IsFightStatus)
				{
					totalTime = 0f;
				}
				else
				{
					// Unscaled time keeps the idle timer running while time scale is changed;
					// combat resets it.
					totalTime += Time.unscaledDeltaTime;
					if (totalTime >= 15f)
					{
						totalTime = 0f;
						int skinId = Entity.Model.SkinId;
						X_Skin.Data.Values skinInfoById = UIGlobalFunction.Instance.GetSkinInfoById(skinId);
						// Integer Range excludes 101, so the roll is 0..100 and 0..25 passes: 26
						// of 101 values, about a 26 percent chance.
						int roll = UnityEngine.Random.Range(0, 101);
						if (roll > 25)
						{
							return;
						}
						if (skinInfoById != null)
						{
							Play(skinInfoById.idle_audio, 3);
						}
					}
				}
			}
		}
	}
}
