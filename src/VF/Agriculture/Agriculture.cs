/*
 * Fields add up growth minutes, never past their own ripening limit, and the scene manager
 * advances every field in its list by the same number of minutes on each tick.
 */
using System;
using System.Collections.Generic;

namespace ElleLia.VF.Agriculture.Logic
{
    public class Field
    {
        private readonly ulong _ripeningMinutes;

        public ulong CropMinutes { get; private set; }

        public Field(ulong p_ripeningMinutes) => _ripeningMinutes = p_ripeningMinutes;

        /// <summary>
        /// With 100 ripening minutes, 90 already grown and a tick of 30, the result is 100, not
        /// 120.
        /// </summary>
        public void Grow(ulong p_minutes) => CropMinutes = Math.Min(_ripeningMinutes, CropMinutes + p_minutes);
    }

    public interface IAgricultureSceneManager
    {
        void TickFields(ulong p_minutes);
    }

    public class AgricultureSceneManager : IAgricultureSceneManager
    {
        public List<Field> Fields { get; } = new List<Field>();

        public void TickFields(ulong p_minutes) => Fields.ForEach(f => f.Grow(p_minutes));
    }
}
