// Stand-in for Unity: cameras, renderers, texts, images and sound. Nothing is drawn or played: each
// keeps what the scripts set, and Engine.Drawn lists what would be drawn. Written from the scripts'
// calls, not from Unity's source.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera in play.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Engine.InPlay())
                {
                    if (gameObject.GetComponent<Camera>() != null)
                    {
                        return gameObject.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Screen units are world units here.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[0];

        public int positionCount { get { return mPositions.Length; } }

        public void SetPositions(Vector3[] positions) { mPositions = (Vector3[])positions.Clone(); }
        public Vector3 GetPosition(int index) { return mPositions[index]; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Material : Object
    {
        Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 value) { mOffsets[name] = value; }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return mOffsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }
    }

    /// <summary>
    /// Blank art.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Blank sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Nothing sounds here.
        /// </summary>
        public void Play() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }
}
