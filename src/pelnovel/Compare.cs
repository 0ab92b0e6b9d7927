/*
 * Compares doubles with a fixed tolerance, so values less than 0.0001 apart count as equal. LT and
 * GT require a gap of at least that size, and LE and GE are their negations, so EQ, LT and GT
 * never agree.
 */
using System;

namespace pelnovel {
    /// <summary>
    /// Comparisons of doubles that take values closer than Tolerance for equal.
    /// </summary>
    public static class Compare {
        private const double Tolerance = 0.0001;

        public static bool EQ(double a, double b) {
            // For example, EQ(1.0, 1.00005) is true.
            return Math.Abs(a - b) < Tolerance;
        }

        public static bool NE(double a, double b) {
            return !EQ(a, b);
        }

        public static bool LT(double a, double b) {
            // A gap of exactly Tolerance counts as ordered: LT(0, 0.0001) is true while EQ(0,
            // 0.0001) is false.
            return b - a >= Tolerance;
        }

        public static bool LE(double a, double b) {
            return !GT(a, b);
        }

        public static bool GT(double a, double b) {
            return a - b >= Tolerance;
        }

        public static bool GE(double a, double b) {
            return !LT(a, b);
        }
    }
}
