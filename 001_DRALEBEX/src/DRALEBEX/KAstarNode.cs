/*
 * Grid node for an A* search over map cells. It carries the cost scores, parent link and open and
 * closed flags that the search reads and writes. InitArounds must run after mHitData is set,
 * because it reads the grid size through mHitData.parent; it fills the neighbour list with the
 * walkable cells among the eight around this one. CompareTo orders nodes by f score, then h score.
 * Reset clears per-search state so nodes can be reused across searches.
 */
using System;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class KAstarNode : IHeapItem<KAstarNode>, ISetItem,IComparable<KAstarNode>
    {
        internal readonly List<KAstarNode> neighbourNodeList = new List<KAstarNode>();
        public MapInfo.Record mHitData;
        public IntXY c_r; // row/layer column ->zx
        internal LFixed gScore;
        internal LFixed hScore;
        internal KAstarNode parent;
        internal bool isInOpenSet;
        internal bool isClose;
        internal KAstarNode(int x, int y)
        {
            c_r.x = x;
            c_r.y = y;
            Reset();
        }
        public int Order                //节点进入集合的次序，用于在集合中进行稳定排序
        {
            get; set;
        }
        //比较两个节点哪个更优
        public int CompareTo(KAstarNode other)
        {
            // The result is negated at the end, so a lower score ranks higher. For f 5 against f 7
            // this line gives -1 and the method returns 1. Equal f scores fall back to the lower h
            // score.
            var result = fScore.CompareTo(other.fScore);
            if (result == 0)
            {
                result = hScore.CompareTo(other.hScore);
            }
            return -result;
        }
        public override string ToString()
        {
            return c_r.ToString() + " f:" + fScore;
        }
        internal LFixed fScore
        {
            get { return gScore + hScore; }
        }
        /// <summary>
        /// Equality uses grid coordinates only and ignores scores and parent.
        /// </summary>
        public bool Equals( KAstarNode other )
        {
            return c_r.x == other.c_r.x && c_r.y == other.c_r.y;
        }
        //Is walkable 
        internal bool CanWalk()
        {
            return mHitData.CanWalk();
        }
        internal bool CanWalk( uint mask )
        {
            return mHitData.CanWalk( mask );
        }
        //the neighbor of this node
        internal void InitArounds(KAstarNode[] nodes)
        {
            // The four straight neighbours come first and the four diagonals follow, which sets
            // the order of neighbourNodeList.
            AddNeighbourNodes(c_r.x, c_r.y + 1, nodes);
            AddNeighbourNodes(c_r.x, c_r.y - 1, nodes);
            AddNeighbourNodes(c_r.x - 1, c_r.y, nodes);
            AddNeighbourNodes(c_r.x + 1, c_r.y, nodes);
            AddNeighbourNodes(c_r.x - 1, c_r.y + 1, nodes);
            AddNeighbourNodes(c_r.x + 1, c_r.y + 1, nodes);
            AddNeighbourNodes(c_r.x - 1, c_r.y - 1, nodes);
            AddNeighbourNodes(c_r.x + 1, c_r.y - 1, nodes);
        }
        private void AddNeighbourNodes(int x, int y, KAstarNode[] nodes)
        {
            if( x < 0 || x >= mHitData.parent.nCols )
            {
                return;
            }
            if( y < 0 || y >= mHitData.parent.nRows )
            {
                return;
            }
            // Row-major index: with 10 columns, cell (3, 2) is at 3 + 2 * 10 = 23.
            int i = x + y * mHitData.parent.nCols;
            if( nodes[i] == null )
            {
                return;
            }
            KAstarNode n = nodes[i] as KAstarNode;
            // Unwalkable cells are never added, so the search never sees them as neighbours.
            if( n.CanWalk() )
            {
                neighbourNodeList.Add(n);
            }
        }
        public void Reset()
        {
            gScore = LFixed.zero;
            hScore = LFixed.zero;
            parent = null;
            isInOpenSet = false;
            isClose = false;// isOpen为行为加入开启 closeSet closenodes
        }
        public int HeapIndex { get; set; }
    }
}
