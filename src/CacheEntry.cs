/*
 * One task of EntryCache.Entries and its file "<Key>.xml" under ExtraStrings.TaskFolder(). The
 * fields that TaskEditor.SyncSelected changes are properties that write the file again while
 * EntryCache.IsAutoSave is true, since SyncSelected itself saves only the master list.
 */
using System;
using System.Text;
using System.Xml;

public class CacheEntry
{
    public int Key;
    private string taskName;
    private int restMinutes;
    private int restSeconds;
    private int liveWorkMinutes;
    private DateTime creationTime;
    private bool liveBool;
    private string activeSound;
    private string endSound;
    private string gotoTaskEndSound;
    private string nearEndSound;
    private string bonusSound;
    private int restMinutesInterval;

    public string TaskName { get { return taskName; } set { taskName = value; AutoSave(); } }
    public int RestMinutes { get { return restMinutes; } set { restMinutes = value; AutoSave(); } }
    public int RestSeconds { get { return restSeconds; } set { restSeconds = value; AutoSave(); } }
    public int LiveWorkMinutes { get { return liveWorkMinutes; } set { liveWorkMinutes = value; AutoSave(); } }
    public DateTime CreationTime { get { return creationTime; } set { creationTime = value; AutoSave(); } }
    public bool Live { get { return liveBool; } set { liveBool = value; AutoSave(); } }
    public string EndSound { get { return endSound; } set { endSound = value; AutoSave(); } }
    public string GotoTaskEndSound { get { return gotoTaskEndSound; } set { gotoTaskEndSound = value; AutoSave(); } }
    public string NearEndSound { get { return nearEndSound; } set { nearEndSound = value; AutoSave(); } }

    /// <summary>
    /// An entry read from its file by EntryCache.LoadEntry.
    /// </summary>
    public CacheEntry(int pKey, string pName, int pRestMinutes, int pRestSeconds, int pLiveWorkMinutes, DateTime pCreationTime, bool pLive, string pActiveSound, string pEndSound, string pGotoTaskEndSound, string pNearEndSound, string pBonusSound, int pRestMinutesInterval)
    {
        Key = pKey;
        taskName = pName;
        restMinutes = pRestMinutes;
        restSeconds = pRestSeconds;
        liveWorkMinutes = pLiveWorkMinutes;
        creationTime = pCreationTime;
        liveBool = pLive;
        activeSound = pActiveSound;
        endSound = pEndSound;
        gotoTaskEndSound = pGotoTaskEndSound;
        nearEndSound = pNearEndSound;
        bonusSound = pBonusSound;
        restMinutesInterval = pRestMinutesInterval;
        EntryCache.Entries.Add(this);
    }

    /// <summary>
    /// A new entry from TaskEditor.SaveNewTask: it takes the next free key and writes its file.
    /// </summary>
    public CacheEntry(string pName, int pRestMinutes, int pRestSeconds, int pLiveWorkMinutes, DateTime pCreationTime, bool pLive, string pActiveSound, string pEndSound, string pGotoTaskEndSound, string pNearEndSound, string pBonusSound)
        : this(EntryCache.NextId(), pName, pRestMinutes, pRestSeconds, pLiveWorkMinutes, pCreationTime, pLive, pActiveSound, pEndSound, pGotoTaskEndSound, pNearEndSound, pBonusSound, 1)
    {
        Save();
    }

    private void AutoSave()
    {
        if (EntryCache.IsAutoSave)
        {
            Save();
        }
    }

    /// <summary>
    /// Writes the elements that EntryCache.LoadEntry reads; creationTime is written in the current
    /// culture, which is the one Convert.ToDateTime reads it back with.
    /// </summary>
    public void Save()
    {
        if (!System.IO.Directory.Exists(ExtraStrings.TaskFolder()))
        {
            System.IO.Directory.CreateDirectory(ExtraStrings.TaskFolder());
        }
        using (XmlTextWriter writer = new XmlTextWriter(System.IO.Path.Combine(ExtraStrings.TaskFolder(), Key.ToString() + ".xml"), Encoding.UTF8))
        {
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("master", string.Empty);
            writer.WriteElementString("taskName", taskName);
            writer.WriteElementString("restMinutes", restMinutes.ToString());
            writer.WriteElementString("restSeconds", restSeconds.ToString());
            writer.WriteElementString("liveWorkMinutes", liveWorkMinutes.ToString());
            writer.WriteElementString("creationTime", creationTime.ToString());
            writer.WriteElementString("liveBool", liveBool.ToString());
            writer.WriteElementString("activeSound", activeSound);
            writer.WriteElementString("endSound", endSound);
            writer.WriteElementString("gotoTaskEndSound", gotoTaskEndSound);
            writer.WriteElementString("nearEndSound", nearEndSound);
            writer.WriteElementString("bonusSound", bonusSound);
            writer.WriteElementString("restMinutesInterval", restMinutesInterval.ToString());
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
    }
}
