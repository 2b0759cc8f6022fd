using System;

/// <summary>
/// A task as typed in the edit window, checked by LicenseState.ApplyRequest and ApplyUpdate.
/// </summary>
public class ActivationRequest
{
    // The task's name, then its first, second and third figure as typed text.
    public string TaskName = string.Empty;
    public string RestMinutes = string.Empty;
    public string RestSeconds = string.Empty;
    public string LiveWorkMinutes = string.Empty;
    // The date, and whether ApplyRequest takes it from CreationTime instead of now.
    public DateTime CreationTime = DateTime.Now;
    public bool UseCreationTime = false;
    // The live flag and three sound names.
    public bool Live = false;
    public string EndSound = string.Empty;
    public string GotoTaskEndSound = string.Empty;
    public string NearEndSound = string.Empty;
    // Whether the task becomes the current task.
    public bool MakeCurrent = false;
}
