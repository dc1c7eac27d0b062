/*
 * A component whose per-frame Update is empty, so it does no work.
 */
using UnityEngine;

namespace DRALEBEX
{
    /**
     * GM逻辑
     */
    public class GMLogic : MonoBehaviour {

        public void Update()
        {
        }
    }
}
