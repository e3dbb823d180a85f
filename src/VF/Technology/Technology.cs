/*
 * Holds technologies in a lookup by id, inside a container the manager owns. Each technology's
 * unlocked flag starts false, and Unlock only sets it true.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Technology.Logic
{
    public class Technology
    {
        public bool IsUnlocked { get; private set; }

        public void Unlock() => IsUnlocked = true;
    }

    public class TechnologiesContainer
    {
        public Dictionary<UintID, Technology> TechnologiesLookup { get; } = new Dictionary<UintID, Technology>();
    }

    public interface ITechnologyManager
    {
        TechnologiesContainer TechnologiesContainer { get; }
    }

    public class TechnologyManager : ITechnologyManager
    {
        public TechnologiesContainer TechnologiesContainer { get; } = new TechnologiesContainer();
    }
}
