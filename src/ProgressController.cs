using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Controlls player progression.
/// </summary>
public class ProgressController : MonoBehaviour
{
    ProgressStats m_ProgressStats;

    /// <summary>
    /// A duplicate loses only this component, so the stats loaded first stay in use.
    /// </summary>
    void Awake()
    {
        if (PersistentPool.IsRegistred<ProgressController>())
        {
            Destroy(this);
        }
        else
        {
            Load();
            PersistentPool.Register<ProgressController>(this);
        }
    }

    void ResetProgress()
    {
        // Removes only the file. m_ProgressStats in memory keeps its values, and the next Save
        // writes them back.
        File.Delete(Application.persistentDataPath + "/playerProgress.dat");
    }

    /// <summary>
    /// Serializes m_ProgressStats.
    /// </summary>
    void Save()
    {
        // Format, all little-endian Int32: total stars, entry count, then that many key/value
        // pairs. Load must read in the same order. File.Create truncates an existing file.
        FileStream file = File.Create(Application.persistentDataPath + "/playerProgress.dat");
        BinaryWriter writer = new BinaryWriter(file);
        writer.Write(m_ProgressStats.m_PlayerStars);
        writer.Write(m_ProgressStats.m_LevelStars.Count);
        foreach (KeyValuePair<int, int> pair in m_ProgressStats.m_LevelStars)
        {
            writer.Write(pair.Key);
            writer.Write(pair.Value);
        }
        writer.Flush();
        file.Close();
    }

    /// <summary>
    /// Deserializes m_ProgreeStats.
    /// </summary>
    void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/playerProgress.dat"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/playerProgress.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            // A truncated file throws EndOfStreamException, which is an IOException, so progress
            // falls back to empty stats. Duplicate level IDs keep the last value read.
            try
            {
                ProgressStats stats = new ProgressStats();
                stats.m_PlayerStars = reader.ReadInt32();
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int levelID = reader.ReadInt32();
                    stats.m_LevelStars[levelID] = reader.ReadInt32();
                }
                m_ProgressStats = stats;
            }
            catch (IOException)
            {
                m_ProgressStats = new ProgressStats();
            }
            finally
            {
                file.Close();
            }
        }
        else
        {
            m_ProgressStats = new ProgressStats();
        }
    }

    /// <summary>
    /// Returns player total stars.
    /// </summary>
    /// <returns>Player total stars.</returns>
    public int GetPlayerStars()
    {
        return m_ProgressStats.m_PlayerStars;
    }

    /// <summary>
    /// Add stars to player total stars.
    /// </summary>
    /// <param name="stars"></param>
    public void AddPlayerStars(int stars)
    {
        m_ProgressStats.m_PlayerStars += stars;
        Save();
    }

    /// <summary>
    /// Returns current level stars. Current level stars stored inside SceneController s_CurrentLevelID.
    /// </summary>
    /// <returns></returns>
    public int GetLevelStars()
    {
        return m_ProgressStats.GetLevelStars(SceneController.s_CurrentLevelID);
    }

    public int GetLevelStars(int levelID)
    {
        return m_ProgressStats.GetLevelStars(levelID);
    }

    /// <summary>
    /// Returns positive difference between current level stors and stars incomming.
    /// </summary>
    /// <param name="stars"></param>
    /// <returns></returns>
    public int GetCurrentLevelStarsDiff(int stars)
    {
        // Example: 1 stored and 3 earned gives 2; 1 earned gives 0. Adding this difference keeps
        // level stars at the best result.
        int diff = stars - m_ProgressStats.GetLevelStars(SceneController.s_CurrentLevelID);
        return diff > 0 ? diff : 0;
    }

    /// <summary>
    /// Add stars to level stars.
    /// </summary>
    /// <param name="stars"></param>
    public void AddLevelAndPlayerStars(int stars)
    {
        m_ProgressStats.AddLevelStars(SceneController.s_CurrentLevelID, stars);
        AddPlayerStars(stars);
        Save();
    }
}
