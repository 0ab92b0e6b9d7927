using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace pelnovel {
    public static class Geo {
        /// <summary>
        /// Equal when every coordinate is equal within Compare's tolerance.
        /// </summary>
        public static bool CompareTwoPoints3D(Point point1, Point point2) {
            return Compare.EQ(point1.X, point2.X) && Compare.EQ(point1.Y, point2.Y) && Compare.EQ(point1.Z, point2.Z);
        }

        /// <summary>
        /// Copies of the polygon's points, so that editing them leaves the polygon as it is.
        /// </summary>
        public static List<Point> ConvertPolygon(Polygon polygon) {
            List<Point> points = new List<Point>();
            foreach (Point point in polygon.Points)
                points.Add(new Point(point));
            return points;
        }

        public static Polygon ConvertPolygon(List<Point> points) {
            Polygon polygon = new Polygon();
            foreach (Point point in points)
                polygon.Points.Add(new Point(point));
            return polygon;
        }
    }
}
