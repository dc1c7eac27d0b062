/*
 * Computes a state checksum on every 100th frame from all entities' HP and positions, stores a
 * one-byte digest of it in VMConfig.VerifyValue, and sends the full value with the frame ID over
 * the match network when one exists.
 */
namespace DRALEBEX
{
    public class Verify
    {

        int mI;
        int mN;
        long mOrigin;

        proto.GameCheckInfoReport mReport = new proto.GameCheckInfoReport();
        public void Tick()
        {
            mI = FrameInfo.CurFrame;


            // Frame 0 qualifies too, as does every multiple of 100.
            if (mI % 100 == 0)
            {
                // mN counts checkpoints modulo 10 and advances even when KernalCache is missing.
                mN++;
                mN %= 10;

                KernalCache kc = KernalCache.Instance;
                if (kc == null)
                    return;

                XList<XDictionaryFragmentList<int, KernalEntity>> AllES = kc.EntitiesManager.AllEntity;

                long res = 0;
                long res2 = 0;
                for (int i = 0, imax = AllES.Count; i < imax; ++i)
                {
                    XDictionaryFragmentList<int, KernalEntity> fragmentList = AllES[i];
                    XFragmentList<KeyValue<int, KernalEntity>> l = fragmentList.GetList();
                    for (int j = 0, jmax = l.Count; j < jmax; j++)
                    {
                        KeyValue<int, KernalEntity> kv = l[j];
                        // Empty slots in the fragment lists are skipped.
                        if (kv == null) continue;
                        KernalEntity e = kv.value;
                        if (e == null) continue;

                        Vec3 pos = e.Transform.position;

                        if (e.Model.HP != null)
                        {
                            LFixed hp = e.Model.HP.Current;
                            // Adds the raw value of the current HP for entities that have an HP
                            // model, plus the int cast of x + z for every entity.
                            res += (hp.L);

                        }

                        res += (int)(pos.x + pos.z);
                    }
                }
                res2 = res;
                mOrigin = res2;

                // Folds the low seven bytes of the sum by adding them with byte wraparound,
                // leaving the top byte out; a sum of 0x0102 gives 0x02 + 0x01 = 3.
                byte a = 0;
                for (int i = 0; i < 7; i++)
                {

                    byte t = (byte)res;
                    res >>= 8;
                    a += t;
                }

                VMConfig.VerifyValue = a;

                if (VMConfig.MatchNetwork != null)
                {
                    // The full 64-bit sum is sent, not the one-byte digest.
                    mReport.checksum = (ulong)res2;
                    mReport.frame_id = (uint)mI;
                    VMConfig.MatchNetwork.SendCmdKernal(1005, mReport);
                }
            }


        }
    }
}
