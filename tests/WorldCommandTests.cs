/*
 * Runs the construction, crafting, tax, scene, quest, event and radial-menu cheats against the
 * example scene and reads back what each one changes. The construction test hits elements of the
 * house's two stages, two elements each, flattened in order into four progress values, to show how
 * the three build flags differ.
 */
using ElleLia.Core.Quests.Logic;
using ElleLia.VF.Construction.Logic;
using ElleLia.VF.Construction.Presentation;
using ElleLia.VF.Events.Logic;
using ElleLia.VF.Items.Logic;
using ElleLia.VF.Settlement.Logic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace ElleLia.Tests
{
    public class WorldCommandTests : SceneTest
    {
        [Fact]
        public void ConstructionCheats_ToggleTheirFlags_AndAHitBuildsElementStageOrConstruction()
        {
            ConstructionStage[] v_stages = Game.House.Site.Stages;
            // fc makes one hit finish only the element that was hit.
            Game.Enter("fc");
            v_stages[0].Elements[0].Hit(0.1f);
            Assert.Equal(new[] { 1f, 0f, 0f, 0f }, v_stages.SelectMany(s => s.Elements).Select(e => e.Progress));

            Game.Enter("fc");
            // With fc off and sfc on, a hit on stage 1 finishes both elements of that stage, the
            // last two values.
            Game.Enter("sfc");
            v_stages[1].Elements[0].Hit(0.1f);
            Assert.Equal(new[] { 1f, 0f, 1f, 1f }, v_stages.SelectMany(s => s.Elements).Select(e => e.Progress));

            Game.Enter("sfc");
            v_stages[0].Elements[1].Hit(0.1f);
            // ssfc is switched on after a normal hit left 0.1, and switching it on finishes
            // nothing by itself. The next hit finishes the whole construction.
            Game.Enter("ssfc");
            Assert.Equal(0.1f, v_stages[0].Elements[1].Progress);
            v_stages[1].Elements[1].Hit(0.1f);
            Assert.All(v_stages.SelectMany(s => s.Elements), e => Assert.Equal(1, e.Progress));
        }

        [Fact]
        public void UnlockAllItems_UnlocksEveryItemForCrafting()
        {
            Game.Enter("unlock_all_items");
            Assert.Empty(Get<WorkStationsSceneManager>().LockedItems);
        }

        [Fact]
        public void SpawnTax_PutsEachSettlersTaxIntoTheChest()
        {
            Game.Enter("spawn_settlers 2");
            Game.Enter("spawn_tax");
            // The two settlers together put 50 of item 393217 into the tax chest.
            Assert.Equal(50, Game.TaxChest.Items.Single(i => i.Key.ElementID.Value == 393217).Value);
        }

        [Fact]
        public void SetScene_LoadsTheScene()
        {
            Game.Enter("set_scene 2");
            Assert.Equal(2, SceneManager.LoadedSceneBuildIndex);
        }

        [Fact]
        public void Quests_StartSkipNodesAndFinish()
        {
            QuestSceneManager v_quests = Get<QuestSceneManager>();
            // Hex 80001 is quest 524289, the id checked among the finished quests below.
            Game.Enter("start_quest 80001");
            Game.Enter("skip_quest_node 2");
            // Skipping to node 2 leaves the single active quest with node 2 as its only active
            // node.
            Assert.Equal(2, Assert.Single(Assert.Single(v_quests.ActiveQuests).ActiveNodes).Index);

            Game.Enter("finish_quest 80001");
            Assert.Empty(v_quests.ActiveQuests);
            Assert.Contains(Asset<QuestSchemeSO>(524289), v_quests.FinishedQuests);
        }

        [Fact]
        public void SkipQuestNode_PastTheLastNode_FinishesTheQuest()
        {
            Game.Enter("start_quest 80001");
            // Node 3 lies past this quest's last node, so skipping to it finishes the quest.
            Game.Enter("skip_quest_node 3");
            Assert.Empty(Get<QuestSceneManager>().ActiveQuests);
            Assert.Single(Get<QuestSceneManager>().FinishedQuests);
        }

        [Fact]
        public void Events_DisabledAndEnabled()
        {
            Game.Enter("disable_events");
            Assert.False(Get<EventsSceneManager>().AreEventsActive);
            Game.Enter("enable_events");
            Assert.True(Get<EventsSceneManager>().AreEventsActive);
        }

        [Fact]
        public void UnlockRadial_UnlocksEveryBlockerInTheConstructionMenu()
        {
            Game.Enter("unlock_radial");
            Assert.Equal(2, Get<ElleLia.Core.UI.Logic.UiSceneManager>().GetPanel<ConstructionUIController>(string.Empty).UnlockedBlockers.Count);
        }
    }
}
