// Stand-in for UnityEngine.Quaternion: a plain rotation quaternion with the members the game's scripts use.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        private const double DegToRad = Math.PI / 180.0;
        private const double RadToDeg = 180.0 / Math.PI;

        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        // Degrees; like Unity, the rotation is applied about Z first, then X, then Y.
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * DegToRad * 0.5;
            double hy = y * DegToRad * 0.5;
            double hz = z * DegToRad * 0.5;
            Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return qy * qx * qz;
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double length = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
            if (length < 1e-9)
            {
                return identity;
            }

            double half = angle * DegToRad * 0.5;
            double s = Math.Sin(half) / length;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

        // Rotation that turns Vector3.forward onto forward, keeping Vector3.up as the up hint: a yaw about Y after a
        // pitch about X.
        public static Quaternion LookRotation(Vector3 forward)
        {
            double length = Math.Sqrt((double)forward.x * forward.x + (double)forward.y * forward.y + (double)forward.z * forward.z);
            // A zero-length forward quietly gives the identity here; Unity also logs that the look
            // rotation viewing vector is zero.
            if (length < 1e-9)
            {
                return identity;
            }

            double pitch = -Math.Asin(Math.Clamp(forward.y / length, -1.0, 1.0)) * RadToDeg;
            double yaw = Math.Atan2(forward.x, forward.z) * RadToDeg;
            return Euler((float)pitch, (float)yaw, 0f);
        }

        // Degrees, each in 0..360 (inverse of Euler's Z, X, Y order).
        public Vector3 eulerAngles
        {
            get
            {
                double n = Math.Sqrt((double)x * x + (double)y * y + (double)z * z + (double)w * w);
                if (n < 1e-12)
                {
                    return Vector3.zero;
                }

                double qx = x / n, qy = y / n, qz = z / n, qw = w / n;
                double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
                double m10 = 2.0 * (qx * qy + qw * qz);
                double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
                double m02 = 2.0 * (qx * qz + qw * qy);
                double m12 = 2.0 * (qy * qz - qw * qx);
                double m20 = 2.0 * (qx * qz - qw * qy);
                double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);

                double sinX = Math.Clamp(-m12, -1.0, 1.0);
                double ex = Math.Asin(sinX);
                double ey;
                double ez;
                if (Math.Abs(sinX) < 0.9999999)
                {
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: Y and Z share one axis; put it all in Y.
                    ey = Math.Atan2(-m20, m00);
                    ez = 0.0;
                }

                return new Vector3(Wrap360(ex * RadToDeg), Wrap360(ey * RadToDeg), Wrap360(ez * RadToDeg));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // t = 2 * cross(q.xyz, v); v' = v + w * t + cross(q.xyz, t)
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        private static float Wrap360(double degrees)
        {
            double d = degrees % 360.0;
            if (d < 0.0)
            {
                d += 360.0;
            }

            float f = (float)d;
            return f >= 360f ? 0f : f;
        }
    }
}
