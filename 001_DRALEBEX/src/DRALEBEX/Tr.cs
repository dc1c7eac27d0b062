/*
 * Supplies fixed-point trigonometry on LFixed values. It has whole-degree sine and cosine tables,
 * linear interpolation for fractional angles, and a reverse lookup from an XZ direction to a
 * whole-degree heading. Angle handles the axis cases directly, then picks a quadrant from the
 * signs of x and z and runs the recursive Find search over VecSinHalfPoint, using the static Limit
 * counter as a call budget. Further helpers wrap angles into one turn and compute signed or
 * directional differences between headings. PrintToConsole logs array source text computed with
 * System.Math.
 */
using System;


namespace DRALEBEX
{
    public static class Tr
    {
        /// <summary>
        /// Raw LFixed values (the .L field) indexed by whole degree 0–359. Sin(int) reads this
        /// table after FixAngle wraps the index.
        /// </summary>
        public static readonly long[] VecSin = new long[] {
		0,
		285,
		571,
		857,
		1142,
		1427,
		1712,
		1996,
		2280,
		2563,
		2845,
		3126,
		3406,
		3685,
		3963,
		4240,
		4516,
		4790,
		5062,
		5334,
		5603,
		5871,
		6137,
		6401,
		6663,
		6924,
		7182,
		7438,
		7691,
		7943,
		8191,
		8438,
		8682,
		8923,
		9161,
		9397,
		9630,
		9860,
		10086,
		10310,
		10531,
		10748,
		10963,
		11173,
		11381,
		11585,
		11785,
		11982,
		12175,
		12365,
		12550,
		12732,
		12910,
		13084,
		13254,
		13420,
		13582,
		13740,
		13894,
		14043,
		14188,
		14329,
		14466,
		14598,
		14725,
		14848,
		14967,
		15081,
		15190,
		15295,
		15395,
		15491,
		15582,
		15668,
		15749,
		15825,
		15897,
		15964,
		16025,
		16082,
		16135,
		16182,
		16224,
		16261,
		16294,
		16321,
		16344,
		16361,
		16374,
		16381,
		16384,
		16381,
		16374,
		16361,
		16344,
		16321,
		16294,
		16261,
		16224,
		16182,
		16135,
		16082,
		16025,
		15964,
		15897,
		15825,
		15749,
		15668,
		15582,
		15491,
		15395,
		15295,
		15190,
		15081,
		14967,
		14848,
		14725,
		14598,
		14466,
		14329,
		14188,
		14043,
		13894,
		13740,
		13582,
		13420,
		13254,
		13084,
		12910,
		12732,
		12550,
		12365,
		12175,
		11982,
		11785,
		11585,
		11381,
		11173,
		10963,
		10748,
		10531,
		10310,
		10086,
		9860,
		9630,
		9397,
		9161,
		8923,
		8682,
		8438,
		8191,
		7943,
		7691,
		7438,
		7182,
		6924,
		6663,
		6401,
		6137,
		5871,
		5603,
		5334,
		5062,
		4790,
		4516,
		4240,
		3963,
		3685,
		3406,
		3126,
		2845,
		2563,
		2280,
		1996,
		1712,
		1427,
		1142,
		857,
		571,
		285,
		0,
		-285,
		-571,
		-857,
		-1142,
		-1427,
		-1712,
		-1996,
		-2280,
		-2563,
		-2845,
		-3126,
		-3406,
		-3685,
		-3963,
		-4240,
		-4516,
		-4790,
		-5062,
		-5334,
		-5603,
		-5871,
		-6137,
		-6401,
		-6663,
		-6924,
		-7182,
		-7438,
		-7691,
		-7943,
		-8192,
		-8438,
		-8682,
		-8923,
		-9161,
		-9397,
		-9630,
		-9860,
		-10086,
		-10310,
		-10531,
		-10748,
		-10963,
		-11173,
		-11381,
		-11585,
		-11785,
		-11982,
		-12175,
		-12365,
		-12550,
		-12732,
		-12910,
		-13084,
		-13254,
		-13420,
		-13582,
		-13740,
		-13894,
		-14043,
		-14188,
		-14329,
		-14466,
		-14598,
		-14725,
		-14848,
		-14967,
		-15081,
		-15190,
		-15295,
		-15395,
		-15491,
		-15582,
		-15668,
		-15749,
		-15825,
		-15897,
		-15964,
		-16025,
		-16082,
		-16135,
		-16182,
		-16224,
		-16261,
		-16294,
		-16321,
		-16344,
		-16361,
		-16374,
		-16381,
		-16384,
		-16381,
		-16374,
		-16361,
		-16344,
		-16321,
		-16294,
		-16261,
		-16224,
		-16182,
		-16135,
		-16082,
		-16025,
		-15964,
		-15897,
		-15825,
		-15749,
		-15668,
		-15582,
		-15491,
		-15395,
		-15295,
		-15190,
		-15081,
		-14967,
		-14848,
		-14725,
		-14598,
		-14466,
		-14329,
		-14188,
		-14043,
		-13894,
		-13740,
		-13582,
		-13420,
		-13254,
		-13084,
		-12910,
		-12732,
		-12550,
		-12365,
		-12175,
		-11982,
		-11785,
		-11585,
		-11381,
		-11173,
		-10963,
		-10748,
		-10531,
		-10310,
		-10086,
		-9860,
		-9630,
		-9397,
		-9161,
		-8923,
		-8682,
		-8438,
		-8192,
		-7943,
		-7691,
		-7438,
		-7182,
		-6924,
		-6663,
		-6401,
		-6137,
		-5871,
		-5603,
		-5334,
		-5062,
		-4790,
		-4516,
		-4240,
		-3963,
		-3685,
		-3406,
		-3126,
		-2845,
		-2563,
		-2280,
		-1996,
		-1712,
		-1427,
		-1142,
		-857,
		-571,
		-285,
	};

