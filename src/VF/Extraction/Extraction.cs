using ElleLia.Core.Architecture.Data;
using System;

namespace ElleLia.VF.Extraction.Logic
{
    /// <summary>
    /// A deposit the player extracts resources from; it is destroyed when empty.
    /// </summary>
    public class ExtractionInteractableManager : ObjectManager
    {
        public static bool CHEAT_DEPOSIT_DESTROYER;

        public int Amount { get; set; }

        /// <summary>
        /// Takes up to the amount asked for, or everything while CHEAT_DEPOSIT_DESTROYER is on.
        /// </summary>
        public int Extract(int p_amount)
        {
            int v_taken = CHEAT_DEPOSIT_DESTROYER ? Amount : Math.Min(p_amount, Amount);
            Amount -= v_taken;
            if (Amount == 0)
                Destroy(gameObject);
            return v_taken;
        }
    }
}
