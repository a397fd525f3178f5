// Stand-in for the Unity engine: camera, renderers, sprites, 2D physics, sound, animation and screenshots.
using System;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            // Any active object with a Camera counts here, and the first one found is taken; Unity
            // takes an enabled camera tagged MainCamera.
            get { return Engine.objects.Where(obj => obj.activeInHierarchy).Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null); }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            return new Vector3(transform.position.x + (point.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                transform.position.y + (point.y / Screen.height - 0.5f) * 2 * orthographicSize, point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            return new Vector3(((point.x - transform.position.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((point.y - transform.position.y) / (2 * orthographicSize) + 0.5f) * Screen.height, point.z);
        }
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Sprite : Object
    {
        internal const float Size = 2.56f;

        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public string sortingLayerName;
        public int sortingOrder;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3()); }
        }

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.material = new Material { color = material.color };
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;

        public override Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3(Sprite.Size * transform.localScale.x, Sprite.Size * transform.localScale.y, 0)); }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // Hits the first collider whose object's renderer holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject obj in Engine.objects.Where(obj => obj.activeInHierarchy && obj.GetComponent<Collider2D>() != null))
            {
                // The direction is ignored in this stub and only the origin point is tested; Unity
                // casts a ray along the direction.
                if (obj.GetComponent<Renderer>().bounds.Contains(origin))
                {
                    return new RaycastHit2D { collider = obj.GetComponent<Collider2D>() };
                }
            }
            return new RaycastHit2D();
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            // Prints a line instead of playing; Unity plays the source's assigned clip.
            Console.WriteLine("Sound: " + gameObject.name + " at volume " + AudioListener.volume);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Object
    {
        readonly int width;
        readonly int height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // The stand-in renderer draws nothing, so the screen it copies is blank.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using MemoryStream stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
            return stream.ToArray();
        }
    }
}