        /// <summary>
        /// Same layout as VecSin, for cosine. Cos(int) reads this table.
        /// </summary>
        public static readonly long[] VecCos = new long[] {
		16384,
		16381,
		16374,
		16361,
		16344,
		16321,
		16294,
		16261,
		16224,
		16182,
		16135,
		16082,
		16025,
		15964,
		15897,
		15825,
		15749,
		15668,
		15582,
		15491,
		15395,
		15295,
		15190,
		15081,
		14967,
		14848,
		14725,
		14598,
		14466,
		14329,
		14188,
		14043,
		13894,
		13740,
		13582,
		13420,
		13254,
		13084,
		12910,
		12732,
		12550,
		12365,
		12175,
		11982,
		11785,
		11585,
		11381,
		11173,
		10963,
		10748,
		10531,
		10310,
		10086,
		9860,
		9630,
		9397,
		9161,
		8923,
		8682,
		8438,
		8192,
		7943,
		7691,
		7438,
		7182,
		6924,
		6663,
		6401,
		6137,
		5871,
		5603,
		5334,
		5062,
		4790,
		4516,
		4240,
		3963,
		3685,
		3406,
		3126,
		2845,
		2563,
		2280,
		1996,
		1712,
		1427,
		1142,
		857,
		571,
		285,
		0,
		-285,
		-571,
		-857,
		-1142,
		-1427,
		-1712,
		-1996,
		-2280,
		-2563,
		-2845,
		-3126,
		-3406,
		-3685,
		-3963,
		-4240,
		-4516,
		-4790,
		-5062,
		-5334,
		-5603,
		-5871,
		-6137,
		-6401,
		-6663,
		-6924,
		-7182,
		-7438,
		-7691,
		-7943,
		-8191,
		-8438,
		-8682,
		-8923,
		-9161,
		-9397,
		-9630,
		-9860,
		-10086,
		-10310,
		-10531,
		-10748,
		-10963,
		-11173,
		-11381,
		-11585,
		-11785,
		-11982,
		-12175,
		-12365,
		-12550,
		-12732,
		-12910,
		-13084,
		-13254,
		-13420,
		-13582,
		-13740,
		-13894,
		-14043,
		-14188,
		-14329,
		-14466,
		-14598,
		-14725,
		-14848,
		-14967,
		-15081,
		-15190,
		-15295,
		-15395,
		-15491,
		-15582,
		-15668,
		-15749,
		-15825,
		-15897,
		-15964,
		-16025,
		-16082,
		-16135,
		-16182,
		-16224,
		-16261,
		-16294,
		-16321,
		-16344,
		-16361,
		-16374,
		-16381,
		-16384,
		-16381,
		-16374,
		-16361,
		-16344,
		-16321,
		-16294,
		-16261,
		-16224,
		-16182,
		-16135,
		-16082,
		-16025,
		-15964,
		-15897,
		-15825,
		-15749,
		-15668,
		-15582,
		-15491,
		-15395,
		-15295,
		-15190,
		-15081,
		-14967,
		-14848,
		-14725,
		-14598,
		-14466,
		-14329,
		-14188,
		-14043,
		-13894,
		-13740,
		-13582,
		-13420,
		-13254,
		-13084,
		-12910,
		-12732,
		-12550,
		-12365,
		-12175,
		-11982,
		-11785,
		-11585,
		-11381,
		-11173,
		-10963,
		-10748,
		-10531,
		-10310,
		-10086,
		-9860,
		-9630,
		-9397,
		-9161,
		-8923,
		-8682,
		-8438,
		-8192,
		-7943,
		-7691,
		-7438,
		-7182,
		-6924,
		-6663,
		-6401,
		-6137,
		-5871,
		-5603,
		-5334,
		-5062,
		-4790,
		-4516,
		-4240,
		-3963,
		-3685,
		-3406,
		-3126,
		-2845,
		-2563,
		-2280,
		-1996,
		-1712,
		-1427,
		-1142,
		-857,
		-571,
		-285,
		0,
		285,
		571,
		857,
		1142,
		1427,
		1712,
		1996,
		2280,
		2563,
		2845,
		3126,
		3406,
		3685,
		3963,
		4240,
		4516,
		4790,
		5062,
		5334,
		5603,
		5871,
		6137,
		6401,
		6663,
		6924,
		7182,
		7438,
		7691,
		7943,
		8192,
		8438,
		8682,
		8923,
		9161,
		9397,
		9630,
		9860,
		10086,
		10310,
		10531,
		10748,
		10963,
		11173,
		11381,
		11585,
		11785,
		11982,
		12175,
		12365,
		12550,
		12732,
		12910,
		13084,
		13254,
		13420,
		13582,
		13740,
		13894,
		14043,
		14188,
		14329,
		14466,
		14598,
		14725,
		14848,
		14967,
		15081,
		15190,
		15295,
		15395,
		15491,
		15582,
		15668,
		15749,
		15825,
		15897,
		15964,
		16025,
		16082,
		16135,
		16182,
		16224,
		16261,
		16294,
		16321,
		16344,
		16361,
		16374,
		16381,
	};

