// A plain stand-in for the Unity engine, which these machines lack: vectors, rotations, time and
// the small helpers that the scripts call.
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        /// <summary>
        /// One step of a critically damped spring toward target, x'' + 2w x' + w^2 x = 0 with
        /// w = 2 / smoothTime, solved exactly: x(t) = (x0 + (v0 + w x0) t) e^-wt and
        /// v(t) = (v0 - w (v0 + w x0) t) e^-wt, where x is the distance left to the target.
        /// </summary>
        public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime)
        {
            float w = 2 / smoothTime, t = Time.deltaTime, decay = MathF.Exp(-w * t);
            Vector2 x0 = current - target, k = (currentVelocity + w * x0) * t;
            currentVelocity = (currentVelocity - w * k) * decay;
            return target + (x0 + k) * decay;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    }

    public struct Quaternion
    {
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(V(axis)), angle * MathF.PI / 180));

        /// <summary>
        /// The rotation that turns z onto forward and y onto upwards, made square to forward; none
        /// when upwards is zero or along forward.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            N.Vector3 f = N.Vector3.Normalize(V(forward)), r = N.Vector3.Cross(V(upwards), f);
            if (r.LengthSquared() < 1e-12f) return identity;
            r = N.Vector3.Normalize(r);
            N.Vector3 u = N.Vector3.Cross(f, r);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(
                new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
        }

        /// <summary>Turns from toward to by at most maxDegreesDelta, along the shorter way.</summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float angle = 2 * MathF.Acos(MathF.Min(MathF.Abs(N.Quaternion.Dot(from.q, to.q)), 1)) * 180 / MathF.PI;
            return angle <= maxDegreesDelta ? to : new Quaternion(N.Quaternion.Slerp(from.q, to.q, maxDegreesDelta / angle));
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 p = N.Vector3.Transform(V(point), rotation.q);
            return new Vector3(p.X, p.Y, p.Z);
        }

        static N.Vector3 V(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    }

    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);
        public static float Clamp(float value, float min, float max) => MathF.Min(MathF.Max(value, min), max);
    }

    public static class Random
    {
        /// <summary>From 0 to 1, both ends included, in steps of 2^-24.</summary>
        public static float value => System.Random.Shared.Next(0x1000001) / (float)0x1000000;
        /// <summary>From min to max, both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
        /// <summary>From min up to max, max left out.</summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        /// <summary>Each frame is one step of 0.02 s, scaled by timeScale.</summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)now;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
