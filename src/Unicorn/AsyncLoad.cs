/*
 * Declares only a callback delegate type that takes one UnityEngine.Object.
 */
namespace Unicorn
{
    public class AsyncLoad
    {
        public delegate void CallBack(UnityEngine.Object obj);
    }
}