        /// <summary>
        /// Logs C# source for two 360-entry arrays, computing each whole degree with Math.Sin or
        /// Math.Cos and converting the result through Fix.ToFix. Every entry except the last gets a
        /// trailing comma. The output is text only and changes no table at run time.
        /// </summary>
        public static void PrintToConsole()
        {
            string s = string.Empty;
            s += "public static readonly long[] VecSin = new long[]{\r\n";
            for (int i = 0; i < 360; i++)
            {
                double rad = i * System.Math.PI / 180;
                double si = System.Math.Sin(rad);
                LFixed fsin = Fix.ToFix(si);
                if (i < 359)
                {
                    s += "\t\t" + fsin.L + ",\r\n";
                }
                else
                {
                    s += "\t\t" + fsin.L + "\r\n";
                }
            }
            s += "};\r\n";
            s += "public static readonly long[] VecCos = new long[]{\r\n";
            for (int i = 0; i < 360; i++)
            {
                double rad = i * System.Math.PI / 180;
                double co = System.Math.Cos(rad);
                LFixed fcos = Fix.ToFix(co);

                if (i < 359)
                {
                    s += "\t\t" + fcos.L + ",\r\n";
                }
                else
                {
                    s += "\t\t" + fcos.L + "\r\n";
                }
            }
            s += "};\r\n";

            UnityEngine.Debug.Log(s);
        }


