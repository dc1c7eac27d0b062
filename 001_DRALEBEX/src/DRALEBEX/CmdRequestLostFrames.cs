/*
 * Builds a request for ranges of frames, kept as parallel lists of start and last frame numbers.
 * Add appends to the lists and Clear empties them, and both return the instance so calls can be
 * chained. Encode writes every pair as two 16-bit values in network byte order. The type is
 * write-only: Decode throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace DRALEBEX
{
    public class CmdRequestLostFrames : IEncodable
    {
        public CmdRequestLostFrames()
        { }

        private List<ushort> mStartFrames = new List<ushort>();
        private List<ushort> mLastFrames = new List<ushort>();
        public int RealStartFrame
        {
            // Returns the first range's start, or 0 when no range has been added.
            get { return mStartFrames.Count > 0 ? mStartFrames[0] : 0; }
        }

        public int Count
        {
            get { return mStartFrames.Count; }
        }

        public CmdRequestLostFrames Clear()
        {
            mStartFrames.Clear();
            mLastFrames.Clear();
            return this;
        }

        public CmdRequestLostFrames Add(ushort start, ushort last)
        {
            // Frame 0 is lifted to 1, and a last frame below the start is raised to the start.
            // Add(0, 0) stores 1–1 and Add(10, 5) stores 10–10.
            if (start == 0)
            {
                start = 1;
            }

            if (last < start)
            {
                last = start;
            }

            mStartFrames.Add(start);
            mLastFrames.Add(last);

            return this;
        }

        public void Decode(BinaryReader In)
        {
            throw new Exception("forbidden");
        }

        public void Encode(BinaryWriter Out)
        {
            for (int i = 0, n = mStartFrames.Count; i < n; ++i)
            {
                ushort startFrame = mStartFrames[i];
                // BinaryWriter always writes little-endian, so this conversion makes each value go
                // out high byte first.
                startFrame = (ushort)IPAddress.HostToNetworkOrder((short)startFrame);
                ushort lastFrame = mLastFrames[i];
                lastFrame = (ushort)IPAddress.HostToNetworkOrder((short)lastFrame);

                Out.Write(startFrame);
                Out.Write(lastFrame);
            }
        }
    }
}
