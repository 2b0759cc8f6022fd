using System;

/// <summary>
/// A task as typed in the edit window, checked by LicenseState.ApplyRequest and ApplyUpdate.
/// </summary>
public class ActivationRequest
{
    // The task's name, then its first, second and third figure as typed text.
    public string mq = string.Empty;
    public string mr = string.Empty;
    public string ms = string.Empty;
    public string mt = string.Empty;
    // The date, and whether ApplyRequest takes it from mu instead of now.
    public DateTime mu = DateTime.Now;
    public bool nc = false;
    // The live flag and three sound names.
    public bool mv = false;
    public string mx = string.Empty;
    public string my = string.Empty;
    public string mz = string.Empty;
    // Whether the task becomes the current task.
    public bool nd = false;
}
