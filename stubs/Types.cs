// Stand-in for Unity (UnityEngine): value types, helpers and the components the scripts use, with
// only the members that they and the host call. No physics, rendering or sound: a Rigidbody only
// keeps its velocity and an AudioSource only whether it plays.
using System;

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

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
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

        /// <summary>
        /// Angles in degrees, turned about z, then x, then y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            Quaternion aboutX = About(x, 1, 0, 0);
            Quaternion aboutY = About(y, 0, 1, 0);
            Quaternion aboutZ = About(z, 0, 0, 1);
            return aboutY * aboutX * aboutZ;
        }

        static Quaternion About(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>
        /// Components are compared exactly here, whereas Unity's Color equality treats colours
        /// whose difference is below a small tolerance as equal.
        /// </summary>
        public static bool operator ==(Color left, Color right)
        {
            return left.r == right.r && left.g == right.g && left.b == right.b && left.a == right.a;
        }

        public static bool operator !=(Color left, Color right)
        {
            return !(left == right);
        }

        public override bool Equals(object other)
        {
            return other is Color color && this == color;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b)
        {
            return Math.Max(a, b);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// An integer from min up to, not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width
        {
            // A fixed width, whereas Unity gives the current screen or window width in pixels.
            get { return 1920; }
        }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        Material shared;

        /// <summary>
        /// Reading it while it is unset gives a new white material.
        /// </summary>
        public Material material
        {
            get { return shared ?? (shared = new Material()); }
            set { shared = value; }
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(Collider collider)
        {
            this.collider = collider;
        }

        public Collider collider { get; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    /// <summary>
    /// Nothing moves bodies: a force only adds to the velocity (force × 0.02, mass 1).
    /// </summary>
    public class Rigidbody : Component
    {
        bool awake;

        public Vector3 velocity;

        /// <summary>
        /// The force does not wake the body: IsSleeping stays true until WakeUp, while in Unity
        /// adding a force wakes a sleeping Rigidbody.
        /// </summary>
        public void AddForce(float x, float y, float z)
        {
            velocity = velocity + new Vector3(x * 0.02f, y * 0.02f, z * 0.02f);
        }

        public bool IsSleeping()
        {
            return !awake;
        }

        public void WakeUp()
        {
            awake = true;
        }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// There is no clip: isPlaying stays true until Stop, whereas in Unity it turns false once
        /// a non-looping clip has finished.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class CanvasRenderer : Component
    {
        Color color = new Color(1, 1, 1);

        public void SetColor(Color color)
        {
            this.color = color;
        }

        public Color GetColor()
        {
            return color;
        }
    }
}
