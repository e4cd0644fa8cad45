namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// A key with its count.
    /// </summary>
    public class Pair<TKey, TValue>
    {
        public Pair(TKey key, TValue stageCount)
        {
            Key = key;
            StageCount = stageCount;
        }

        public TKey Key { get; private set; }

        public TValue StageCount { get; private set; }
    }
}
