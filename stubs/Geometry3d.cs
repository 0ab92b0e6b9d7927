// Stand-in for the CAD program's API: the Geometry3d members that src/ calls.
using System;

namespace Tekla.Structures.Geometry3d
{
    public class Point
    {
        public double X;
        public double Y;
        public double Z;

        public Point()
        {
        }

        public Point(double x, double y) : this(x, y, 0.0)
        {
        }

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point(Point point) : this(point.X, point.Y, point.Z)
        {
        }

        public static Point operator +(Point point1, Point point2)
        {
            return new Point(point1.X + point2.X, point1.Y + point2.Y, point1.Z + point2.Z);
        }

        public static Point operator -(Point point1, Point point2)
        {
            return new Point(point1.X - point2.X, point1.Y - point2.Y, point1.Z - point2.Z);
        }
    }

    public class Vector : Point
    {
        public Vector(Point point) : base(point)
        {
        }

        public Vector(double x, double y, double z) : base(x, y, z)
        {
        }

        /// <summary>
        /// Scales the vector to the given length and returns that length; a zero vector has no
        /// direction, stays as it is and gives 0.
        /// </summary>
        public double Normalize(double length)
        {
            double current = Distance.PointToPoint(new Point(), this);
            if (current == 0.0)
                return 0.0;
            X *= length / current;
            Y *= length / current;
            Z *= length / current;
            return length;
        }
    }

    public static class Distance
    {
        public static double PointToPoint(Point point1, Point point2)
        {
            Point delta = point2 - point1;
            return Math.Sqrt(delta.X * delta.X + delta.Y * delta.Y + delta.Z * delta.Z);
        }
    }
}
