// Stand-in for Unity's UnityEngine.Material: a render material; a blank placeholder (nothing is rendered).
namespace UnityEngine
{
    public class Material : Object
    {
    }
}
