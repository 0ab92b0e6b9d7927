// Stand-in for the CAD program's API: the common geometry types that src/ calls.
namespace Tekla.Common.Geometry
{
    public struct Vector3
    {
        public double X;
        public double Y;
        public double Z;

        public Vector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public struct Segment3
    {
        public Vector3 StartPoint;
        public Vector3 EndPoint;

        public Segment3(Vector3 startPoint, Vector3 endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }
}
