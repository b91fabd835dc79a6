// Stand-in for UnityEngine.Material and Shader: a material keeps its shader, main texture and
// the float values set on it; nothing is drawn. Shader.Find gives a shader of that name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        // Made on the first SetFloat: a blank material loaded as a placeholder runs no constructor.
        private Dictionary<string, float> floats;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            if (source.floats != null) floats = new Dictionary<string, float>(source.floats);
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public float GetFloat(string name)
        {
            float value = 0f;
            if (floats != null) floats.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            if (floats == null) floats = new Dictionary<string, float>();
            floats[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 offset)
        {
        }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
