/*
 * Item schemes from a database become Item instances that point back to their scheme. The
 * work-station manager holds the set of schemes still locked. The pickable manager instantiates a
 * prefab and gives its PickableObjectManager a new item. An inventory counts items per scheme and
 * raises an event on each add unless notifications are muted.
 */
using ElleLia.Core.Architecture.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    using ElleLia.VF.Items.Logic;

    public class ItemData
    {
        public bool CanBeStacked { get; set; }
    }

    public class ItemSchemeSO : DatabaseElementSO
    {
        public ItemData Data { get; set; } = new ItemData();

        /// <summary>
        /// Each call returns a new Item that refers to this scheme.
        /// </summary>
        public Item CreateEntityInstance(SceneContainer p_sceneContainer) => new Item(this);
    }

    public class ItemsDatabaseSO : DatabaseSO<ItemSchemeSO>
    {
        /// <summary>
        /// Null for an unknown id.
        /// </summary>
        public Item CreateEntityInstance(SceneContainer p_sceneContainer, UintID p_id) => GetElementByID(p_id.Value)?.CreateEntityInstance(p_sceneContainer);
    }
}

namespace ElleLia.VF.Items.Logic
{
    using ElleLia.VF.Items.Data;

    public class Item
    {
        public ItemSchemeSO Scheme { get; }

        public Item(ItemSchemeSO p_scheme) => Scheme = p_scheme;
    }

    public interface IWorkStationsSceneManager
    {
        void RemoveItemsFromLocked(ItemSchemeSO p_item);
    }

    public class WorkStationsSceneManager : IWorkStationsSceneManager
    {
        /// <summary>
        /// Items that cannot be crafted yet.
        /// </summary>
        public HashSet<ItemSchemeSO> LockedItems { get; }

        /// <summary>
        /// Built from a copy of the sequence, so a scheme listed twice is held once.
        /// </summary>
        public WorkStationsSceneManager(IEnumerable<ItemSchemeSO> p_lockedItems) => LockedItems = new HashSet<ItemSchemeSO>(p_lockedItems);

        /// <summary>
        /// Removing a scheme that is not in the set changes nothing.
        /// </summary>
        public void RemoveItemsFromLocked(ItemSchemeSO p_item) => LockedItems.Remove(p_item);
    }

    public class PickableObjectManager : ObjectManager
    {
        public Item Item { get; set; }
    }

    public interface IPickableSceneManager
    {
        PickableObjectManager CreatePickable(ItemSchemeSO p_scheme);
    }

    public class PickableSceneManager : IPickableSceneManager
    {
        private readonly SceneContainer _sceneContainer;
        private readonly GameObject _pickablePrefab;

        public PickableSceneManager(SceneContainer p_sceneContainer, GameObject p_pickablePrefab)
        {
            _sceneContainer = p_sceneContainer;
            _pickablePrefab = p_pickablePrefab;
        }

        public PickableObjectManager CreatePickable(ItemSchemeSO p_scheme)
        {
            // Spawns at the origin with no rotation. The next line needs the new instance to carry
            // a PickableObjectManager.
            PickableObjectManager v_pickable = _sceneContainer.InstantiatePrefab(_pickablePrefab, Vector3.zero, Quaternion.identity).GetElement<PickableObjectManager>();
            // Each pickable gets a fresh Item, so two pickables of one scheme never share an Item
            // instance.
            v_pickable.Item = p_scheme.CreateEntityInstance(_sceneContainer);
            return v_pickable;
        }
    }
}

namespace ElleLia.VF.Items.Inventory.Logic
{
    using ElleLia.VF.Items.Data;
    using ElleLia.VF.Items.Logic;

    public class InventoryObjectManager : ObjectManager
    {
        /// <summary>
        /// While this is true, Add still updates the counts but does not raise OnItemAdded.
        /// </summary>
        private bool _areNotificationsMuted;

        public Dictionary<ItemSchemeSO, int> Items { get; } = new Dictionary<ItemSchemeSO, int>();

        public event Action<Item, int> OnItemAdded;

        public void Add(Item p_item, int p_amount)
        {
            // TryGetValue leaves 0 for a scheme not yet held, so a first add of 3 stores 3 and a
            // second add of 2 stores 5.
            Items.TryGetValue(p_item.Scheme, out int v_amount);
            // Counts are keyed by scheme, not by Item instance, so different Items of one scheme
            // add up in one entry. A negative amount lowers the count.
            Items[p_item.Scheme] = v_amount + p_amount;
            if (!_areNotificationsMuted)
                OnItemAdded?.Invoke(p_item, p_amount);
        }

        /// <summary>
        /// Muting and unmuting only set a flag and are not counted, so one Unmute undoes any number
        /// of Mute calls.
        /// </summary>
        public void MuteNotifications() => _areNotificationsMuted = true;

        public void UnmuteNotifications() => _areNotificationsMuted = false;
    }
}