        /// <summary>
        /// Raw value of LFixed.one, for callers that work on .L directly.
        /// </summary>
        public static readonly long One = LFixed.one.L;

        /// <summary>
        /// Shared budget for Find's recursion. Each Find call decrements it and returns 0 once it
        /// reaches zero, which is why Angle resets it to 360 before each search.
        /// </summary>
        public static int Limit = 9;

        /// <summary>
        /// Used only by the reverse search in Angle and Find, indexed by whole degree. Angle
        /// compares the x component against these entries.
        /// </summary>
        public static readonly long[] VecSinHalfPoint = new long[] {
		0,
		142,
		428,
		714,
		1000,
		1285,
		1570,
		1854,
		2138,
		2421,
		2704,
		2985,
		3266,
		3546,
		3824,
		4102,
		4378,
		4653,
		4926,
		5198,
		5469,
		5737,
		6004,
		6269,
		6533,
		6794,
		7053,
		7310,
		7565,
		7817,
		8067,
		8315,
		8560,
		8803,
		9042,
		9280,
		9514,
		9745,
		9973,
		10199,
		10421,
		10640,
		10856,
		11068,
		11278,
		11483,
		11685,
		11884,
		12079,
		12270,
		12458,
		12642,
		12822,
		12998,
		13170,
		13338,
		13502,
		13662,
		13818,
		13969,
		14116,
		14259,
		14398,
		14532,
		14662,
		14787,
		14908,
		15025,
		15136,
		15243,
		15346,
		15444,
		15537,
		15625,
		15709,
		15788,
		15862,
		15931,
		15995,
		16055,
		16109,
		16159,
		16204,
		16243,
		16278,
		16308,
		16333,
		16353,
		16368,
		16378,
		16383,
		16383,
		16378,
		16368,
		16353,
		16333,
		16308,
		16278,
		16243,
		16204,
		16159,
		16109,
		16055,
		15995,
		15931,
		15862,
		15788,
		15709,
		15625,
		15537,
		15444,
		15346,
		15243,
		15136,
		15025,
		14908,
		14787,
		14662,
		14532,
		14398,
		14259,
		14116,
		13969,
		13818,
		13662,
		13502,
		13338,
		13170,
		12998,
		12822,
		12642,
		12458,
		12270,
		12079,
		11884,
		11685,
		11483,
		11278,
		11068,
		10856,
		10640,
		10421,
		10199,
		9973,
		9745,
		9514,
		9279,
		9042,
		8803,
		8560,
		8315,
		8067,
		7817,
		7565,
		7310,
		7053,
		6794,
		6533,
		6269,
		6004,
		5737,
		5469,
		5198,
		4926,
		4653,
		4378,
		4102,
		3824,
		3546,
		3266,
		2985,
		2704,
		2421,
		2138,
		1854,
		1570,
		1285,
		1000,
		714,
		428,
		142,
		-142,
		-428,
		-714,
		-1000,
		-1285,
		-1570,
		-1854,
		-2138,
		-2421,
		-2704,
		-2985,
		-3266,
		-3546,
		-3824,
		-4102,
		-4378,
		-4653,
		-4926,
		-5198,
		-5469,
		-5737,
		-6004,
		-6269,
		-6533,
		-6794,
		-7053,
		-7310,
		-7565,
		-7817,
		-8067,
		-8315,
		-8560,
		-8803,
		-9042,
		-9280,
		-9514,
		-9745,
		-9973,
		-10199,
		-10421,
		-10640,
		-10856,
		-11068,
		-11278,
		-11483,
		-11685,
		-11884,
		-12079,
		-12270,
		-12458,
		-12642,
		-12822,
		-12998,
		-13170,
		-13338,
		-13502,
		-13662,
		-13818,
		-13969,
		-14116,
		-14259,
		-14398,
		-14532,
		-14662,
		-14787,
		-14908,
		-15025,
		-15136,
		-15243,
		-15346,
		-15444,
		-15537,
		-15625,
		-15709,
		-15788,
		-15862,
		-15931,
		-15995,
		-16055,
		-16109,
		-16159,
		-16204,
		-16243,
		-16278,
		-16308,
		-16333,
		-16353,
		-16368,
		-16378,
		-16383,
		-16383,
		-16378,
		-16368,
		-16353,
		-16333,
		-16308,
		-16278,
		-16243,
		-16204,
		-16159,
		-16109,
		-16055,
		-15995,
		-15931,
		-15862,
		-15788,
		-15709,
		-15625,
		-15537,
		-15444,
		-15346,
		-15243,
		-15136,
		-15025,
		-14908,
		-14787,
		-14662,
		-14532,
		-14398,
		-14259,
		-14116,
		-13969,
		-13818,
		-13662,
		-13502,
		-13338,
		-13170,
		-12998,
		-12822,
		-12642,
		-12458,
		-12270,
		-12079,
		-11884,
		-11685,
		-11483,
		-11277,
		-11068,
		-10856,
		-10640,
		-10421,
		-10199,
		-9973,
		-9745,
		-9514,
		-9279,
		-9042,
		-8803,
		-8560,
		-8315,
		-8067,
		-7817,
		-7565,
		-7310,
		-7053,
		-6794,
		-6533,
		-6269,
		-6004,
		-5737,
		-5469,
		-5198,
		-4926,
		-4653,
		-4378,
		-4102,
		-3824,
		-3546,
		-3266,
		-2985,
		-2704,
		-2421,
		-2138,
		-1854,
		-1570,
		-1285,
		-1000,
		-714,
		-428,
		-142,
	};

