/*
 * Keeps task categories in the static Tasks list and stores them as XML: an index file holds
 * SelectedId under maxId plus a space-separated list of lh values, and each category has its own
 * file named after its number. Load reads the index and calls LoadTask for each listed number,
 * while Save rewrites the index from Tasks. RemoveByName deletes a category's file and then saves.
 * Lookup helpers search Tasks by name or by lh and can record the match in SelectedIndex. Most
 * read and write errors are swallowed by empty catch blocks, so callers see no exception from
 * them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Resources;

public static class TaskStore
{
    // main program settings
    public static bool AutoSaveEnabled = true;
    public static bool AutoLoadEnabled = true;

    // categories database
    public static List<TaskRecord> Tasks = new List<TaskRecord>();
    public static bool IsLoaded = false; //true if db loaded

    // category edit settings
    public static int SelectedId = -1; // category id
    /// <summary>
    /// Holds -1 when the last lookup found no match, as returned by IndexOfName and IndexOfId.
    /// </summary>
    public static int SelectedIndex = -1; // category index in Tasks

    public static StateSlot PrimaryState = new StateSlot();
    public static StateSlot BackupState = new StateSlot();
    #region general

    /// <summary>
    /// Load all saved task categories from database on PC.
    /// </summary>
    public static void Load()
    {
        string fileName = "TaskTimeEstimator.xml";

        try
        {
            using (XmlTextReader xmlr = new XmlTextReader(Path.Combine(StringTable.df(), fileName)))
            {
                // A null resolver stops the reader from fetching external DTDs or entities named
                // in the file.
                xmlr.XmlResolver = null;

                while (xmlr.Read())
                {
                    if (xmlr.NodeType == XmlNodeType.Element)
                    {
                        switch(xmlr.Name)
                        {

                            case "Config":

                                // do nothing

                                break;

                            case "maxId":

                                // Text that is not an integer throws here outside the inner try,
                                // so the outer catch ends the whole load and any ids after this
                                // element are not read.
                                SelectedId = xmlr.ReadElementContentAsInt();

                                break;

                            case "ids":

                                try
                                {
                                    string idss = xmlr.ReadElementContentAsString();
                                    // Splitting on a single space needs exactly one space between
                                    // numbers: "3 7 12" calls LoadTask(3), LoadTask(7) and then
                                    // LoadTask(12), while a doubled space yields an empty piece.
                                    Regex rx = new Regex("\\ ");
                                    string[] splitids = rx.Split(idss);

                                    for(int i=0; i<splitids.Length; i++)
                                    {
                                        try
                                        {
                                            // A piece that does not parse throws in
                                            // Convert.ToInt32 and is skipped without stopping the
                                            // loop. The empty ids element that Save writes for an
                                            // empty Tasks list splits into one empty piece, so
                                            // nothing is loaded.
                                            LoadTask(Convert.ToInt32(splitids[i]));
                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                                catch
                                {

                                }

                                break;

                        }    
                    }
                }

                xmlr.Close();
            }
        }
        catch
        {

        }

        // This runs after the catch, so it is set even when the index file could not be read; it
        // marks that a load was attempted, not that data was found.
        IsLoaded = true;
    }

    /// <summary>
    /// Loads task category element values from database file
    /// </summary>
    /// <param name="id">Specifies the task categories file name</param>
    public static void LoadTask(int id)
    {
        // Each category file is named by its number, so id 7 reads "7.xml" from the same folder as
        // the index.
        string fileName = id.ToString() + ".xml";

        // create empty elements
        string _name = string.Empty;
        
        // These defaults stand for elements missing from the file: -1 for the three counters, the
        // current time for lastOpened, false, empty strings and mode 1.
        int _time = -1;
        int _ltime = -1;
        int _opened = -1;
        DateTime _lastOpened = DateTime.Now;

        bool _standAlone = false;

        string _command = string.Empty;
        string _commandArgument = string.Empty;
        string _filter = string.Empty;
        string _dir = string.Empty;
        string _extra = string.Empty;

        int _mode = 1;


        try
        {
            using (XmlTextReader xmlr = new XmlTextReader(Path.Combine(StringTable.df(), fileName)))
            {
                xmlr.XmlResolver = null;

                while (xmlr.Read())
                {
                    if (xmlr.NodeType == XmlNodeType.Element)
                    {
                        switch (xmlr.Name)
                        {

                            case "Config":

                                // do nothing

                                break;

                            case "name":
                                
                                _name = xmlr.ReadElementContentAsString();

                                break;

                            case "time":
                                
                                _time = xmlr.ReadElementContentAsInt();

                                break;

                            case "ltime":
                                
                                _ltime = xmlr.ReadElementContentAsInt();

                                break;

                            case "openCnt":
                                
                                _opened = xmlr.ReadElementContentAsInt();

                                break;

                            case "lastOpened":
                                
                                // Convert.ToDateTime parses with the current culture; text it
                                // cannot parse throws to the outer catch, so no record is built
                                // for this id.
                                _lastOpened = Convert.ToDateTime(xmlr.ReadElementContentAsString());

                                break;

                            case "StandAlone":
                                
                                // Convert.ToBoolean accepts only "true" or "false" in any letter
                                // case; other text throws to the outer catch, and no record is
                                // built.
                                _standAlone = Convert.ToBoolean(xmlr.ReadElementContentAsString());

                                break;

                            case "Command":
                                
                                _command = xmlr.ReadElementContentAsString();

                                break;

                            case "Argument":
                                
                                _commandArgument = xmlr.ReadElementContentAsString();

                                break;

                            case "Filter":
                                
                                _filter = xmlr.ReadElementContentAsString();

                                break;

                            case "Dir":
                                
                                _dir = xmlr.ReadElementContentAsString();

                                break;

                            case "Extra":

                                _extra = xmlr.ReadElementContentAsString();

                                break;

                            case "Mode":
                                
                                _mode = xmlr.ReadElementContentAsInt();

                                break;

                        }
                    }
                }

                xmlr.Close();
            }

            // The record is built only after the whole file is read without an exception; this
            // method keeps no reference to it.
            new TaskRecord(id, _name, _time, _ltime, _opened, _lastOpened, _standAlone, _command, _commandArgument, _filter, _dir, _extra, _mode);
        }
        catch
        {

        }
    }

    /// <summary>
    /// Saves task categories to PC database
    /// </summary>
    public static void Save()
    {
        string fileName = "TaskTimeEstimator.xml";

        // TTE folder exist?
        if (!FileSystem.il(StringTable.df()))
        {
            // These calls run outside the try, so an exception they throw reaches the caller
            // instead of being swallowed.
            FileSystem.ik(StringTable.df());
        }

        // try write TTE file
        try
        {
            using (XmlTextWriter xmlw = new XmlTextWriter(Path.Combine(StringTable.df(), fileName), Encoding.UTF8))
            {
                // xml file settings
                xmlw.Formatting = Formatting.Indented;

                // write data to xml
                xmlw.WriteStartElement("Config", string.Empty);
                // NextId does not read this value; it derives new numbers from Tasks.
                xmlw.WriteElementString("maxId", SelectedId.ToString());

                string __ids = string.Empty;

                // Joins the lh values with single spaces and no trailing space, which matches the
                // split in Load. Values 3, 7 and 12 give "3 7 12", and an empty list gives an
                // empty string.
                for(int i=0; i<Tasks.Count; i++)
                {
                    __ids += Tasks[i].lh.ToString();

                    if(i < Tasks.Count-1)
                    {
                        __ids += " ";
                    }
                }

                xmlw.WriteElementString("ids", __ids);

                xmlw.WriteEndElement();
                
                // close file
                xmlw.WriteEndDocument();
                xmlw.Flush();
            }
        }
        catch
        {

        }
    }
    #endregion

    #region special

    /// <summary>
    /// Checks whether a category with the selected id exists.
    /// </summary>
    /// <returns>True if the selected id is used by a category</returns>
    public static bool HasSelected()
    {
        // A linear scan returns true at the first record whose lh equals SelectedId; an empty list
        // gives false.
        foreach(TaskRecord item in Tasks)
        {
            if (item.lh == SelectedId)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Names save validation, must be unique.
    /// </summary>
    /// <param name="name">Name to check</param>
    /// <returns>True if no category has this name</returns>
    public static bool IsNameAvailable(string name)
    {
        foreach(TaskRecord item in Tasks)
        {
            // The ToLower comparison is case-insensitive, so "Work" is unavailable when "work"
            // exists. RemoveByName and IndexOfName compare with ==, which is case-sensitive.
            if (item.li.ToLower() == name.ToLower())
            {
                return false;
            }
        }

        // no other named same
        return true;
    }

    /// <summary>
    /// Try delete existing category.
    /// </summary>
    /// <param name="name">Category name to search and delete</param>
    public static void RemoveByName(string name)
    {
        for(int i=0; i<Tasks.Count; i++)
        {
            // Only the first exact, case-sensitive match is removed. Its file is deleted and the
            // index is rewritten before returning. If no name matches, nothing is saved.
            if (Tasks[i].li == name)
            {
                DeleteTaskFile(Tasks[i].lh);
                Tasks.RemoveAt(i);
                Save();
                return;
            }
        }
    }

    /// <summary>
    /// Deletes xml file.
    /// </summary>
    private static void DeleteTaskFile(int id)
    {
        string file = id.ToString() + ".xml";

        try
        {
            // Any exception from these calls is swallowed, so RemoveByName still drops the record
            // and saves.
            if (FileSystem.il(StringTable.df(), file) )
            {
                FileSystem.im(StringTable.df(), file);
            }
        }
        catch
        {

        }
    }

    /// <summary>
    /// Search for index with name. Sets SelectedIndex variable.
    /// </summary>
    /// <param name="name">Name of category to search.</param>
    public static void SelectByName(string name)
    {
        // This sets -1 when no category has exactly this name.
        SelectedIndex = IndexOfName(name);
    }

    public static void SelectById(int id)
    {
        // This sets -1 when no record has this lh value.
        SelectedIndex = IndexOfId(id);
    }

    /// <summary>
    /// Search for index with name.
    /// </summary>
    /// <param name="name">Name of category to search.</param>
    /// <returns>Index where category was found</returns>
    public static int IndexOfName(string name)
    {
        for (int i=0; i<Tasks.Count; i++ )
        {
            if (Tasks[i].li == name)
            {
                return i;
            }
        }
        
        return -1;
    }

    public static int IndexOfId(int id)
    {
        for (int i = 0; i < Tasks.Count; i++)
        {
            if (Tasks[i].lh == id)
            {
                return i;
            }
        }

        return -1;
    }

    public static List<string> FindByName(string name)
    {
        List<string> ret = new List<string>();

        foreach(TaskRecord item in Tasks)
        {
            // This is a case-insensitive substring match: an empty name matches every record, and
            // a null name throws at ToLower.
            if (item.li.ToLower().Contains(name.ToLower()))
            {
                ret.Add(item.li);
            }
        }

        return ret;
    }

    /// <summary>
    /// Returns maximum used id + 1
    /// </summary>
    /// <returns>New id for category</returns>
    public static int NextId()
    {
        // Starting at -1 makes an empty list yield 0. Values 0, 4 and 2 give 5, so gaps left by
        // removed categories are not reused.
        int max = -1;

        foreach(TaskRecord item in Tasks)
        {
            if (item.lh > max)
            {
                max = item.lh;
            }
        }

        return max + 1;
    }
    #endregion

    public static void EnsureDataFolder()
    {
        // This folder is a fixed literal and is not built from StringTable.df() like the paths in
        // Load and Save.
        string folder = "\\TaskTimeEstimator\\make.stash";
        

        // folder exist?
        if (!FileSystem.il(folder))
        {
            FileSystem.ik(folder);
        }

    }
}

namespace TaskTimeEstimator.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        /// <summary>
        /// Synchronized wraps the single instance so access to its settings is synchronized, and
        /// Default returns that same wrapper on each call.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }
}
