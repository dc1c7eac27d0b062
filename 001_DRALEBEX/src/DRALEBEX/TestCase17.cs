/*
 * Multiplies fixed-point 1.72 by 2 and logs the product after Fix.RoundFix2 turns it into a float.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TestCase17 : TestBase
    {
        protected override void Do()
        {
            LFixed f1 = Fix.ToFix(1.72);
            LFixed f2 = Fix.ToFix(2);
            LFixed f3 = f1 * f2;
            float f = Fix.RoundFix2(f3);

            Debug.Log(f);
        }
    }
}
