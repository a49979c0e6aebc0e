/*
 * Reads a level's saved progress from PlayerPrefs into a Level object. The name-based overload
 * finds the level's position in the section's id array and forwards it to the index-based
 * overload. That overload reads the best record, the finished flag and the locked flag, each
 * stored under a key taken from a Constants array at the same position. Sections 0 and 1 read
 * stored data, section 2 returns an all-default Level, and any other section yields null.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AssemblyCSharp.ToTheFuture.Scripts;

public class LevelMessage : MonoBehaviour
{
    /// <summary>
    /// Linear scan in which the first matching id wins; the result is null when the name is absent
    /// from the section's list or the section is not 0, 1 or 2.
    /// </summary>
    public static Level getLevelData(string level_name, int section)
    {
        if (section == 0)
        {
            for (int i = 0; i < Constants.classic_level_ids.Length; i++)
            {
                if (level_name == Constants.classic_level_ids[i])
                {
                    return getLevelData(i, section);
                }
            }
        }
        else if (section == 1)
        {
            for (int i = 0; i < Constants.creative_level_ids.Length; i++)
            {
                if (level_name == Constants.creative_level_ids[i])
                {
                    return getLevelData(i, section);
                }
            }
        }
        else if (section == 2)
        {
            for (int i = 0; i < Constants.bonus_level_ids.Length; i++)
            {
                if (level_name == Constants.bonus_level_ids[i])
                {
                    return getLevelData(i, section);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Precondition: index must lie within the section's key arrays, or the array access throws. A
    /// stored int of exactly 1 means true; any other value, including the default 0 for a missing
    /// key, means false.
    /// </summary>
    public static Level getLevelData(int index, int section)
    {
        Level level = new Level();

        if (section == 0)
        {
            // A level with no stored record reads as 0.
            level.record = PlayerPrefs.GetFloat(Constants.classic_level_record_names[index], 0);
            if (PlayerPrefs.GetInt(Constants.classic_level_finished_names[index], 0) == 1)
            {
                level.finish = true;
            }
            else
            {
                level.finish = false;
            }
            if (PlayerPrefs.GetInt(Constants.classic_level_locked[index], 0) == 1)
            {
                level.locked = true;
            }
            else
            {
                level.locked = false;
            }

            return level;
        }
        else if (section == 1)
        {
            level.record = PlayerPrefs.GetFloat(Constants.creative_level_record_names[index], 0);
            if (PlayerPrefs.GetInt(Constants.creative_level_finished_names[index], 0) == 1)
            {
                level.finish = true;
            }
            else
            {
                level.finish = false;
            }
            if (PlayerPrefs.GetInt(Constants.creative_level_locked[index], 0) == 1)
            {
                level.locked = true;
            }
            else
            {
                level.locked = false;
            }

            return level;
        }
        else if (section == 2)
        {

            // Nothing is read for section 2, so the caller gets the constructor defaults: record
            // 0, not finished, not locked.
            return level;
        }

        return null;
    }

}
/// <summary>
/// Progress snapshot returned by LevelMessage; the parameterless constructor sets the same values
/// the fields would default to anyway.
/// </summary>
public class Level
{
    public float record;
    public bool finish;
    public bool locked;

    public Level()
    {
        record = 0;
        finish = false;
        locked = false;
    }

    public Level(float record, bool finish, bool locked)
    {
        this.record = record;
        this.finish = finish;
        this.locked = locked;
    }
}
