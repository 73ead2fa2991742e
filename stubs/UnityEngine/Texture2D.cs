// Stand-in for Unity's UnityEngine.Texture2D: a blank image placeholder. Its PNG is always a
// 1 x 1 blank image (no pixels are kept).
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Texture2D : Texture
    {
        private static readonly byte[] mBlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        /// <summary>The blank asset that Resources.Load and the scenes make by reflection.</summary>
        public Texture2D() : this(1, 1)
        {
        }

        public Texture2D(int width, int height)
        {
        }

        /// <summary>A 1 x 1 blank PNG.</summary>
        public byte[] EncodeToPNG()
        {
            return (byte[])mBlankPng.Clone();
        }

        /// <summary>True for PNG data.</summary>
        public bool LoadImage(byte[] data)
        {
            return data != null && data.Length > 8 && data.Take(8).SequenceEqual(mBlankPng.Take(8));
        }
    }
}
