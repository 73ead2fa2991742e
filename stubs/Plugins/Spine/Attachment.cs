// Stand-in for the Spine runtime (Spine.Attachment): a named attachment.
namespace Spine
{
    public class Attachment
    {
        public Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