        /// <summary>
        /// Returns the heading of (x_, z_) in whole degrees. By the axis cases below, +z is 0, +x
        /// is 90, -z is 180 and -x is 270.
        /// </summary>
        public static int Angle(LFixed x_, LFixed z_)
        {
            Vec3 v = new Vec3(x_, LFixed.zero, z_);
            v.NormalizeWithoutY();
            // The x and z values are read after NormalizeWithoutY. Only x is compared with table
            // entries; z is used only for its sign.
            long x = v.x.L;
            long z = v.z.L;
            // An x inside the open band between -VecSinHalfPoint[1] and +VecSinHalfPoint[1] counts
            // as lying on the z axis. The result is 0 when z is zero or positive and 180 when z is
            // negative.
            long offset = VecSinHalfPoint[1];
            if (x > -offset && x < offset)
            {
                if (z >= 0)
                {
                    return 0;
                }
                else if (z < 0)
                {
                    return 180;
                }
            }

            long xa = x;
            // An x at or beyond the entries at index 270 or index 90 is snapped to 270 or 90
            // without searching.
            if (xa <= VecSinHalfPoint[270])
            {
                return 270;
            }
            else if (xa >= VecSinHalfPoint[90])
            {
                return 90;
            }

            // Resets the shared budget before searching. A leftover value from an earlier call
            // could stop the search early with 0.
            Limit = 360;
            int r = -1;
            // The signs pick the range to search. x > 0 with z > 0 searches [1,91), and x > 0 with
            // z ≤ 0 searches [91,181). x ≤ 0 with z > 0 searches [271,361), and the rest search
            // [181,271). x alone cannot separate a heading from its mirror across 90 or 270, so z
            // decides between them.
            if (x > 0)
            {
                if (z > 0)
                {
                    Range rg = new Range(1, 91);
                    r = Find(x, ref rg);
                }
                else
                {
                    Range rg = new Range(91, 181);
                    r = Find(x, ref rg);
                }
            }
            else
            {
                if (z > 0)
                {
                    Range rg = new Range(271, 361);
                    r = Find(x, ref rg);
                }
                else
                {
                    Range rg = new Range(181, 271);
                    r = Find(x, ref rg);
                }
            }
            // Can be -1 when no half in Find matched, or 0 when the budget ran out.
            return r;
        }

