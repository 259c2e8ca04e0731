using System.Runtime;

namespace Client.Components.Utilities
{
    /// <summary>
    /// Gives unused memory back to the system; the program calls it periodically.
    /// </summary>
    public static class MemoryManager
    {
        public static void ClearMemory()
        {
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized, false, true);
        }
    }
}
