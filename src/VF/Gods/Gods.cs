/*
 * Ritual configs may name a god. The scene manager records each processed ritual as an effect
 * holding the god, the ritual and the hours, and keeps it until the effects are cleared.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Gods.Data
{
    public class GodSchemeSO : DatabaseElementSO { }

    public class RituralConfigSO : DatabaseElementSO
    {
        /// <summary>
        /// May be null.
        /// </summary>
        public GodSchemeSO God { get; set; }
    }

    public class RitualsDatabaseSO : DatabaseSO<RituralConfigSO> { }
}

namespace ElleLia.VF.Gods.Logic
{
    using ElleLia.VF.Gods.Data;

    public record RitualEffect(GodSchemeSO God, RituralConfigSO Ritual, int Hours);

    public interface IRitualsSceneManager
    {
        void ProcessRitual(GodSchemeSO p_god, RituralConfigSO p_ritual, int p_hours);

        void ClearRitualsEffects();
    }

    public class RitualsSceneManager : IRitualsSceneManager
    {
        public List<RitualEffect> Effects { get; } = new List<RitualEffect>();

        /// <summary>
        /// Only appends a record, so the same ritual processed twice gives two entries, and the god
        /// passed need not match the config's own God.
        /// </summary>
        public void ProcessRitual(GodSchemeSO p_god, RituralConfigSO p_ritual, int p_hours) => Effects.Add(new RitualEffect(p_god, p_ritual, p_hours));

        public void ClearRitualsEffects() => Effects.Clear();
    }
}
