// Stand-in for Unity's Vector3.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public override string ToString()
        {
            // Unity rounds to fixed decimals; this prints plain floats.
            return $"({x}, {y}, {z})";
        }
    }
}
