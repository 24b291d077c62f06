using System;
using DataTypes;

namespace DataTypesExample
{
    /// <summary>
    /// Builds a pose from a position and ABC angles, moves a point through it, inverts it and
    /// turns the pose back into ABC angles.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Vector3 position = new Vector3(250f, 100f, 200f);
            Vector3 abc = new Vector3(90f, 0f, 30f);
            Matrix44 pose = new Matrix44(position, abc);
            Console.WriteLine("pose from position " + position + " and ABC " + abc + ":");
            Console.WriteLine(pose);

            Vector3 point = new Vector3(10f, 0f, 0f);
            Vector3 moved = pose * point;
            Console.WriteLine("point " + point + " through the pose: " + moved);

            Matrix44 inverse = Matrix44.inverse(pose);
            Console.WriteLine("inverse of the pose:");
            Console.WriteLine(inverse);
            Console.WriteLine("moved point through the inverse: " + inverse * moved);

            float a = 0, b = 0, c = 0;
            pose.MatrixToABC(ref a, ref b, ref c);
            Console.WriteLine("pose back to ABC: " + new Vector3(a, b, c));
        }
    }
}
