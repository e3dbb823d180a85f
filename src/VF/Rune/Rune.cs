/*
 * Groups runes in arrays, one per aett. Filling an aett marks every rune in the array at that
 * index as filled.
 */
using System.Collections.Generic;

namespace ElleLia.VF.Rune.Logic
{
    public class Rune
    {
        public bool IsFilled { get; private set; }

        public void Fill() => IsFilled = true;
    }

    public interface IRunesSceneManager
    {
        void FillAett(uint p_index);
    }

    public class RunesSceneManager : IRunesSceneManager
    {
        /// <summary>
        /// The runes, in their families (aettir).
        /// </summary>
        public List<Rune[]> Aetts { get; } = new List<Rune[]>();

        public void FillAett(uint p_index)
        {
            // The uint index is cast to int, and an index outside the list throws
            // ArgumentOutOfRangeException.
            foreach (Rune v_rune in Aetts[(int)p_index])
            {
                v_rune.Fill();
            }
        }
    }
}
