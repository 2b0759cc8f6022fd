/*
 * Keeps one instance of each of four windows and moves between them, checks task figures, dates
 * and names into static fields and writes them to the entry cache, and starts the program.
 * WindowManager.ShowWindow records the outgoing kind, then creates or reuses the requested form.
 * It places that form where the outgoing one was, then hides or closes the outgoing one.
 * LicenseState works in two steps: ApplyRequest or ApplyUpdate must return 0 to fill its private
 * fields, and SaveNewTask or SyncSelected then copies those fields into a cache entry.
 * StreamCipher rewrites a key array with a keystream seeded from a three-byte header, and Main
 * loads the cache, shows the main form and runs the message loop.
 */
using System;
using System.Xml.Serialization;
using System.IO.Compression;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using System.Timers;
using System.Drawing;
 
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
 
public static partial class WindowManager
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Data Members    ///////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
     
    public static MainForm2 PendingDialog = null;
    /// <summary>
    /// There is one slot per window kind. ShowWindow replaces a slot only when its form is null or
    /// disposed, so a hidden form is reused and a closed one is rebuilt.
    /// </summary>
    public static MainWindow MainForm = null;
    public static ViewerWindow ViewerWindow = null;
    public static ReportWindow ReportWindow = null;
    public static LogWindow LogWindow = null;
    /// <summary>
    /// ActiveKind picks the slot that GetActiveWindow and SetActiveWindow use, and PreviousKind
    /// does the same for the Previous pair. PreviousKind starts as None, so GetPreviousWindow
    /// returns null until the first ShowWindow.
    /// </summary>
    public static WindowKind ActiveKind = WindowKind.MainForm;
    public static WindowKind PreviousKind = WindowKind.None;
 
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Public Methods  ///////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
 
    #region Public Methods
 
    public static Form GetActiveWindow()
    {
        switch (ActiveKind)
        {
            case WindowKind.MainForm: return MainForm;
            case WindowKind.Viewer: return ViewerWindow;
            case WindowKind.Report: return ReportWindow;
            case WindowKind.Log: return LogWindow;
            default: return null;
        }
    }
 
    /// <summary>
    /// Stores frm in the slot for ActiveKind. frm must be that slot's form type or the cast throws
    /// InvalidCastException, and a kind with no case stores nothing.
    /// </summary>
    public static void SetActiveWindow(Form frm)
    {
        switch (ActiveKind)
        {
            case WindowKind.MainForm: MainForm = (MainWindow)frm; break;
            case WindowKind.Viewer: ViewerWindow = (ViewerWindow)frm; break;
            case WindowKind.Report: ReportWindow = (ReportWindow)frm; break;
            case WindowKind.Log: LogWindow = (LogWindow)frm; break;
        }
    }
 
    public static Form GetPreviousWindow()
    {
        switch (PreviousKind)
        {
            case WindowKind.MainForm: return MainForm;
            case WindowKind.Viewer: return ViewerWindow;
            case WindowKind.Report: return ReportWindow;
            case WindowKind.Log: return LogWindow;
            default: return null;
        }
    }
 
    public static void SetPreviousWindow(Form frm)
    {
        switch (PreviousKind)
        {
            case WindowKind.MainForm: MainForm = (MainWindow)frm; break;
            case WindowKind.Viewer: ViewerWindow = (ViewerWindow)frm; break;
            case WindowKind.Report: ReportWindow = (ReportWindow)frm; break;
            case WindowKind.Log: LogWindow = (LogWindow)frm; break;
        }
    }
 
    public static void ShowWindow(WindowKind kind, CloseMode closeMode)
    {
        // The outgoing kind is saved before ActiveKind changes, because GetPreviousWindow below
        // uses it to find the form to position against and then hide or close.
        PreviousKind = ActiveKind;
        ActiveKind = kind;
         
        switch (kind)
        {
            case WindowKind.MainForm:
                // A new main form gets InitializeView() and a reused one gets RefreshView(); which one
                // runs depends only on whether the old instance was null or disposed.
                if (MainForm == null || MainForm.IsDisposed)
                {
                    MainForm = new MainWindow();
                    MainForm.InitializeView();
                }
                else
                {
                    MainForm.RefreshView();
                }
                // The location is set before Show so the form first appears at the outgoing
                // window's spot. It is set again afterwards because Show can reposition a form
                // whose StartPosition is not Manual.
                if (GetPreviousWindow() != null)
                {
                    MainForm.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                MainForm.Show();
                if (GetPreviousWindow() != null)
                {
                    MainForm.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                break;
            case WindowKind.Viewer:
                if (ViewerWindow == null || ViewerWindow.IsDisposed)
                {
                    ViewerWindow = new ViewerWindow();
                }
                if (GetPreviousWindow() != null)
                {
                    ViewerWindow.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                ViewerWindow.Show();
                if (GetPreviousWindow() != null)
                {
                    ViewerWindow.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                break;
            case WindowKind.Report:
                if (ReportWindow == null || ReportWindow.IsDisposed)
                {
                    ReportWindow = new ReportWindow();
                }
                if (GetPreviousWindow() != null)
                {
                    ReportWindow.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                ReportWindow.Show();
                if (GetPreviousWindow() != null)
                {
                    ReportWindow.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                break;
            case WindowKind.Log:
                if (LogWindow == null || LogWindow.IsDisposed)
                {
                    LogWindow = new LogWindow();
                }
                else
                {
                    // A reused progress window gets RefreshView() before it is shown; a newly built one
                    // does not.
                    LogWindow.RefreshView();
                }
                if (GetPreviousWindow() != null)
                {
                    LogWindow.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                LogWindow.Show();
                if (GetPreviousWindow() != null)
                {
                    LogWindow.DesktopLocation = GetPreviousWindow().DesktopLocation;
                }
                break;
        }
         
        // With no previous window nothing is hidden or closed. Hide keeps the instance for the
        // next ShowWindow, while Close disposes it so the slot is rebuilt next time; any other
        // mode leaves the outgoing window open.
        if (GetPreviousWindow() != null)
        {
            switch (closeMode)
            {
                case CloseMode.Hide:
                    GetPreviousWindow().Hide();
                    break;
                case CloseMode.Close:
                    GetPreviousWindow().Close();
                    break;
            }
        }
    }
 
    #endregion
}
 
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
 
internal static class StreamCipher
{
    public static byte[] Transform(byte[] byte127, byte[] key)
    {
        // byte127 needs at least three bytes. Index 1 feeds the XOR terms, and indexes 0 and 2
        // form the seed's low 16 bits. Because + binds tighter than ^, the next line is (keyLen +
        // 11) ^ (encodedb0 + 7); with keyLen 4 and encodedb0 0 this gives 15 ^ 7 = 8.
        byte encodedb0 = byte127[1];
        int keyLen = key.Length;
        byte encodedb1 = (byte)(keyLen + 11 ^ encodedb0 + 7);
        // The seed is byte127[0] + byte127[2]*256 + encodedb1*8. It is held as a uint, so the
        // later products wrap modulo 2^32.
        uint rand127 = (uint)(byte127[0] + (byte127[2] << 8)) + ((uint)encodedb1 << 3);
        ushort rand15 = 0;
 
        for (int cntr = 0; cntr < keyLen; cntr++)
        {
            // A linear congruential step runs on each even index and keeps bits 16 to 31 of the
            // state. The even index uses the low byte and the following odd index the high byte,
            // so 0xABCD yields 0xCD then 0xAB.
            if ((cntr & 1) == 0)
            {
                rand127 = ((rand127 * 214013u) + 2531011u);
                rand15 = (ushort)(rand127 >> 16);
            }
            byte decodedb = (byte)rand15;
            rand15 >>= 8;
            byte encodedb = key[cntr];
            // Each output byte mixes the input byte, byte127[1], the previous input byte plus 3,
            // and the keystream byte. encodedb1 then takes the untransformed input byte, so the
            // chain follows the input rather than the output. The array is changed in place and
            // that same array is returned.
            key[cntr] = (byte)(encodedb ^ encodedb0 ^ encodedb1 + 3 ^ decodedb);
            encodedb1 = encodedb;
        }
        return key;
    }
}
 
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
 
public static class LicenseState
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Public Fields    //////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
 
    public static Color OkColor = Color.FromArgb(255, 82, 250, 58);
    public static Color ErrorColor = Color.FromArgb(255, 250, 58, 58);
    /// <summary>
    /// ApplyUpdate compares CurrentName with the incoming name, so an entry that keeps its
    /// name skips the name check. SyncSelected compares SelectedId with the entry's Key to decide
    /// whether to clear and save.
    /// </summary>
    public static string CurrentName;
    public static int SelectedId;
     
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Data Members    ///////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
 
    private static int restMinutes = -1;
    /// <summary>
    /// These pending values are filled by the Apply methods and read by SaveNewTask and
    /// SyncSelected, and they persist between calls. When a check fails, fields parsed before the
    /// failure keep their new values.
    /// </summary>
    private static int liveWorkMinutes = -1;
    private static int restSeconds;
    private static string taskName;
    private static string activeSound = string.Empty;
    private static string endSound = string.Empty;
    private static string gotoTaskEndSound = string.Empty;
    private static string nearEndSound = string.Empty;
    private static string bonusSound = string.Empty;
    private static bool live = false;
    private static bool makeCurrent = false;
    private static DateTime creationTime;
     
    public static string Caption = StringResolver.jd(-413285828);
 
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Private Methods    ///////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
 
    private static int ErrorMessage(string msg, int rv)
    {
        // Shows the message with an OK button and returns rv, so each check can reject with a
        // single return. Callers pass 1 for bad figures or names and 2 for a future date.
        MessageBox.Show(msg, StringResolver.jd(-413285861), MessageBoxButtons.OK);
        return rv;
    }
     
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Public Methods  ///////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
 
    #region Public Methods
 
    public static int ApplyRequest(ActivationRequest inp)
    {
        try
        {
            // Text is stripped before parsing. The bare catch turns a null string, a non-number or
            // an out-of-range value into a message and a return of 1.
            restMinutes = Convert.ToInt32(inp.RestMinutes.Replace(StringResolver.jd(-413285876), string.Empty));
        }
        catch
        {
            return ErrorMessage(StringResolver.jd(-413285884), 1);
        }
        try
        {
            liveWorkMinutes = Convert.ToInt32(inp.LiveWorkMinutes.Replace(StringResolver.jd(-413285876), string.Empty));
        }
        catch
        {
            return ErrorMessage(StringResolver.jd(-413285678), 1);
        }
         
        // When UseCreationTime is set, the date comes from CreationTime and must not be later than
        // now, otherwise the method returns 2. When UseCreationTime is clear, the current time is
        // used.
        if (inp.UseCreationTime)
        {
            creationTime = inp.CreationTime;
            if (creationTime > DateTime.Now)
            {
                return ErrorMessage(StringResolver.jd(-413285714), 2);
            }
        }
        else
        {
            creationTime = DateTime.Now;
        }
         
        // restMinutes must be strictly below liveWorkMinutes: 3 and 3 fail, while 2 and 3 pass.
        if (restMinutes >= liveWorkMinutes)
        {
            return ErrorMessage(StringResolver.jd(-413286036), 1);
        }
        if (!EntryCache.IsNameAvailable(inp.TaskName))
        {
            return ErrorMessage(StringResolver.jd(-413286088), 1);
        }
         
        taskName = inp.TaskName;
        // A new entry starts with restSeconds equal to restMinutes, which meets the restSeconds >=
        // restMinutes rule that ApplyUpdate enforces.
        restSeconds = restMinutes;
        live = inp.Live;
        endSound = inp.EndSound;
        gotoTaskEndSound = inp.GotoTaskEndSound;
        nearEndSound = inp.NearEndSound;
        makeCurrent = inp.MakeCurrent;
         
        return 0;
    }
 
    public static int ApplyUpdate(ActivationRequest inp)
    {
        try
        {
            restMinutes = Convert.ToInt32(inp.RestMinutes.Replace(StringResolver.jd(-413285876), string.Empty));
        }
        catch
        {
            return ErrorMessage(StringResolver.jd(-413285884), 1);
        }
        try
        {
            // An update reads restSeconds from RestSeconds instead of copying restMinutes.
            restSeconds = Convert.ToInt32(inp.RestSeconds.Replace(StringResolver.jd(-413285876), string.Empty));
        }
        catch
        {
            return ErrorMessage(StringResolver.jd(-413286141), 1);
        }
        try
        {
            liveWorkMinutes = Convert.ToInt32(inp.LiveWorkMinutes.Replace(StringResolver.jd(-413285876), string.Empty));
        }
        catch
        {
            return ErrorMessage(StringResolver.jd(-413285678), 1);
        }
         
        // An update always takes the date from CreationTime; there is no UseCreationTime switch.
        creationTime = inp.CreationTime;
        if (creationTime > DateTime.Now)
        {
            return ErrorMessage(StringResolver.jd(-413285714), 2);
        }
        if (restMinutes >= liveWorkMinutes)
        {
            return ErrorMessage(StringResolver.jd(-413286036), 1);
        }
        // restSeconds may not fall below restMinutes: 4 against 5 fails, while 5 against 5 passes.
        if (restSeconds < restMinutes)
        {
            return ErrorMessage(StringResolver.jd(-413285933), 1);
        }
        // A renamed entry must take a free name; keeping CurrentName skips the check.
        if (CurrentName != inp.TaskName && !EntryCache.IsNameAvailable(inp.TaskName))
        {
            return ErrorMessage(StringResolver.jd(-413286088), 1);
        }
         
        taskName = inp.TaskName;
        live = inp.Live;
        endSound = inp.EndSound;
        gotoTaskEndSound = inp.GotoTaskEndSound;
        nearEndSound = inp.NearEndSound;
        makeCurrent = inp.MakeCurrent;
         
        return 0;
    }
 
    public static bool SaveNewTask()
    {
        // Builds the entry from the pending fields in constructor order. activeSound and bonusSound
        // go in with whatever values they hold, since neither Apply method sets them.
        CacheEntry ent = new CacheEntry(taskName, restMinutes, restSeconds, liveWorkMinutes, creationTime, live, activeSound, endSound, gotoTaskEndSound, nearEndSound, bonusSound);
         
        // When MakeCurrent was set, the new entry's Key becomes CurrentId before the save.
        if (makeCurrent)
        {
            EntryCache.CurrentId = ent.Key;
        }
         
        // Saves, then selects the new entry by its Key; the method returns true in every case.
        EntryCache.SaveEntries();
        EntryCache.SelectById(ent.Key);
         
        return true;
    }
     
    public static void SyncSelected()
    {
        // Writes the pending fields into the entry at CurrentIndex. activeSound and bonusSound are
        // not copied.
        CacheEntry ent = EntryCache.Entries[EntryCache.CurrentIndex];
         
        ent.TaskName = taskName;
        ent.RestMinutes = restMinutes;
        ent.RestSeconds = restSeconds;
        ent.LiveWorkMinutes = liveWorkMinutes;
        ent.EndSound = endSound;
        ent.GotoTaskEndSound = gotoTaskEndSound;
        ent.NearEndSound = nearEndSound;
        ent.Live = live;
        ent.CreationTime = creationTime;
         
        if (makeCurrent)
        {
            EntryCache.CurrentId = ent.Key;
        }
         
        // When MakeCurrent is clear for the entry that was SelectedId, CurrentId is reset to -1.
        if (!makeCurrent && SelectedId == ent.Key)
        {
            EntryCache.CurrentId = -1;
        }
         
        // Saves only when CurrentId ends up different from SelectedId. With SelectedId 7 and Key 7,
        // MakeCurrent false gives -1 and saves, while MakeCurrent true gives 7 and skips the save.
        if (SelectedId != EntryCache.CurrentId)
        {
            EntryCache.SaveEntries();
        }
    }
 
    #endregion
}
 
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////////////////////////////////////
 
internal static class Program
{
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
    ////  Main    ///////////////////////////////////////////////////////////////////////////////////////////
    /////////////////////////////////////////////////////////////////////////////////////////////////////////
     
    [STAThread]
    private static void Main()
    {
        Launcher.StartWithEdition(AppStrings.Edition.Standard);
         
        EntryCache.LoadEntries();
        EntryCache.IsAutoLoad = false;
        EntryCache.IsAutoSave = true;
        // The main form goes into WindowManager's slot so that ShowWindow reuses it. Here
        // InitializeView() runs after Show, whereas ShowWindow calls it before Show.
        WindowManager.MainForm = new MainWindow();
        WindowManager.MainForm.Show();
        WindowManager.MainForm.InitializeView();
 
        // Run is given no form, so closing a window does not end the message loop by itself.
        Application.Run();
    }
}
