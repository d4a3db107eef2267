/*
 * Serializable save record of completed and claimed quest ids, stored as arrays and read back as
 * new lists that callers can change freely.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class QuestsSnapshot
{
    public string[] completedQuests;
    public string[] claimedQuests;

    public QuestsSnapshot(List<string> completed, List<string> claimed)
    {
        this.completedQuests = completed.ToArray();
        this.claimedQuests = claimed.ToArray();
    }

    public List<string> GetCompletedQuests()
    {
        // A null array yields an empty list rather than null.
        if (completedQuests == null)
        {
            return new List<string>();
        }
        return new List<string>(completedQuests);
    }

    public List<string> GetClaimedQuests()
    {
        if (claimedQuests == null)
        {
            return new List<string>();
        }
        return new List<string>(claimedQuests);
    }

    /// <summary>
    /// Joins each list with "; " and puts each list on its own line, for example "Completed: a; b"
    /// followed by "Claimed: c".
    /// </summary>
    public override string ToString()
    {
        return string.Format("Completed: " + string.Join("; ", GetCompletedQuests().ToArray()) + "\n" +
            "Claimed: " + string.Join("; ", GetClaimedQuests().ToArray()));
    }
}
