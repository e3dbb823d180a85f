/*
 * Achievements are tracked only as a set of unlocked keys; the scheme overloads forward the
 * scheme's Key to the string versions, so a scheme and its key string act on the same entry.
 */
using ElleLia.Core.Architecture.Data;
using System.Collections.Generic;

namespace ElleLia.VF.Achievements.Data
{
    public class AchievementSchemeSO : DatabaseElementSO
    {
        public string Key { get; set; }
    }

    public class AchievementsDatabaseSO : DatabaseSO<AchievementSchemeSO> { }
}

namespace ElleLia.VF.Achievements.Logic
{
    using ElleLia.VF.Achievements.Data;

    public interface IAchievementsSceneManager
    {
        void UnlockAchievement(string p_key);

        void UnlockAchievement(AchievementSchemeSO p_achievement);

        void ResetAchievement(string p_key);

        void ResetAchievement(AchievementSchemeSO p_achievement);
    }

    public class AchievementsSceneManager : IAchievementsSceneManager
    {
        public HashSet<string> UnlockedKeys { get; } = new HashSet<string>();

        /// <summary>
        /// Unlocking an already unlocked key changes nothing.
        /// </summary>
        public void UnlockAchievement(string p_key) => UnlockedKeys.Add(p_key);

        public void UnlockAchievement(AchievementSchemeSO p_achievement) => UnlockAchievement(p_achievement.Key);

        /// <summary>
        /// Resetting a key that was never unlocked changes nothing.
        /// </summary>
        public void ResetAchievement(string p_key) => UnlockedKeys.Remove(p_key);

        public void ResetAchievement(AchievementSchemeSO p_achievement) => ResetAchievement(p_achievement.Key);
    }
}
