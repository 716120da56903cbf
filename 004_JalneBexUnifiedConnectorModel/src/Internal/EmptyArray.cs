namespace JalneBex.UnifiedConnectorModel.Internal
{
    /// <summary>
    /// One shared empty array for each element type, for results that have nothing to give.
    /// </summary>
    public static class EmptyArray<T>
    {
        public static readonly T[] Instance = new T[0];
    }
}
