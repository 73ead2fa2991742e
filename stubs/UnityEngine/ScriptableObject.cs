// Stand-in for Unity's UnityEngine.ScriptableObject: a data object that lives outside the scene.
namespace UnityEngine
{
    public abstract class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(System.Type type)
        {
            return (ScriptableObject)System.Activator.CreateInstance(type, true);
        }
    }
}
