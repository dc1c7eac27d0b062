/*
 * Holds one Inspector-assigned GameObject reference and has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DRALEBEX
{
   public class Loading_txFollow: MonoBehaviour
    {
        public GameObject mLoadingTx;
    }

}
