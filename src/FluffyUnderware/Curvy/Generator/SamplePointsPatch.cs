/*
 * Describes a contiguous run of sample-point indices, from Start up to but not including End, plus
 * a per-point record that pairs a vertex index with an edge flag and two U values.
 */
using System;
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    public struct SamplePointsPatch
    {
        public int Start;
        public int Count;
        public SamplePointsPatch(int start)
        {
            Start = start;
            Count = 0;
        }
        public int End
        {
            get { return Start + Count; }
            // Setting End below Start clamps Count to zero. For example, Start=5 and End=3 gives
            // Count 0, after which End reads back as 5.
            set { Count = Mathf.Max(0, value - Start); }
        }
        public int TriangleCount
        {
            // Two triangles per counted point, so Count 4 gives 8.
            get { return Count * 2; }
        }
        public override string ToString()
        {
            return String.Format("Size={0} ({1}-{2}, {3} Tris)", Count, Start, End, TriangleCount);
        }
    }
    public struct SamplePointUData
    {
        public int Vertex;
        public bool UVEdge;
        public float FirstU;
        public float SecondU;
        public SamplePointUData(int vt, bool uvEdge, float uv0, float uv1)
        {
            Vertex = vt;
            UVEdge = uvEdge;
            FirstU = uv0;
            SecondU = uv1;
        }

        public override string ToString()
        {
            return String.Format("SamplePointUData (Vertex={0},Edge={1},FirstU={2},SecondU={3}", Vertex, UVEdge, FirstU, SecondU);
        }
    }
}
