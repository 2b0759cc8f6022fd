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
    public static ActivationRequest PrimaryInput = new ActivationRequest();
    public static ActivationRequest BackupInput = new ActivationRequest();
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
        string filenameL1 = "MasterDataObject.xml";
        try
        {
            string masterpathL1 = ExtraStrings.TaskFolder();
            using (XmlTextReader readerL1 = new XmlTextReader(System.IO.Path.Combine(masterpathL1, filenameL1)))
            {
                // Prohibit makes a file that contains a DTD throw XmlException, which the outer
                // catch swallows, ending the load.
                readerL1.DtdProcessing = DtdProcessing.Prohibit;
                while (readerL1.Read())
                {
                    if (readerL1.NodeType == XmlNodeType.Element)
                    {
                        string nameL1 = readerL1.Name;
                        switch (nameL1)
                        {
                            case "master":
                                break;
                            case "lastTask":
                                // A non-integer value throws here, and the outer catch then
                                // abandons the rest of the master file, so a taskList after it is
                                // never read.
                                CurrentId = readerL1.ReadElementContentAsInt();
                                break;
                            case "taskList":
                                {
                                    try
                                    {
                                        string taskListStringsL1 = readerL1.ReadElementContentAsString();
                                        System.Text.RegularExpressions.Regex seperatorL1 = new System.Text.RegularExpressions.Regex(",");
                                        // For "3,7,12" this yields the keys 3, 7 and 12. An empty
                                        // list yields one empty string, whose conversion throws
                                        // and is skipped by the inner catch.
                                        string[] taskKeysL1 = seperatorL1.Split(taskListStringsL1);
                                        for (int i = 0; i < taskKeysL1.Length; i++)
                                        {
                                            // Each key gets its own try, so one bad key or
                                            // unreadable task file does not stop the remaining
                                            // keys from loading.
                                            try { LoadEntry(Convert.ToInt32(taskKeysL1[i])); }
                                            catch { }
                                        }
                                    }
                                    catch { }
                                    break;
                                }
                        }
                    }
                }
                readerL1.Close();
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
        string filenameL1 = pKey.ToString() + ".xml";
        string taskNameL1 = string.Empty;
        // -1 marks a time element absent from the file, while restMinutesInterval instead defaults
        // to 1.
        int restMinutesL1 = -1;
        int restSecondsL1 = -1;
        int liveWorkMinutesL1 = -1;
        DateTime creationTimeL1 = DateTime.Now;
        bool liveBool = false;
        string activeSoundL1 = string.Empty;
        string endSoundL1 = string.Empty;
        string gotoTaskEndSoundL1 = string.Empty;
        string nearEndSoundL1 = string.Empty;
        string bonusSoundL1 = string.Empty;
        int restMinutesInterval = 1;
        try
        {
            string masterpathL1 = ExtraStrings.TaskFolder();
            using (XmlTextReader readerL1 = new XmlTextReader(System.IO.Path.Combine(masterpathL1, filenameL1)))
            {
                readerL1.DtdProcessing = DtdProcessing.Prohibit;

                while (readerL1.Read())
                {
                    if (readerL1.NodeType == XmlNodeType.Element)
                    {
                        string nameL1 = readerL1.Name;


                        switch (nameL1)
                        {
                            case "master": break;
                            case "taskName":
                                {
                                    taskNameL1 = readerL1.ReadElementContentAsString();
                                    break;
                                }
                            case "restMinutes":
                                {
                                    restMinutesL1 = readerL1.ReadElementContentAsInt();
                                    break;
                                }
                            case "restSeconds":
                                {
                                    restSecondsL1 = readerL1.ReadElementContentAsInt();
                                    break;
                                }
                            case "liveWorkMinutes":
                                {
                                    liveWorkMinutesL1 = readerL1.ReadElementContentAsInt();
                                    break;
                                }
                            case "creationTime":
                                {
                                    // Convert.ToDateTime parses with the current culture, so the
                                    // stored text must be in a format this machine reads, or the
                                    // catch drops the whole entry.
                                    creationTimeL1 = Convert.ToDateTime(readerL1.ReadElementContentAsString());
                                    break;
                                }
                            case "liveBool":
                                {
                                    // Boolean parsing accepts only "True" or "False", ignoring
                                    // case and surrounding spaces. Any other text throws, and no
                                    // entry is built.
                                    liveBool = Convert.ToBoolean(readerL1.ReadElementContentAsString());
                                    break;
                                }
                            case "activeSound":
                                {
                                    activeSoundL1 = readerL1.ReadElementContentAsString();
                                    break;
                                }
                            case "endSound":
                                {
                                    endSoundL1 = readerL1.ReadElementContentAsString();
                                    break;
                                }
                            case "gotoTaskEndSound":
                                {
                                    gotoTaskEndSoundL1 = readerL1.ReadElementContentAsString();
                                    break;
                                }
                            case "nearEndSound":
                                {
                                    nearEndSoundL1 = readerL1.ReadElementContentAsString();
                                    break;
                                }
                            case "bonusSound":
                                {
                                    bonusSoundL1 = readerL1.ReadElementContentAsString();
                                    break;
                                }
                            case "restMinutesInterval":
                                {
                                    restMinutesInterval = readerL1.ReadElementContentAsInt();
                                    break;
                                }
                        }
                    }
                }
                readerL1.Close();
            }
            //Create new Object
            new CacheEntry(pKey, taskNameL1, restMinutesL1, restSecondsL1, liveWorkMinutesL1, creationTimeL1, liveBool, activeSoundL1, endSoundL1, gotoTaskEndSoundL1, nearEndSoundL1, bonusSoundL1, restMinutesInterval);
        }
        catch
        { }
    }

    //Save all
    public static void SaveEntries()
    {
        string masterFileNameL1 = "MasterDataObject.xml";
        // These calls sit outside the try, so any exception they raise reaches the caller instead
        // of being swallowed.
        if (!System.IO.Directory.Exists(ExtraStrings.TaskFolder()))
        {
            System.IO.Directory.CreateDirectory(ExtraStrings.TaskFolder());
        }

        try
        {
            // The writer creates the master file or overwrites an existing one.
            using (XmlTextWriter writerL1 = new XmlTextWriter(System.IO.Path.Combine(ExtraStrings.TaskFolder(), masterFileNameL1), Encoding.UTF8))
            {
                writerL1.Formatting = Formatting.Indented;
                writerL1.WriteStartElement("master", string.Empty);
                writerL1.WriteElementString("lastTask", CurrentId.ToString());
                string taskKeysL1 = string.Empty;
                // Keys are joined with commas and no trailing separator: entries with Key 2, 5 and
                // 9 give "2,5,9". An empty list writes an empty taskList, which LoadEntries reads
                // back as no entries.
                for (int i = 0; i < Entries.Count; i++)
                {
                    taskKeysL1 += Entries[i].Key.ToString();
                    if (i < Entries.Count - 1)
                    {
                        taskKeysL1 += ",";
                    }
                }
                writerL1.WriteElementString("taskList", taskKeysL1);
                writerL1.WriteEndElement();
                writerL1.WriteEndDocument();

                writerL1.Flush();
                writerL1.Close();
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
