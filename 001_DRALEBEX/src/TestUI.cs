/*
 * Holding J loads the login panel prefab from Resources and parents it here once; holding K
 * destroys it, drops both references, unloads unused assets and forces a garbage collection.
 */
using UnityEngine;

public class TestUI : MonoBehaviour
{
	const string PATH = "UI/UIPanel/Login/Prefab/PanelLogin";

	GameObject mObj = null;
	Object mAssets = null;

	void Update()
	{
		if (Input.GetKey(KeyCode.J) && mObj == null)
		{
			mAssets = Resources.Load(PATH);
			mObj = Instantiate(mAssets) as GameObject;
			mObj.transform.SetParent(this.transform);

			mObj.transform.localScale = Vector3.one;
			mObj.transform.localPosition = Vector3.zero;
		}
		if (Input.GetKey(KeyCode.K) && mObj != null)
		{
			DestroyImmediate(mObj);
			mObj = null;
			mAssets = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}
}
