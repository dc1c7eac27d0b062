/*
 * Ordered list of one skill slot's actions, with the owning skill info as Context and an optional
 * change callback.
 */
using System;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class KSkillActionList : List<KBaseSkillAction>
    {
        public Action<KSkillActionList> mHandler
        {
            get;
            set;
        }
        public KSkillInfo Context
        {
            get;
            set;
        }
        /// <summary>
        /// Resets to the first action only. Index 0 is activated with a null command, every other
        /// action is deactivated, and the handler then gets the updated list.
        /// </summary>
        public void ResetActiveState()
        {
            for( int i = 0; i < Count; i++ )
            {
                KBaseSkillAction action = this[i];
                if( i == 0 )
                {
                    action.Active = true;
                    action.OnActive( null );
                }
                else
                {
                    action.Active = false;
                    action.OnDeactive();
                }
            }
            if( mHandler != null ) { mHandler( this ); }
        }
    }
}
