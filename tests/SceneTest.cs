using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Example;
using ElleLia.VF.Items.Inventory.Logic;
using System;
using System.IO;
using System.Linq;
using Xunit;

// The engine's statics (time, objects, input) are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElleLia.Tests
{
    /// <summary>
    /// Each test gets the scene the example builds, with the console opened by its ToggleConsole action.
    /// </summary>
    public abstract class SceneTest
    {
        protected readonly GameScene Game = GameScene.Build();

        protected SceneTest() => Game.Perform(Game.ToggleConsole);

        protected T Get<T>() => Game.Scene.GetElement<T>();

        protected T Player<T>() => Game.Player.GetElement<T>();

        protected T Asset<T>(uint p_id) where T : DatabaseElementSO => Game.Scene.Project.Databases.GetDatabaseElement<T>(p_id);

        protected ExhaustibleStatistic Hp => Player<IStatisticsObjectManager>().GetExhaustibleStatistic(new UintID(196619));

        protected int Amount(uint p_itemId) => Player<InventoryObjectManager>().Items.FirstOrDefault(i => i.Key.ElementID.Value == p_itemId).Value;

        /// <summary>
        /// What the engine's console shows while the lines are entered.
        /// </summary>
        protected string Log(params string[] p_lines)
        {
            TextWriter v_out = Console.Out;
            StringWriter v_log = new StringWriter();
            Console.SetOut(v_log);
            try
            {
                Array.ForEach(p_lines, Game.Enter);
            }
            finally
            {
                Console.SetOut(v_out);
            }
            return v_log.ToString();
        }
    }
}
