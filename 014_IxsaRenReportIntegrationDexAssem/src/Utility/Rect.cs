/*
 * Serializable value type holding a rectangle's left, top, right and bottom edges as public
 * mutable integer fields.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly.Utility
{
    [Serializable]
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
