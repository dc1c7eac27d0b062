namespace P31.Loader
{
    /// <summary>
    /// The hero-skin icon variants that IconLoader.AddLoadSkin picks by index (the sprite named
    /// "skin_index" in the skin sheet); the hero select screen takes the one on a 92% background.
    /// The other screens pass their index as a number: 0 plain, 1 loading, 3 battle, 4 runes, 5
    /// store.
    /// </summary>
    public class MCVSkinComponent
    {
        public enum BackgroundAlpha
        {
            ALPHA92 = 2,
        }
    }
}
