// Stand-in for the Spine runtime (Spine.Skeleton): no skeleton data is loaded here, so a slot is created the
// first time it is asked for and kept.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        private readonly Dictionary<string, Slot> mSlots = new Dictionary<string, Slot>();

        public Slot FindSlot(string slotName)
        {
            if (!mSlots.TryGetValue(slotName, out Slot slot))
            {
                slot = new Slot(slotName);
                mSlots[slotName] = slot;
            }
            return slot;
        }
    }
}
