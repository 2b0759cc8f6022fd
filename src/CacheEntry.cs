/*
 * One task of EntryCache.Entries and its file "<Key>.xml" under ExtraStrings.TaskFolder(). The
 * fields that LicenseState.SyncSelected changes are properties that write the file again while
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
    /// A new entry from LicenseState.SaveNewTask: it takes the next free key and writes its file.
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
        using (XmlTextWriter writerL1 = new XmlTextWriter(System.IO.Path.Combine(ExtraStrings.TaskFolder(), Key.ToString() + ".xml"), Encoding.UTF8))
        {
            writerL1.Formatting = Formatting.Indented;
            writerL1.WriteStartDocument();
            writerL1.WriteStartElement("master", string.Empty);
            writerL1.WriteElementString("taskName", taskName);
            writerL1.WriteElementString("restMinutes", restMinutes.ToString());
            writerL1.WriteElementString("restSeconds", restSeconds.ToString());
            writerL1.WriteElementString("liveWorkMinutes", liveWorkMinutes.ToString());
            writerL1.WriteElementString("creationTime", creationTime.ToString());
            writerL1.WriteElementString("liveBool", liveBool.ToString());
            writerL1.WriteElementString("activeSound", activeSound);
            writerL1.WriteElementString("endSound", endSound);
            writerL1.WriteElementString("gotoTaskEndSound", gotoTaskEndSound);
            writerL1.WriteElementString("nearEndSound", nearEndSound);
            writerL1.WriteElementString("bonusSound", bonusSound);
            writerL1.WriteElementString("restMinutesInterval", restMinutesInterval.ToString());
            writerL1.WriteEndElement();
            writerL1.WriteEndDocument();
        }
    }
}
