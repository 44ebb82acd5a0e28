// Stand-in for the Unity engine: vectors, rotations, colours; rotation and matrix work hands on to System.Numerics.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        /// <summary>Unsigned angle in degrees; 0 when either vector is zero.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = (float)Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            return lengths < 1e-15f ? 0 : (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public Vector3 normalized { get { float length = (float)Math.Sqrt(sqrMagnitude); return length > 1e-5f ? this * (1 / length) : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

        internal N.Vector3 Num { get { return new N.Vector3(x, y, z); } }
        internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
        public override string ToString() { return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})"); }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        private Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
        }

        public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
        {
            N.Vector3 from = N.Vector3.Normalize(fromDirection.Num), to = N.Vector3.Normalize(toDirection.Num);
            N.Vector3 axis = N.Vector3.Cross(from, to);
            float dot = Math.Clamp(N.Vector3.Dot(from, to), -1, 1);
            if (axis.LengthSquared() < 1e-12f)
            {
                if (dot > 0)
                {
                    return identity;
                }
                axis = N.Vector3.Cross(from, Math.Abs(from.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY);
            }
            return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), (float)Math.Acos(dot)));
        }

        public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(N.Quaternion.Inverse(rotation.q)); }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
        public static Vector3 operator *(Quaternion rotation, Vector3 point) { return Vector3.From(N.Vector3.Transform(point.Num, rotation.q)); }
    }

    public struct Matrix4x4
    {
        private N.Matrix4x4 m;

        public static Matrix4x4 identity { get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; } }

        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale)
        {
            return new Matrix4x4 { m = N.Matrix4x4.CreateScale(scale.Num) * N.Matrix4x4.CreateFromQuaternion(rotation.q) * N.Matrix4x4.CreateTranslation(position.Num) };
        }

        public Matrix4x4 inverse { get { N.Matrix4x4.Invert(m, out N.Matrix4x4 result); return new Matrix4x4 { m = result }; } }

        public Vector3 MultiplyVector(Vector3 vector) { return Vector3.From(N.Vector3.TransformNormal(vector.Num, m)); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0, 1); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public override string ToString() { return FormattableString.Invariant($"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})"); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
    }

    /// <summary>
    /// Only the raw value is kept here. Unity's LayerMask also converts implicitly to and from int,
    /// which this stub does not.
    /// </summary>
    public struct LayerMask
    {
        public int value;
    }
}
