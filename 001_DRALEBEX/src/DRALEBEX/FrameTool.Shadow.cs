/*
 * Sets up planar-shadow materials on the renderers under this GameObject. Awake raises the sorting
 * order of each renderer that has a material whose name contains "shadow", and Start sets
 * _ShadowModelHeight on those materials. The static ReadConfig loads a light direction and colour
 * for the game and for the hall from a file in the persistent data folder, once per process.
 * UpdateShadowShaderParameter then pushes one of the two sets into global shader properties.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class SetShadowPlane : MonoBehaviour
    {
        public const string FILE_NAME = "ShadowConfig.bytes";
        public const string configPath = "./Assets/TmpRes/" + FILE_NAME;
        void Awake()
        {
            InitSortOrder();
        }

        // Use this for initialization
        void Start()
        {
            InitShadow();
        }

        public static bool Readed = false;
        public static Color GameShadowColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        public static Vector3 GameShadowLightDir = new Vector3(-1, 1, 1);

        public static Color HallShadowColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        public static Vector3 HallShadowLightDir = new Vector3(-1, 1, 1);

        /// <summary>
        /// ReadConfig must read the four values in the order they are stored in the file: game
        /// direction, game colour, hall direction, hall colour.
        /// </summary>
        public static void ReadConfig()
        {
            if (Readed)
            {
                return;
            }

            string path = DirTool.PersistantPath + "/"+ FILE_NAME;
            // The using block disposes the stream even when a read throws. In that case Readed
            // stays false, so a later call reads the file again.
            using (StreamTool st = new StreamTool(path))
            {
                st.ReadVector3(ref GameShadowLightDir);
                st.ReadColor(ref GameShadowColor);
                st.ReadVector3(ref HallShadowLightDir);
                st.ReadColor(ref HallShadowColor);
            }

            Readed = true;
        }

        public void UpdateShadowShaderParameter(bool bInGame)
        {
            if (bInGame)
            {
                // Both branches write the same global names, so whichever call ran last decides
                // the shadow for every material. The w component carries a mode value: -0.7 in
                // game and 1.91 in the hall.
                Shader.SetGlobalVector("_shadowLightDir", new Vector4(GameShadowLightDir.x, GameShadowLightDir.y, GameShadowLightDir.z, -0.7f));
                Shader.SetGlobalColor("_GameShadowColor", GameShadowColor);
            }
            else
            {
                Shader.SetGlobalVector("_shadowLightDir", new Vector4(HallShadowLightDir.x, HallShadowLightDir.y, HallShadowLightDir.z, 1.91f));
                Shader.SetGlobalColor("_GameShadowColor", HallShadowColor);
            }
        }

        private void InitShadow()
        {
            // Reading renderer.materials gives per-renderer material instances, so the heights set
            // below affect only this object.
            Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
            for (int j = 0, jmax = renderers.Length; j < jmax; j++)
            {
                Renderer renderer = renderers[j];
                Material[] materials = renderer.materials;
                for (int i = 0, imax = materials.Length; i < imax; i++)
                {
                    Material mat = materials[i];

                    // The match is a case-sensitive search for the substring "shadow" anywhere in
                    // the material name.
                    if (mat.name.IndexOf("shadow") != -1)
                    {
                        if (bUsefixedHeight)
                        {
                            mat.SetFloat("_ShadowModelHeight", -0.7f);
                        }
                        else
                        {
                            // The height is the negated world Y plus the offset. For example, y =
                            // 2 and fOffSet = 0.5 give -2.5.
                            mat.SetFloat("_ShadowModelHeight", (this.gameObject.transform.position.y + fOffSet) * -1);
                        }
                    }
                }
            }
        }

        private void InitSortOrder()
        {
            Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
            for (int j = 0, jmax = renderers.Length; j < jmax; j++)
            {
                Renderer renderer = renderers[j];

                Material[] materials = renderer.materials;
                for (int i = 0, imax = materials.Length; i < imax; i++)
                {
                    Material mat = materials[i];
                    
                    if (mat.name.IndexOf("shadow") != -1)
                    {
                        // Sorting order belongs to the whole renderer, so after the first shadow
                        // material is found the loop stops checking that renderer's other
                        // materials.
                        renderer.sortingOrder = 10;
                        break;
                    }
                }
            }
        }

        //影子的调试参数
        public bool isGameShadow = true;
        /// <summary>
        /// When true, every shadow material gets the fixed height -0.7 in place of the one worked
        /// out from position.
        /// </summary>
        public bool bUsefixedHeight = false;
        public float fOffSet = 0f;
        
    }
}
