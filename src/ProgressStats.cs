/*
 * Holds the player's total stars and the stars for each level, keyed by level ID, which
 * ProgressController writes to and reads from a binary file.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Serialized class, used to save player stats.
/// </summary>
[System.Serializable]
public class ProgressStats
{
    public int m_PlayerStars;
    public Dictionary<int, int> m_LevelStars;

    public ProgressStats()
    {
        m_PlayerStars = 0;
        m_LevelStars = new Dictionary<int, int>();
    }

    public int GetLevelStars(int index)
    {
        int result;

        if (m_LevelStars.TryGetValue(index, out result))
        {
            return result;
        }
        // A missing level is inserted with 0, so a plain read also adds an entry that the next
        // save writes out.
        m_LevelStars.Add(index, 0);
        return 0;
    }

    public void AddLevelStars(int index, int amount)
    {
        if (m_LevelStars.ContainsKey(index))
        {
            m_LevelStars[index] += amount;
        }
        else
        {
            m_LevelStars.Add(index, amount);
        }
    }
}
