// Stand-in for Unity's UnityEngine.ScriptableObject: a data object that lives outside the scene.
namespace UnityEngine
{
    public abstract class ScriptableObject : Object
    {
    }
}
