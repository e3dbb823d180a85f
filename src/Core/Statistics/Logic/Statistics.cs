/*
 * Player statistics come in two kinds: a Statistic is a fixed base plus the sum of its modifiers,
 * recomputed on each read, and an ExhaustibleStatistic is a stored value kept within its bounds by
 * SetValue and lockable against change. StatisticsObjectManager holds both lists and finds entries
 * by UintID.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.Core.Statistics.Logic
{
    public interface IStatisticsObjectManager
    {
        List<Statistic> Statistics { get; }

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        Statistic GetStatistic(UintID p_id);

        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        ExhaustibleStatistic GetExhaustibleStatistic(UintID p_id);
    }

    public class StatisticsObjectManager : ObjectManager, IStatisticsObjectManager
    {
        public List<Statistic> Statistics { get; } = new List<Statistic>();

        public List<ExhaustibleStatistic> ExhaustibleStatistics { get; } = new List<ExhaustibleStatistic>();

        /// <summary>
        /// First entry with an equal id, compared by UintID's value equality.
        /// </summary>
        public Statistic GetStatistic(UintID p_id) => Statistics.FirstOrDefault(s => s.ID == p_id);

        public ExhaustibleStatistic GetExhaustibleStatistic(UintID p_id) => ExhaustibleStatistics.FirstOrDefault(s => s.ID == p_id);
    }

    public class StatisticModifier
    {
        public float Value { get; set; }
    }

    public class Statistic
    {
        private readonly List<StatisticModifier> _modifiers = new List<StatisticModifier>();
        private readonly float _baseValue;

        public UintID ID { get; }

        /// <summary>
        /// Base 10 with modifiers 2 and -3 reads 9; modifiers are held by reference, so changing
        /// one's Value changes later reads.
        /// </summary>
        public float Value => _baseValue + _modifiers.Sum(m => m.Value);

        public Statistic(UintID p_id, float p_baseValue)
        {
            ID = p_id;
            _baseValue = p_baseValue;
        }

        public void AddModifier(StatisticModifier p_modifier) => _modifiers.Add(p_modifier);
    }

    /// <summary>
    /// A value between Min and Max that is used up and refilled, like health or stamina.
    /// </summary>
    public class ExhaustibleStatistic
    {
        private readonly float _min;
        private readonly float _max;
        private bool _isUnchangeable;

        public UintID ID { get; }

        public float Value { get; private set; }

        public ExhaustibleStatistic(UintID p_id, float p_min, float p_max, float p_value)
        {
            ID = p_id;
            _min = p_min;
            _max = p_max;
            // The starting value is stored without clamping.
            Value = p_value;
        }

        public void SetValue(float p_value)
        {
            // With bounds 0 and 50, 70 becomes 50 and -5 becomes 0; while unchangeable, the call
            // does nothing.
            if (!_isUnchangeable)
                Value = Mathf.Clamp(p_value, _min, _max);
        }

        /// <summary>
        /// Also ignored while unchangeable.
        /// </summary>
        public void SetValueToMax() => SetValue(_max);

        public void SetIsUnchangeable(bool p_isUnchangeable) => _isUnchangeable = p_isUnchangeable;
    }
}
