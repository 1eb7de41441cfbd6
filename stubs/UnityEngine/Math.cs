// A plain stand-in for the Unity engine: vectors, rotations and random numbers.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            return System.MathF.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        // Moves current toward target by at most maxDistanceDelta, never past it.
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float share = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * share, current.y + (target.y - current.y) * share, current.z + (target.z - current.z) * share);
        }
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion value;

        internal Quaternion(System.Numerics.Quaternion value)
        {
            this.value = value;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
