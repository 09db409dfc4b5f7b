// Stand-in for the Unity engine's math and value types (plain stand-in: Vector2/3/4, Quaternion, Matrix4x4, Color, Mathf, Random).
using System.Globalization;

namespace UnityEngine {

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
    public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
    }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
    public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
    public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
    public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)System.Math.Sqrt(sqrMagnitude); } }
    public Vector3 normalized {
        get { float m = magnitude; return m > 1e-5f ? this / m : zero; }
    }

    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
    internal static Vector3 Cross(Vector3 a, Vector3 b) {
        return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    // Equal when closer than 1e-5, as the engine compares vectors.
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object o) { return o is Vector3 v && x == v.x && y == v.y && z == v.z; }
    public override int GetHashCode() { return System.HashCode.Combine(x, y, z); }
    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }
}

public struct Vector4 {
    public float x, y, z, w;
    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public float this[int i] {
        get {
            switch (i) { case 0: return x; case 1: return y; case 2: return z; case 3: return w; }
            throw new System.IndexOutOfRangeException("Vector4 index " + i);
        }
        set {
            switch (i) {
                case 0: x = value; break; case 1: y = value; break;
                case 2: z = value; break; case 3: w = value; break;
                default: throw new System.IndexOutOfRangeException("Vector4 index " + i);
            }
        }
    }
    public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
    public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
}

public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    // Degrees; applied about z, then x, then y, as the engine does.
    public static Quaternion Euler(float ex, float ey, float ez) {
        float hx = ex * Mathf.Deg2Rad * 0.5f, hy = ey * Mathf.Deg2Rad * 0.5f, hz = ez * Mathf.Deg2Rad * 0.5f;
        var qx = new Quaternion(Mathf.Sin(hx), 0f, 0f, Mathf.Cos(hx));
        var qy = new Quaternion(0f, Mathf.Sin(hy), 0f, Mathf.Cos(hy));
        var qz = new Quaternion(0f, 0f, Mathf.Sin(hz), Mathf.Cos(hz));
        return qy * qx * qz;
    }
    public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }

    // Degrees in [0, 360), the inverse of Euler.
    public Vector3 eulerAngles {
        get {
            float r02 = 2f * (x * z + y * w), r22 = 1f - 2f * (x * x + y * y);
            float r10 = 2f * (x * y + z * w), r11 = 1f - 2f * (x * x + z * z);
            float r12 = 2f * (y * z - x * w);
            float r00 = 1f - 2f * (y * y + z * z), r20 = 2f * (x * z - y * w);
            float ax = Mathf.Asin(Mathf.Clamp(-r12, -1f, 1f)), ay, az;
            if (Mathf.Abs(r12) < 0.99999f) {
                ay = Mathf.Atan2(r02, r22);
                az = Mathf.Atan2(r10, r11);
            } else {
                ay = Mathf.Atan2(-r20, r00);
                az = 0f;
            }
            return new Vector3(Wrap(ax * Mathf.Rad2Deg), Wrap(ay * Mathf.Rad2Deg), Wrap(az * Mathf.Rad2Deg));
        }
    }
    static float Wrap(float deg) {
        deg %= 360f;
        if (deg < 0f) deg += 360f;
        return deg >= 359.9999f ? 0f : deg;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
        return new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }
    public static Vector3 operator *(Quaternion q, Vector3 v) {
        var u = new Vector3(q.x, q.y, q.z);
        Vector3 t = 2f * Vector3.Cross(u, v);
        return v + q.w * t + Vector3.Cross(u, t);
    }
    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
    }
}

// Fields are named m<row><column>; the [int] indexer is column-major (index = row + 4 * column).
public struct Matrix4x4 {
    public float m00, m10, m20, m30;
    public float m01, m11, m21, m31;
    public float m02, m12, m22, m32;
    public float m03, m13, m23, m33;

    public static Matrix4x4 identity {
        get { var m = new Matrix4x4(); m.m00 = m.m11 = m.m22 = m.m33 = 1f; return m; }
    }

