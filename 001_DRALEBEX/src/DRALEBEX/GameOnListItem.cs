/*
 * Holds an id string and a button transform for one entry of a list, with no behaviour of its own.
 */
using dataconfig;
using UnityEngine;
using UnityEngine.UI;
using proto;

/// <summary>
/// 游戏速配列表item脚本
/// </summary>
namespace DRALEBEX
{
    public class GameOnListItem : MonoBehaviour
    {
        public string mID = string.Empty;
        public Transform buttonTransform;
    }
}
