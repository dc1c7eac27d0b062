/*
 * Plain component holding buff fields set per GameObject; it has no behavior of its own.
 */
using UnityEngine;
namespace DRALEBEX
{
    public class BuffLogic : MonoBehaviour
    {
        public int instID;
        public float RefreshTime = 0.0f;
        public string BuffList = string.Empty;
        public bool NeedCheckHpFull = true;
    }
}