        public static LFixed LAngle(LFixed x_, LFixed z_)
        {
            // Gives the same heading as Angle, converted to LFixed by Fix.ToFix.
            int angle = Angle(x_, z_);
            return Fix.ToFix(angle);
        }
        /// <summary>
        /// start end both are [0,360]
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns>(-180,180]</returns>
        public static float DeltaAngle(float start, float end)
        {
            // Both ends are wrapped first, so the raw difference lies within one turn before it is
            // folded. For start 350 and end 10, the difference -340 becomes 20. For start 10 and
            // end 350, the difference 340 becomes -20.
            start = FixAngle(start);
            end = FixAngle(end);

            float delta = end - start;
            if (delta > 180)
            {
                delta -= 360;
            }
            else if (delta <= -180)
            {
                delta += 360;
            }

            return delta;
        }

        //0 - 360
        public static int DeltaAngle(int start, int end)
        {
            start = FixAngle(start);
            end = FixAngle(end);

            // Exactly opposite headings give +180, never -180. Start 0 with end 180 returns 180.
            // Start 180 with end 0 gives -180, which is folded to 180.
            int delta = end - start;
            if (delta > 180)
            {
                delta -= 360;
            }
            else if (delta <= -180)
            {
                delta += 360;
            }

            return delta;
        }

        public static float CalculateDeltaAngle(ref float angle, float dstAngle)
        {
            // Moves angle toward dstAngle the shorter way round. The return value is the full
            // signed difference measured before the move.
            float delta = DeltaAngle(angle, dstAngle);
            float delta_abs = delta > 0 ? delta : -delta;

            float deltaRotation = 0.0f;

            // Beyond 5 degrees, the angle takes a fraction of the gap. At 60 frames per second
            // deltaTime is 1/60, so per is 0.4 and a 50-degree gap moves 20 degrees this frame.
            // Mathf.Lerp clamps per to 1, so a long frame at most closes the gap. Within 5
            // degrees, the angle snaps to dstAngle.
            if (delta_abs > 5)
            {
                float per = 0.4f * UnityEngine.Time.deltaTime * 60;

                deltaRotation = UnityEngine.Mathf.Lerp(0, delta, per);

                // angle is not wrapped after the step, so it may leave [0,360). DeltaAngle wraps
                // it again on the next call.
                angle += deltaRotation;
            }
            else
            {
                angle = dstAngle;
            }

            return delta;
        }
		
        public static int Find(long x, ref Range r)
        {
            // Recursively searches r for the index whose neighbouring VecSinHalfPoint entries
            // bracket x. Each bracket test accepts both rising and falling stretches, because the
            // table rises in some quadrants and falls in others.
            Limit--;
            if (Limit <= 0)
            {
                return 0; // default
            }
            // A range one index wide is the answer itself, so Range(37, 38) returns 37.
            if (r.mTo - r.mFrom <= 1) // find it
            {
                return r.mFrom;
            }

            Range left;
            Range right;
            // The entries at the ends of the two halves decide whether x lies in the gap between
            // them, inside the left half, or inside the right half.
            r.Split(out left, out right);
            long left_l = VecSinHalfPoint[left.Min];
            long left_r = VecSinHalfPoint[left.Max];
            long right_l = VecSinHalfPoint[right.Min];
            long right_r = VecSinHalfPoint[right.Max];

            // center
            if ((left_r <= x && x < right_l) || (left_r >= x && x > right_l))
            {
                // x lies between the left half's top entry and the right half's bottom entry, so
                // left.Max is returned.
                return left.Max;
            }

            // left
            if ((left_l <= x && x <= left_r) || (left_l >= x && x >= left_r))
            {
                // The search recurses into a half whose end entries enclose x. A -1 from the left
                // half lets the right half be tried next.
                int m = Find(x, ref left);
                if (m >= 0)
                {
                    return m;
                }
            }
            // right
            if ((right_l <= x && x <= right_r) || (right_l >= x && x >= right_r))
            {
                int m = Find(x, ref right);
                if (m >= 0)
                {
                    return m;
                }
            }

            // No half enclosed x, and Angle passes this -1 on to its caller.
            return -1;
        }

