/*
 * Traders draw random assortments from an item database. The trade manager compares its trade day
 * with the clock's current day number, stores a trade level, and has a cheat that moves the trade
 * day to today.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.DateTime.Logic;
using ElleLia.VF.Items.Data;
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.VF.Trade.Logic
{
    public class TraderObjectManager : ObjectManager
    {
        public ItemsDatabaseSO Items { get; set; }

        public int AssortmentSize { get; set; }

        public List<ItemSchemeSO> Assortment { get; } = new List<ItemSchemeSO>();

        /// <summary>
        /// Picks a new random assortment from the items database.
        /// </summary>
        public void RefreshAssortment()
        {
            Assortment.Clear();
            for (int i = 0; i < AssortmentSize; i++)
            {
                // Draws with replacement, so an item can appear more than once. The int form of
                // Random.Range excludes its upper bound, so indices run from 0 to Length - 1, and
                // an empty database throws here.
                Assortment.Add(Items.Elements[Random.Range(0, Items.Elements.Length)]);
            }
        }
    }

    public class TradeSceneManager
    {
        private readonly DateTimeSceneManager _dateTimeSceneManager;

        public int TradeDay { get; private set; }

        public byte TradeLevel { get; private set; }

        public List<TraderObjectManager> Traders { get; } = new List<TraderObjectManager>();

        /// <summary>
        /// True only when the day numbers match exactly, so a trade day that has passed never
        /// becomes true again unless it is moved.
        /// </summary>
        public bool IsTradeDayToday => TradeDay == _dateTimeSceneManager.Day.Number;

        public TradeSceneManager(DateTimeSceneManager p_dateTimeSceneManager, int p_tradeDay)
        {
            _dateTimeSceneManager = p_dateTimeSceneManager;
            TradeDay = p_tradeDay;
        }

        public void SetTraderDayTodayCheat() => TradeDay = _dateTimeSceneManager.Day.Number;

        public void SetTradeLevel(byte p_level) => TradeLevel = p_level;
    }
}
