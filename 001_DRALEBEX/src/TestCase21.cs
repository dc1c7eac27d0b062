/*
 * Lists every .prefab under Assets/Resources/Character_Show, including subfolders, and shows one
 * button per model in a scroll view. A click destroys the previous instance, loads the chosen
 * prefab from Resources, places it at z -7.2 turned 180 degrees and adds TestCase22 to drive its
 * effects.
 */
using UnityEngine;
using System.Collections.Generic;
using DRALEBEX;
using System.IO;

public class TestCase21 : MonoBehaviour
{
    private const string PREFIX = @"Assets/Resources/Character_Show";
    private GameObject currentObj;

    private Vector2 mScrollPostion;
    private List<string> model = new List<string>();
    // Use this for initialization
    void Start()
    {
        GetAllEffectName(PREFIX);
    }

    void GetAllEffectName(string source)
    {
        DirectoryInfo fileDirector = new DirectoryInfo(source);
        FileSystemInfo[] fileInfomations = fileDirector.GetFileSystemInfos();
        
        for (int i = 0, max = fileInfomations.Length; i < max; ++i)
        {
            if (fileInfomations[i] is DirectoryInfo)
            {
                this.GetAllEffectName(fileInfomations[i].FullName);
                continue;
            }
            else if (fileInfomations[i].Name.EndsWith(".prefab"))
            {
                // Resources.Load needs a path relative to a Resources folder, with forward slashes
                // and no extension. The two Replace calls produce that from the piece StringFrom
                // returns.
                string path = StringExt.StringFrom(fileInfomations[i].FullName, "Character_Show");
                path = path.Replace("\\","/");
                path = path.Replace(".prefab", string.Empty);
                this.model.Add(path);
            }
        }
    }

    void OnGUI()
    {
        mScrollPostion = GUILayout.BeginScrollView(mScrollPostion);
        foreach (string v in this.model)
        {
            // The label drops both folders and extension. Two models with the same file name in
            // different folders therefore show the same label, yet each loads its own path.
            if (GUILayout.Button(Path.GetFileNameWithoutExtension(v)))
            {
                if (this.currentObj != null)
                {
                    Destroy(this.currentObj);
                }
                Object o = Resources.Load(v);
                this.currentObj = Instantiate(o) as GameObject;
                this.currentObj.SetActive(true);
                this.currentObj.transform.localPosition = new Vector3(0, 0, -7.2f);
                this.currentObj.transform.eulerAngles = new Vector3(0, 180, 0);
                this.currentObj.AddComponent<TestCase22>();
            }
        }
        GUILayout.EndScrollView();
    }
}