    public float this[int row, int column] {
        get { return this[row + column * 4]; }
        set { this[row + column * 4] = value; }
    }
    public float this[int i] {
        get {
            switch (i) {
                case 0: return m00; case 1: return m10; case 2: return m20; case 3: return m30;
                case 4: return m01; case 5: return m11; case 6: return m21; case 7: return m31;
                case 8: return m02; case 9: return m12; case 10: return m22; case 11: return m32;
                case 12: return m03; case 13: return m13; case 14: return m23; case 15: return m33;
            }
            throw new System.IndexOutOfRangeException("Matrix4x4 index " + i);
        }
        set {
            switch (i) {
                case 0: m00 = value; break; case 1: m10 = value; break; case 2: m20 = value; break; case 3: m30 = value; break;
                case 4: m01 = value; break; case 5: m11 = value; break; case 6: m21 = value; break; case 7: m31 = value; break;
                case 8: m02 = value; break; case 9: m12 = value; break; case 10: m22 = value; break; case 11: m32 = value; break;
                case 12: m03 = value; break; case 13: m13 = value; break; case 14: m23 = value; break; case 15: m33 = value; break;
                default: throw new System.IndexOutOfRangeException("Matrix4x4 index " + i);
            }
        }
    }

    // Translation * rotation * scale.
    public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
        Vector3 cx = q * new Vector3(s.x, 0f, 0f), cy = q * new Vector3(0f, s.y, 0f), cz = q * new Vector3(0f, 0f, s.z);
        var m = new Matrix4x4();
        m.m00 = cx.x; m.m10 = cx.y; m.m20 = cx.z;
        m.m01 = cy.x; m.m11 = cy.y; m.m21 = cy.z;
        m.m02 = cz.x; m.m12 = cz.y; m.m22 = cz.z;
        m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z; m.m33 = 1f;
        return m;
    }

    public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
        var m = new Matrix4x4();
        for (int r = 0; r < 4; r++)
            for (int c = 0; c < 4; c++)
                m[r, c] = a[r, 0] * b[0, c] + a[r, 1] * b[1, c] + a[r, 2] * b[2, c] + a[r, 3] * b[3, c];
        return m;
    }

    // A point: translated, then divided by w.
    public Vector3 MultiplyPoint(Vector3 p) {
        float x = m00 * p.x + m01 * p.y + m02 * p.z + m03;
        float y = m10 * p.x + m11 * p.y + m12 * p.z + m13;
        float z = m20 * p.x + m21 * p.y + m22 * p.z + m23;
        float w = m30 * p.x + m31 * p.y + m32 * p.z + m33;
        // Unlike Unity, which always divides by w, this stub returns the point undivided when w is
        // 0 rather than giving infinities or NaN. Unity's result for w = 1 is the same.
        return w != 0f && w != 1f ? new Vector3(x / w, y / w, z / w) : new Vector3(x, y, z);
    }
    // A direction: the 3x3 part only.
    public Vector3 MultiplyVector(Vector3 v) {
        return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z,
                           m10 * v.x + m11 * v.y + m12 * v.z,
                           m20 * v.x + m21 * v.y + m22 * v.z);
    }
}

public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1f) { }
    public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    public override string ToString() {
        return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }
}

public static class Mathf {
    public const float PI = (float)System.Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Abs(float f) { return System.Math.Abs(f); }
    public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
    public static float Sin(float f) { return (float)System.Math.Sin(f); }
    public static float Cos(float f) { return (float)System.Math.Cos(f); }
    public static float Asin(float f) { return (float)System.Math.Asin(f); }
    public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
    public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
    public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
}

// One shared generator; setting seed starts it again from that seed.
public static class Random {
    static System.Random rng = new System.Random();
    static int lastSeed;

    public static int seed {
        get { return lastSeed; }
        set { lastSeed = value; rng = new System.Random(value); }
    }
    // In [0, 1).
    public static float value { get { return (float)rng.NextDouble(); } }
    // Max exclusive; min when the range is empty.
    public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
}
}
