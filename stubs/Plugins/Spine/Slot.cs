// Stand-in for the Spine runtime (Spine.Slot): a named slot holding its current attachment.
namespace Spine
{
    public class Slot
    {
        public Slot(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Attachment Attachment { get; set; }
    }
}
