/*
 * Tracks ability experience per scheme: AbilitiesPlayerManager creates an Ability the first time a
 * scheme is asked for and returns that same instance afterwards, and experience changes only
 * through AddExperience.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Abilities.Data
{
    public class AbilitySchemeSO : DatabaseElementSO { }

    public class AbilitiesDatabaseSO : DatabaseSO<AbilitySchemeSO> { }
}

namespace ElleLia.VF.Abilities.Logic
{
    using ElleLia.VF.Abilities.Data;

    public class Ability
    {
        public float Experience { get; private set; }

        /// <summary>
        /// Adds without bounds; a negative amount lowers it.
        /// </summary>
        public void AddExperience(float p_amount) => Experience += p_amount;
    }

    public class AbilitiesPlayerManager : ObjectManager
    {
        private readonly Dictionary<AbilitySchemeSO, Ability> _abilities = new Dictionary<AbilitySchemeSO, Ability>();

        public Ability GetAbility(AbilitySchemeSO p_scheme)
        {
            if (!_abilities.TryGetValue(p_scheme, out Ability v_ability))
                _abilities.Add(p_scheme, v_ability = new Ability());
            return v_ability;
        }
    }
}