        // param: [0,360)
        public static LFixed Sin(int angle)
        {
            // FixAngle wraps any int into 0–359 first, so -90 reads entry 270 and 450 reads entry
            // 90.
            return new LFixed() { L = VecSin[FixAngle(angle)] };
        }
        // param: [0,360)
        public static LFixed Sin(LFixed angle)
        {
            // Interpolates between the table values at the whole degrees around angle, weighted by
            // the fractional part. For 30.25, MathX.Lerp mixes Sin(30) and Sin(31) with weight
            // 0.25. At 359.5 the ceiling is 360, which Sin(int) wraps to entry 0, so the blend
            // continues across the end of the turn.
            LFixed result = new LFixed();
            int angleF = angle.floor;
            int angleC = angle.ceil;
            LFixed offset = angle - angleF;

            LFixed sinF = Sin(angleF);
            LFixed sinC = Sin(angleC);

            result = MathX.Lerp(sinF, sinC, offset);

            return result;
        }

        public static bool ClockWise(int a, int b)
        {
            // True when b lies less than 180 degrees ahead of a in the positive direction, and
            // also at exactly 180, because DeltaAngle returns +180 there. Equal angles give false.
            return DeltaAngle(a, b) > 0;
        }

        public static void CalDeltaAngle(int a, int b, ref bool clockWise, ref int delta)
        {
            // Reports whether going from a to b in the positive direction takes 180 degrees or
            // less, plus the unsigned step along the chosen direction. a 350 with b 10 gives
            // clockWise true and delta 20. a 10 with b 350 gives false and 20.
            a = FixAngle(a);
            b = FixAngle(b);

            int c = b - a;
            if (c < 0)
            {
                c = b + 360 - a;
            }

            clockWise = c <= 180;

            if (clockWise)
            {
                int d = b - a;
                if (d < 0)
                {
                    d += 360;
                }
                delta = d;
            }
            else
            {
                int d = a - b;
                if (d < 0)
                {
                    d += 360;
                }
                delta = d;
            }
        }

        public static int FixAngle(int angle)
        {
            if (angle > 0)
            {
                angle = angle % 360;
            }
            else if (angle < 0)
            {
                angle = angle % 360;
                // The second remainder turns an exact negative multiple into 0, so -720 becomes 0.
                angle = (360 + angle) % 360;
            }
            return angle;
        }

        public static LFixed FixAngle(LFixed angle)
        {
            if (angle > 0)
            {
                // Applies the same wrapping to the raw value, using the raw length of one turn
                // from LFixed._Circumference.L.
                angle.L = angle.L % LFixed._Circumference.L;
            }
            else if (angle < 0)
            {
                angle.L = angle.L % LFixed._Circumference.L;
                angle.L = LFixed._Circumference.L + angle.L;
            }
            return angle;
        }

        public static float FixAngle(float angle)
        {
            if (angle > 0)
            {
                angle = angle % 360;
            }
            else if (angle < 0)
            {
                // The float remainder keeps fractions, so -30.5 becomes 329.5.
                angle = angle % 360;
                angle = 360 + angle;
            }
            return angle;
        }


        // param: [0,360)
        public static LFixed Cos(int angle)
        {
            // Uses the same wrapping and lookup as Sin(int), on VecCos.
            return new LFixed() { L = VecCos[FixAngle(angle)] };
        }

        // param: [0,360)
        public static LFixed Cos(LFixed angle)
        {
            // Cosine counterpart of Sin(LFixed), with the same floor and ceiling blend and the
            // same wrap at the end of the turn.
            LFixed result = new LFixed();
            int angleF = angle.floor;
            int angleC = angle.ceil;
            LFixed offset = angle - angleF;

            LFixed cosF = Cos(angleF);
            LFixed cosC = Cos(angleC);

            result = MathX.Lerp(cosF, cosC, offset);

            return result;
        }
        /// <summary>
        /// Pi converted through Fix.ToFix once, when the type is initialised.
        /// </summary>
        public static LFixed PI = Fix.ToFix(3.1415926);
    }
}
