namespace GalnoNex.Infrastructure.Interface
{
    /// <summary>What UpdateStatus does with a status label.</summary>
    public enum StatusMode
    {
        Complete,
        StopProgressBar
    }
}
