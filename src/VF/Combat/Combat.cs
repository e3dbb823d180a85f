/*
 * Handles player combat state. A hit lowers the HP statistic, which is found through the player's
 * container and the statistics manager. A flag records which arms pose the bow aim uses, and each
 * toggle flips it.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;

namespace ElleLia.VF.Combat.Data
{
    public record HitArgs(IObjectContainer Attacker, float Damage);
}

namespace ElleLia.VF.Combat.Logic
{
    using ElleLia.VF.Combat.Data;

    public interface ITarget
    {
        void Hit(HitArgs p_args);
    }

    public interface IAttackerPlayer
    {
        void ToggleAlternativeBowArms();
    }

    public class CombatPlayerManager : ObjectManager, ITarget, IAttackerPlayer
    {
        /// <summary>
        /// The id under which Hit looks up the exhaustible HP statistic.
        /// </summary>
        private const uint HP_STATISTIC_ID = 196619u;

        /// <summary>
        /// Which arms position the bow aim uses.
        /// </summary>
        public bool UsesAlternativeBowArms { get; private set; }

        /// <summary>
        /// Lowers HP through SetValue, so an unchangeable HP holds.
        /// </summary>
        public void Hit(HitArgs p_args)
        {
            ExhaustibleStatistic v_hp = Container.GetElement<IStatisticsObjectManager>().GetExhaustibleStatistic(new UintID(HP_STATISTIC_ID));
            // The value passed on is the current value minus the damage: 100 HP hit for 30 asks
            // SetValue for 70.
            v_hp.SetValue(v_hp.Value - p_args.Damage);
        }

        public void ToggleAlternativeBowArms() => UsesAlternativeBowArms = !UsesAlternativeBowArms;
    }
}
