/*
 * Holds only a delegate type, for callbacks that are handed a Texture2D.
 */
using UnityEngine;

namespace Race
{
    public class JWAsyncLoadTexture
    {
        public delegate void TextureDelegate(Texture2D texture);
    }
}
