namespace VetDesktop.RefitInternalGenerated
{
    /// <summary>
    /// Marks the generated client so that a linker keeps it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class)]
    sealed class PreserveAttribute : System.Attribute
    {
    }
}
