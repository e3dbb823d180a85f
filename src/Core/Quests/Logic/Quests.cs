/*
 * Quests advance through their nodes one at a time: a Quest starts with node 0 active, and
 * completing node i activates node i + 1 until NodesCount is reached, when the quest asks its
 * manager to finish it. QuestSceneManager keeps at most one active quest per scheme and moves
 * finished schemes from the active list into FinishedQuests.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;
using System.Linq;

namespace ElleLia.Core.Quests.Logic
{
    public class QuestSchemeSO : DatabaseElementSO
    {
        public int NodesCount { get; set; }
    }

    public class QuestsDatabaseSO : DatabaseSO<QuestSchemeSO> { }

    public class QuestNode
    {
        private readonly Quest _quest;

        public int Index { get; }

        public QuestNode(Quest p_quest, int p_index)
        {
            _quest = p_quest;
            Index = p_index;
        }

        /// <summary>
        /// Completes this node.
        /// </summary>
        public void PublishOnProcess() => _quest.CompleteNode(this);
    }

    public class Quest
    {
        private readonly IQuestSceneManager _questSceneManager;

        public QuestSchemeSO Scheme { get; }

        public List<QuestNode> ActiveNodes { get; } = new List<QuestNode>();

        public Quest(IQuestSceneManager p_questSceneManager, QuestSchemeSO p_scheme)
        {
            _questSceneManager = p_questSceneManager;
            Scheme = p_scheme;
            // A scheme with no nodes starts with no active node.
            if (p_scheme.NodesCount > 0)
                ActiveNodes.Add(new QuestNode(this, 0));
        }

        /// <summary>
        /// Makes the next node active; after the last one the quest is finished.
        /// </summary>
        public void CompleteNode(QuestNode p_node)
        {
            // Removed first, so the finished node never sits beside its successor.
            ActiveNodes.Remove(p_node);
            // With NodesCount 3, completing index 0 adds 1, index 1 adds 2, and index 2 finishes
            // the quest since 3 < 3 fails.
            if (p_node.Index + 1 < Scheme.NodesCount)
                ActiveNodes.Add(new QuestNode(this, p_node.Index + 1));
            else
                _questSceneManager.FinishQuest(Scheme);
        }
    }

    public interface IQuestSceneManager
    {
        IEnumerable<Quest> ActiveQuests { get; }

        QuestsDatabaseSO Database { get; }

        void StartQuest(QuestSchemeSO p_scheme);

        void FinishQuest(QuestSchemeSO p_scheme);
    }

    public class QuestSceneManager : IQuestSceneManager
    {
        private readonly List<Quest> _activeQuests = new List<Quest>();

        public IEnumerable<Quest> ActiveQuests => _activeQuests;

        public HashSet<QuestSchemeSO> FinishedQuests { get; } = new HashSet<QuestSchemeSO>();

        public QuestsDatabaseSO Database { get; }

        public QuestSceneManager(QuestsDatabaseSO p_database) => Database = p_database;

        public void StartQuest(QuestSchemeSO p_scheme)
        {
            // Only active quests are checked, so a finished scheme can be started again.
            if (_activeQuests.All(q => q.Scheme != p_scheme))
                _activeQuests.Add(new Quest(this, p_scheme));
        }

        public void FinishQuest(QuestSchemeSO p_scheme)
        {
            _activeQuests.RemoveAll(q => q.Scheme == p_scheme);
            // A HashSet, so finishing the same scheme twice records it once.
            FinishedQuests.Add(p_scheme);
        }
    }
}
