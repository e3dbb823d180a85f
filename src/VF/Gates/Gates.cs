/*
 * Represents a blocker whose unlocked flag starts false and can only be set to true.
 */
using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Gates.Logic
{
    public class Sector3BlockerObjectManager : ObjectManager
    {
        public bool IsUnlocked { get; private set; }

        public void ForceUnlocked() => IsUnlocked = true;
    }
}
