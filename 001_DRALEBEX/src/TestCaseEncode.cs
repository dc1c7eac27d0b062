/*
 * On Space release, builds the receipt for an IosPayReq and sends it. The receipt starts from a
 * fixed ASCII sentence with the player uid spliced in after its first 17 bytes. That text is
 * encoded with Encryption.Encode under three random key bytes, and the key bytes are placed before
 * the encoded bytes. The log shows n1, the sentence length, and n2, the final receipt length.
 */
using DRALEBEX;
using proto;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class TestCaseEncode : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
        if (UnityEngine.Input.GetKeyUp(KeyCode.Space))
        {
            IosPayReq req = new IosPayReq();

            req.production_id = "Cat";
            ulong uid = GameConfig.uid;
            string s = "People can't do something by themselves; they wanna tell you you can not do it.";

            byte[] rawData = null;
            int n1 = 0;
            int n2 = 0;
            using (StreamTool st = new StreamTool(1024))
            {
                BinaryWriter so = st.Out;
                BinaryReader si = st.In;

                byte[] bs = Encoding.ASCII.GetBytes(s);
                n1 = bs.Length;

                // One StreamTool is reused for both builds. Clear and Position 0 reset it before
                // each write, and Position 0 again rewinds it before reading back everything
                // written.
                st.Clear();
                st.Position = 0;
                so.Write(bs, 0, 17);
                // The uid goes in as a long between the first 17 sentence bytes and the rest of
                // the sentence.
                so.WriteN((long)uid);
                so.Write(bs, 17, bs.Length - 17);

                st.Position = 0;
                bs = st.In.ReadBytes(st.BytesAvaliable);

                byte[] keyBytes = new byte[3];
                using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(keyBytes);
                }
                // The three random bytes act as start position, step and extra value for Encode,
                // and they change on every press.
                byte startPostion = keyBytes[0];
                byte step = keyBytes[1];
                byte random = keyBytes[2];

                bs = Encryption.Encode(bs, startPostion, step, random);

                st.Clear();
                st.Position = 0;
                // The key bytes are written in the order start position, step, random, ahead of
                // the encoded bytes, so n2 is 3 plus the encoded length.
                so.Write(startPostion);
                so.Write(step);
                so.Write(random);
                so.Write(bs, 0, bs.Length);

                st.Position = 0;
                rawData = st.In.ReadBytes(st.BytesAvaliable);
            }
            req.receipt_data = rawData;
            n2 = rawData.Length;
            req.transaction_id = "AAA";
            req.currency_type = "CNH";
            req.currency_cnt = 30;
            NetworkManagerSend.Instance.SendCmd(1048576u, 1048577u, req);
            Debug.Log("n1:" + n1 + " n2:" + n2);
        }
    }

}
