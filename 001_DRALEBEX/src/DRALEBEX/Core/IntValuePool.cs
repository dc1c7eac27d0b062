namespace DRALEBEX
{
    public class IntValuePool : XPool<IntValue>
    {
        /// <summary>
        /// A pooled IntValue holding v.
        /// </summary>
        public IntValue GetNode(int v)
        {
            IntValue iv = Get();
            iv.value = v;
            return iv;
        }
    }
}
