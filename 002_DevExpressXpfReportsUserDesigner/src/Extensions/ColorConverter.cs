/*
 * Converts WPF colors between byte RGB and HSL float triples, where hue, saturation and lightness
 * each run from 0 to 1. AdjustLightness works on a triple from ToHSL, and ToRGB turns a triple
 * back into a Color, using Hue2RGB once per channel.
 */
using System;
using System.Linq;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    internal static class ColorConverter {
        public static Tuple<float, float, float> ToHSL(Color color) {
            var r = color.R / 255f;
            var g = color.G / 255f;
            var b = color.B / 255f;
            var min = Math.Min(Math.Min(r, g), b);
            var max = Math.Max(Math.Max(r, g), b);
            var delta = max - min;
            var h = 0f;
            var s = 0f;
            var l = (max + min) / 2f;
            // Grays have delta 0 and keep hue and saturation at 0. Pure red (255,0,0) gives l=0.5,
            // s=1 and dB=dG=2/3, so h=0.
            if(delta != 0) {
                s = l < 0.5f ? delta / (max + min) : delta / (2f - max - min);
                var dR = (((max - r) / 6f) + (delta / 2f)) / delta;
                var dG = (((max - g) / 6f) + (delta / 2f)) / delta;
                var dB = (((max - b) / 6f) + (delta / 2f)) / delta;
                if(r == max)
                    h = dB - dG;
                else if(g == max)
                    h = (1f / 3f) + dR - dB;
                else if(b == max)
                    h = (2f / 3f) + dG - dR;
                if(h < 0f)
                    h += 1f;
                if(h > 1f)
                    h -= 1;
            }
            return Tuple.Create(h, s, l);
        }
        /// <summary>
        /// Returns one channel value between the lightness bounds a and b, after wrapping h into
        /// the range 0 to 1.
        /// </summary>
        static float Hue2RGB(float a, float b, float h) {
            if(h < 0f)
                h += 1f;
            if(h > 1f)
                h -= 1f;
            if((6f * h) < 1f)
                return a + (b - a) * 6f * h;
            if((2f * h) < 1f)
                return b;
            if((3f * h) < 2f)
                return a + (b - a) * ((2f / 3f) - h) * 6f;
            return a;
        }
        public static Color ToRGB(Tuple<float, float, float> color) {
            var h = color.Item1;
            var s = color.Item2;
            var l = color.Item3;
            if(s == 0f) {
                byte v = (byte)(l * 255f);
                return Color.FromRgb(v, v, v);
            } else {
                float r, g, b, t1, t2;
                // For red (0,1,0.5): t2=1 and t1=0. Hue2RGB at h+1/3 returns b, so red is 255, and
                // at h=0 it returns a, so green is 0.
                t2 = l < 0.5 ? l * (1 + s) : (l + s) - (l * s);
                t1 = 2 * l - t2;
                r = 255 * Hue2RGB(t1, t2, h + (1f / 3f));
                g = 255 * Hue2RGB(t1, t2, h);
                b = 255 * Hue2RGB(t1, t2, h - (1f / 3f));
                return Color.FromRgb((byte)r, (byte)g, (byte)b);
            }
        }
        public static Tuple<float, float, float> AdjustLightness(Tuple<float, float, float> hsl, float c) {
            var l = hsl.Item3;
            // A c of 1 or less scales lightness toward black, and a c above 1 moves it toward
            // white. For l=0.5, c=0.5 gives 0.25, c=1.5 gives 0.75 and c=2 gives 1.
            var result = c > 1f ? c - 1 + l * (2 - c) : c * l;
            return Tuple.Create(hsl.Item1, hsl.Item2, result);
        }
    }
}
