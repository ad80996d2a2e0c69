namespace Alvario.Modules.Analytics
{
    public interface IAnalyticsDynamicTracker
    {
        /// <summary>
        /// Name identifies the tracker to its host.
        /// </summary>
        string Name { get; }
    }
}
