/*
 * A ScriptableObject asset that holds the reward lists for player levels, the icons for the "Life"
 * and "Weight" reward keys, and a table of XP thresholds. Each level's rewards are pairs of a
 * string key and an integer value. GetRewardComponents maps a player level onto the level list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DraveZo
{
    public class RewardsDatabase : ScriptableObject
    {
        public const string life = "Life";
        public const string weight = "Weight";

        public Sprite lifeIcon;
        public Sprite weightIcon;

        public List<LevelRewards> levels = new List<LevelRewards>();

        public int[] levelGrade = { 40, 380, 1000, 1800, 2900, 4000, 5000, 6250, 7750, 9500, 11500, 13750, 16250, 18750, 21250, 23750, 26250, 28750, 32813, 35539, 38244, 42238, 45788, 49438, 53188, 57038, 60988, 65038, 69188, 73438, 77788, 82875, 88113, 93500, 99038, 104725, 110563, 116550, 122688, 128975, 135413, 142000, 148738, 155625, 162663, 169850, 177188, 184675, 192313, 376988 };

        public List<RewardComponent> GetRewardComponents(int levelIndex)
        {
            // Level 2 reads levels[0] and level 3 reads levels[1]. Any level below 2 or past Count
            // + 1 returns null, so callers must handle a level without rewards.
            if (levelIndex >= 2 && levelIndex <= levels.Count + 1)
            {
                return levels[levelIndex - 2].rewards;
            }
            return null;
        }

        void Awake()
        {
        }
    }

    [System.Serializable]
    public class RewardComponent
    {
        public string key;
        public int keyValue;
    }

    [System.Serializable]
    public class LevelRewards
    {
        public int requiredXP;
        public List<RewardComponent> rewards = new List<RewardComponent>();
    }
}
