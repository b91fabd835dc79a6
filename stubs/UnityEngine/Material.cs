// Stand-in for UnityEngine.Material and Shader: a material keeps its shader, main texture and
// the float and texture-offset values set on it; Shader.Find gives a shader of that name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
            textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetTextureOffset(string name, Vector2 offset)
        {
            textureOffsets[name] = offset;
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
