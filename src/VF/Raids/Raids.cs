/*
 * Holds a list of raid sectors, each with an unlocked flag that starts false and only ever turns
 * true.
 */
using System.Collections.Generic;

namespace ElleLia.VF.Raids.Logic
{
    public class RaidSector
    {
        public bool IsUnlocked { get; private set; }

        public void Unlock() => IsUnlocked = true;
    }

    public interface IRaidsSceneManager
    {
        List<RaidSector> Sectors { get; }
    }

    public class RaidsSceneManager : IRaidsSceneManager
    {
        public List<RaidSector> Sectors { get; } = new List<RaidSector>();
    }
}
