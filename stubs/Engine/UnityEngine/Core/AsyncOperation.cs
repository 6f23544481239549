// Stand-in for UnityEngine.AsyncOperation: a coroutine that yields it waits until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
    }
}
