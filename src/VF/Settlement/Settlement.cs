/*
 * Settlers are spawned from a prefab, and those that join are kept in a list, read through a
 * filter as the alive settlers. Taxes, consumption and happiness each read that alive set. Taxes
 * pay a fixed amount per settler into a chest. Consumption feeds settlers in list order from one
 * shared food store and sets each settler's fed flag. Happiness is the percentage of settlers
 * whose flag is set, so it reflects the last Consume run.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.VF.Settlement.Data
{
    public class SettlerSchemeSO : DatabaseElementSO
    {
        public float DailyFood { get; set; }
    }

    public class SettlerSchemesDatabaseSO : DatabaseSO<SettlerSchemeSO> { }
}

namespace ElleLia.VF.Settlement.Logic
{
    using ElleLia.VF.Settlement.Data;

    public class SettlerObjectManager : ObjectManager
    {
        public SettlerSchemeSO Scheme { get; set; }

        public bool IsFed { get; set; }
    }

    public interface ISettlersSceneManager
    {
        /// <summary>
        /// The settlement's settlers that are not destroyed.
        /// </summary>
        IEnumerable<SettlerObjectManager> AliveSettlers { get; }

        void CreateSettler(SettlerSchemeSO p_scheme, bool p_joinSettlement, Vector3 p_position, bool p_isSilent = false);
    }

    public class SettlersSceneManager : ISettlersSceneManager
    {
        private readonly List<SettlerObjectManager> _settlers = new List<SettlerObjectManager>();
        private readonly SceneContainer _sceneContainer;
        private readonly GameObject _settlerPrefab;

        /// <summary>
        /// The filter runs again on each enumeration, so every reader sees the list as it is at
        /// that moment; entries are filtered out, never removed.
        /// </summary>
        public IEnumerable<SettlerObjectManager> AliveSettlers => _settlers.Where(s => s != null);

        public SettlersSceneManager(SceneContainer p_sceneContainer, GameObject p_settlerPrefab)
        {
            _sceneContainer = p_sceneContainer;
            _settlerPrefab = p_settlerPrefab;
        }

        public void CreateSettler(SettlerSchemeSO p_scheme, bool p_joinSettlement, Vector3 p_position, bool p_isSilent = false)
        {
            // p_isSilent only skips the arrival log; the settler is still created.
            if (!p_isSilent)
                Debug.Log($"{p_scheme.name} arrived");

            // Every call instantiates a settler at the given position. It enters the list only
            // when p_joinSettlement is true, so a settler that does not join is not taxed, fed or
            // counted for happiness.
            SettlerObjectManager v_settler = _sceneContainer.InstantiatePrefab(_settlerPrefab, p_position, Quaternion.identity).GetElement<SettlerObjectManager>();
            v_settler.Scheme = p_scheme;
            if (p_joinSettlement)
                _settlers.Add(v_settler);
        }
    }

    public interface ITaxesSceneManager
    {
        void Collect();
    }

    public class TaxesSceneManager : ITaxesSceneManager
    {
        private readonly SceneContainer _sceneContainer;
        private readonly ISettlersSceneManager _settlersSceneManager;
        private readonly InventoryObjectManager _taxChest;
        private readonly ItemSchemeSO _coin;
        /// <summary>
        /// Collect pays the whole tax in one Add: with 4 alive settlers and 5 per settler, it adds
        /// 20 coins. It also calls Add with 0 when no settlers are alive.
        /// </summary>
        private readonly int _taxPerSettler;

        public TaxesSceneManager(SceneContainer p_sceneContainer, ISettlersSceneManager p_settlersSceneManager, InventoryObjectManager p_taxChest, ItemSchemeSO p_coin, int p_taxPerSettler)
        {
            _sceneContainer = p_sceneContainer;
            _settlersSceneManager = p_settlersSceneManager;
            _taxChest = p_taxChest;
            _coin = p_coin;
            _taxPerSettler = p_taxPerSettler;
        }

        /// <summary>
        /// Puts each alive settler's tax into the tax chest.
        /// </summary>
        public void Collect() => _taxChest.Add(_coin.CreateEntityInstance(_sceneContainer), _settlersSceneManager.AliveSettlers.Count() * _taxPerSettler);
    }

    public class ConsumptionSceneManager
    {
        private readonly ISettlersSceneManager _settlersSceneManager;

        /// <summary>
        /// The settlement's food store.
        /// </summary>
        public float Food { get; set; }

        public ConsumptionSceneManager(ISettlersSceneManager p_settlersSceneManager) => _settlersSceneManager = p_settlersSceneManager;

        /// <summary>
        /// Each alive settler eats its daily food while the store has enough.
        /// </summary>
        public void Consume()
        {
            foreach (SettlerObjectManager v_settler in _settlersSceneManager.AliveSettlers)
            {
                // Settlers eat in list order from one store, and a settler that cannot get its
                // full ration takes nothing. With 5 food and two settlers needing 3 each, the
                // first eats (5 drops to 2) and the second is marked unfed.
                v_settler.IsFed = Food >= v_settler.Scheme.DailyFood;
                if (v_settler.IsFed)
                    Food -= v_settler.Scheme.DailyFood;
            }
        }
    }

    public class HappinessSceneManager
    {
        private readonly ISettlersSceneManager _settlersSceneManager;

        /// <summary>
        /// The share of fed settlers, in percent.
        /// </summary>
        public float Happiness { get; private set; }

        public HappinessSceneManager(ISettlersSceneManager p_settlersSceneManager) => _settlersSceneManager = p_settlersSceneManager;

        public void ForceHappinessCalculation(bool p_notify)
        {
            // Copied to a list so that the filtered sequence is enumerated once for both counts.
            List<SettlerObjectManager> v_settlers = _settlersSceneManager.AliveSettlers.ToList();
            // With no alive settlers, happiness is set to 0 rather than divided by zero. Otherwise
            // 3 fed out of 4 gives 75.
            Happiness = v_settlers.Count == 0 ? 0 : 100f * v_settlers.Count(s => s.IsFed) / v_settlers.Count;
            // p_notify only controls the log; the new value is stored either way.
            if (p_notify)
                Debug.Log($"Settlement happiness: {Happiness}%");
        }
    }
}
