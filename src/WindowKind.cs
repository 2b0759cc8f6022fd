/// <summary>
/// The four window slots of WindowManager, and None for no window.
/// </summary>
public enum WindowKind { MainForm, Viewer, Report, Log, None }

/// <summary>
/// What WindowManager.ShowWindow does with the outgoing window.
/// </summary>
public enum CloseMode { Hide, Close }
