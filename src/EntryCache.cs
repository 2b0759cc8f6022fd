/*
 * Keeps the in-memory task list and its selection state in static fields, and reads and writes
 * them as XML files under the path returned by ExtraStrings.TaskFolder(). LoadEntries reads
 * MasterDataObject.xml for the last selected id and a comma-separated key list, then calls
 * LoadEntry on each key to parse "<key>.xml" into a CacheEntry. SaveEntries writes the master file
 * back from Entries and CurrentId, and RemoveByName deletes one entry's file before saving that
 * list again. The lookup helpers scan Entries in order and return the first match or -1. File and
 * parse errors are caught and dropped without any report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;

public static class EntryCache
{
    public static TaskInput PrimaryInput = new TaskInput();
    public static TaskInput BackupInput = new TaskInput();
    public static bool IsAutoLoad = true;
    public static bool IsAutoSave = true;
    /// <summary>
    /// The lookups below return the first match, so a duplicate name or id always resolves to the
    /// earliest entry.
    /// </summary>
    public static List<CacheEntry> Entries = new List<CacheEntry>();
    public static bool IsLoaded = false;
    /// <summary>
    /// -1 means no task. LoadEntries fills it from lastTask, and SaveEntries writes it back
    /// unchanged.
    /// </summary>
    public static int CurrentId = -1;
    /// <summary>
    /// Set only by SelectByName and SelectById, and -1 when that lookup found nothing.
    /// </summary>
    public static int CurrentIndex = -1;



    public static void LoadEntries()
    {
        string filename = "MasterDataObject.xml";
        try
        {
            string masterPath = ExtraStrings.TaskFolder();
            using (XmlTextReader reader = new XmlTextReader(System.IO.Path.Combine(masterPath, filename)))
            {
                // Prohibit makes a file that contains a DTD throw XmlException, which the outer
                // catch swallows, ending the load.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string name = reader.Name;
                        switch (name)
                        {
                            case "master":
                                break;
                            case "lastTask":
                                // A non-integer value throws here, and the outer catch then
                                // abandons the rest of the master file, so a taskList after it is
                                // never read.
                                CurrentId = reader.ReadElementContentAsInt();
                                break;
                            case "taskList":
                                {
                                    try
                                    {
                                        string taskListStrings = reader.ReadElementContentAsString();
                                        System.Text.RegularExpressions.Regex separator = new System.Text.RegularExpressions.Regex(",");
                                        // For "3,7,12" this yields the keys 3, 7 and 12. An empty
                                        // list yields one empty string, whose conversion throws
                                        // and is skipped by the inner catch.
                                        string[] taskKeys = separator.Split(taskListStrings);
                                        for (int i = 0; i < taskKeys.Length; i++)
                                        {
                                            // Each key gets its own try, so one bad key or
                                            // unreadable task file does not stop the remaining
                                            // keys from loading.
                                            try { LoadEntry(Convert.ToInt32(taskKeys[i])); }
                                            catch { }
                                        }
                                    }
                                    catch { }
                                    break;
                                }
                        }
                    }
                }
                reader.Close();
            }
        }
        catch { }
        // Set after the try, so it becomes true even when the master file is missing or malformed.
        IsLoaded = true;
    }

    /// <summary>
    /// Reads "&lt;pKey&gt;.xml" element by element and keeps the default below for any element that
    /// the file lacks.
    /// </summary>
    public static void LoadEntry(int pKey)
    {
        string filename = pKey.ToString() + ".xml";
        string taskName = string.Empty;
        // -1 marks a time element absent from the file, while restMinutesInterval instead defaults
        // to 1.
        int restMinutes = -1;
        int restSeconds = -1;
        int liveWorkMinutes = -1;
        DateTime creationTime = DateTime.Now;
        bool liveBool = false;
        string activeSound = string.Empty;
        string endSound = string.Empty;
        string gotoTaskEndSound = string.Empty;
        string nearEndSound = string.Empty;
        string bonusSound = string.Empty;
        int restMinutesInterval = 1;
        try
        {
            string masterPath = ExtraStrings.TaskFolder();
            using (XmlTextReader reader = new XmlTextReader(System.IO.Path.Combine(masterPath, filename)))
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string name = reader.Name;


                        switch (name)
                        {
                            case "master": break;
                            case "taskName":
                                {
                                    taskName = reader.ReadElementContentAsString();
                                    break;
                                }
                            case "restMinutes":
                                {
                                    restMinutes = reader.ReadElementContentAsInt();
                                    break;
                                }
                            case "restSeconds":
                                {
                                    restSeconds = reader.ReadElementContentAsInt();
                                    break;
                                }
                            case "liveWorkMinutes":
                                {
                                    liveWorkMinutes = reader.ReadElementContentAsInt();
                                    break;
                                }
                            case "creationTime":
                                {
                                    // Convert.ToDateTime parses with the current culture, so the
                                    // stored text must be in a format this machine reads, or the
                                    // catch drops the whole entry.
                                    creationTime = Convert.ToDateTime(reader.ReadElementContentAsString());
                                    break;
                                }
                            case "liveBool":
                                {
                                    // Boolean parsing accepts only "True" or "False", ignoring
                                    // case and surrounding spaces. Any other text throws, and no
                                    // entry is built.
                                    liveBool = Convert.ToBoolean(reader.ReadElementContentAsString());
                                    break;
                                }
                            case "activeSound":
                                {
                                    activeSound = reader.ReadElementContentAsString();
                                    break;
                                }
                            case "endSound":
                                {
                                    endSound = reader.ReadElementContentAsString();
                                    break;
                                }
                            case "gotoTaskEndSound":
                                {
                                    gotoTaskEndSound = reader.ReadElementContentAsString();
                                    break;
                                }
                            case "nearEndSound":
                                {
                                    nearEndSound = reader.ReadElementContentAsString();
                                    break;
                                }
                            case "bonusSound":
                                {
                                    bonusSound = reader.ReadElementContentAsString();
                                    break;
                                }
                            case "restMinutesInterval":
                                {
                                    restMinutesInterval = reader.ReadElementContentAsInt();
                                    break;
                                }
                        }
                    }
                }
                reader.Close();
            }
            // The new entry adds itself to Entries.
            new CacheEntry(pKey, taskName, restMinutes, restSeconds, liveWorkMinutes, creationTime, liveBool, activeSound, endSound, gotoTaskEndSound, nearEndSound, bonusSound, restMinutesInterval);
        }
        catch
        { }
    }

    //Save all
    public static void SaveEntries()
    {
        string masterFileName = "MasterDataObject.xml";
        // These calls sit outside the try, so any exception they raise reaches the caller instead
        // of being swallowed.
        if (!System.IO.Directory.Exists(ExtraStrings.TaskFolder()))
        {
            System.IO.Directory.CreateDirectory(ExtraStrings.TaskFolder());
        }

        try
        {
            // The writer creates the master file or overwrites an existing one.
            using (XmlTextWriter writer = new XmlTextWriter(System.IO.Path.Combine(ExtraStrings.TaskFolder(), masterFileName), Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("master", string.Empty);
                writer.WriteElementString("lastTask", CurrentId.ToString());
                string taskKeys = string.Empty;
                // Keys are joined with commas and no trailing separator: entries with Key 2, 5 and
                // 9 give "2,5,9". An empty list writes an empty taskList, which LoadEntries reads
                // back as no entries.
                for (int i = 0; i < Entries.Count; i++)
                {
                    taskKeys += Entries[i].Key.ToString();
                    if (i < Entries.Count - 1)
                    {
                        taskKeys += ",";
                    }
                }
                writer.WriteElementString("taskList", taskKeys);
                writer.WriteEndElement();
                writer.WriteEndDocument();

                writer.Flush();
                writer.Close();
            }
        }
        catch { }
    }

    /// <summary>
    /// True when some entry's Key equals CurrentId. While CurrentId is -1, this holds only if an
    /// entry has Key -1.
    /// </summary>
    public static bool ContainsCurrentId()
    {
        foreach (CacheEntry task in Entries)
        {
            if (task.Key == CurrentId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both sides are lowercased, so "Work" counts as taken when "work" exists. RemoveByName and
    /// IndexOfName compare names exactly instead.
    /// </summary>
    public static bool IsNameAvailable(string pName)
    {
        foreach (CacheEntry task in Entries)
        {
            if (task.TaskName.ToLower() == pName.ToLower())
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Only the first exact match is removed. Its file is deleted before the master list is
    /// rewritten, and nothing is saved when no name matches.
    /// </summary>
    public static void RemoveByName(string pName)
    {
        for (int i = 0; i < Entries.Count; i++)
        {
            if (Entries[i].TaskName == pName)
            {
                DeleteEntryFile(Entries[i].Key);
                Entries.RemoveAt(i);
                SaveEntries();
                return;
            }
        }
    }

    /// <summary>
    /// Errors from these calls are swallowed, so the entry still leaves the list even if its file
    /// stays on disk.
    /// </summary>
    private static void DeleteEntryFile(int pKey)
    {
        string pFilename = pKey.ToString() + ".xml";
        try
        {
            if (System.IO.File.Exists(System.IO.Path.Combine(ExtraStrings.TaskFolder(), pFilename)))
            {
                System.IO.File.Delete(System.IO.Path.Combine(ExtraStrings.TaskFolder(), pFilename));
            }
        }
        catch { }
    }

    /// <summary>
    /// Sets CurrentIndex only and leaves CurrentId as is. An unknown name gives -1.
    /// </summary>
    public static void SelectByName(string pName)
    {
        CurrentIndex = IndexOfName(pName);
    }

    public static void SelectById(int pKey)
    {
        CurrentIndex = IndexOfId(pKey);
    }

    public static int IndexOfName(string pName)
    {
        for (int i = 0; i < Entries.Count; i++)
        {
            if (Entries[i].TaskName == pName)
            {
                return i;
            }
        }
        return -1;
    }

    public static int IndexOfId(int pKey)
    {
        for (int i = 0; i < Entries.Count; i++)
        {
            if (Entries[i].Key == pKey)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Matches a substring, ignoring case, and keeps list order. An empty pName matches every
    /// entry, and a null pName throws once Entries holds an entry.
    /// </summary>
    public static List<string> FindNamesContaining(string pName)
    {
        List<string> pList = new List<string>();
        foreach (CacheEntry task in Entries)
        {
            if (task.TaskName.ToLower().Contains(pName.ToLower()))
            {
                pList.Add(task.TaskName);
            }
        }
        return pList;
    }

    /// <summary>
    /// Returns one more than the largest Key: entries 0, 4 and 2 give 5. An empty list gives 0
    /// because the scan starts at -1.
    /// </summary>
    public static int NextId()
    {
        int existKey = -1;

        foreach (CacheEntry task in Entries)
        {
            if (task.Key > existKey)
            {
                existKey = task.Key;
            }
        }
        return existKey + 1;
    }

    /// <summary>
    /// The path is fixed in code here, not taken from ExtraStrings.TaskFolder().
    /// </summary>
    public static void EnsureFolder()
    {
        string folderPath = "C:\\TaskTimeEstimator";
        if (!System.IO.Directory.Exists(folderPath))
        {
            System.IO.Directory.CreateDirectory(folderPath);
        }
    }
}
