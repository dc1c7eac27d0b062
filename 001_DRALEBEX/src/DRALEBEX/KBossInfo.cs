/*
 * Holds two pieces of boss state: the current K_E_BOSS_STATUS, which can only be written through
 * SetBossCurStatus, and a public turn-angle percent.
 */
namespace DRALEBEX
{
		public class KBossInfo : KProperty
		{
				/// <summary>
				/// 当前角度需要转向多少
				/// </summary>
                public LFixed ChangeAnglePercent;

				/// <summary>
				/// 当前BossStatus状态
				/// </summary>
				public K_E_BOSS_STATUS BossCurStatus {get; private set; }

	    	public void SetBossCurStatus(K_E_BOSS_STATUS status)
	    	{
			    BossCurStatus = status;
		    }

		    public void SetChangeAnglePercent(LFixed val)
		    {
		    	ChangeAnglePercent = val;
		    }		    
		}
}
