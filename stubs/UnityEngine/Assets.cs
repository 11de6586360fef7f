// Stand-in for the Unity engine: textures, fonts, materials, sounds, renderers, cameras, GUI
// elements and box colliders, holding what the game's scripts set and read.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material shown;

        public Material material
        {
            // Unlike Unity, which returns a copy of the shared material, this gives a blank
            // Material made on first read.
            get { return shown ?? (shown = new Material()); }
            set { shown = value; }
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false when a
            // non-looping clip ends.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip sound, float volumeScale)
        {
            Debug.Log("Sound: " + sound);
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    /// <summary>Placed at its transform's position in screen fractions, as in Unity.</summary>
    public class GUIText : Behaviour
    {
        Material fontMaterial;
        public string text;
        public Font font;
        public int fontSize;
        public TextAnchor anchor;

        public Material material
        {
            get { return fontMaterial ?? (fontMaterial = new Material()); }
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual bool Overlaps(Collider other)
        {
            return false;
        }
    }

    /// <summary>Its world bounds follow the transform's position and scale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Overlaps(Collider other)
        {
            var box = other as BoxCollider;
            if (box == null)
            {
                return false;
            }
            // Rotation is ignored here, so boxes act axis-aligned, unlike Unity's colliders, which
            // turn with their transform.
            Vector3 a = transform.position + Vector3.Scale(center, transform.lossyScale), b = box.transform.position + Vector3.Scale(box.center, box.transform.lossyScale);
            Vector3 sizeA = Vector3.Scale(size, transform.lossyScale), sizeB = Vector3.Scale(box.size, box.transform.lossyScale);
            return Mathf.Abs(a.x - b.x) * 2 < Mathf.Abs(sizeA.x) + Mathf.Abs(sizeB.x)
                && Mathf.Abs(a.y - b.y) * 2 < Mathf.Abs(sizeA.y) + Mathf.Abs(sizeB.y)
                && Mathf.Abs(a.z - b.z) * 2 < Mathf.Abs(sizeA.z) + Mathf.Abs(sizeB.z);
        }
    }
}
