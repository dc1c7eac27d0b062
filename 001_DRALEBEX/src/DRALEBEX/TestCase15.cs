/*
 * Converts a negative fixed-point x, z pair to an integer angle with Tr.Angle and logs it.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class TestCase15 : TestBase
    {
        protected override void Do()
        {
            LFixed px = -Fix.ToFix(12.89539);
            LFixed pz = -Fix.ToFix(0.20178);

            int angle = Tr.Angle(px, pz);

            Debug.Log("angle:" + angle);
        }
    }
}
