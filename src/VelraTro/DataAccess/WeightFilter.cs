namespace VelraTro.DataAccess;

/// <summary>
/// 带权重的随机数
/// </summary>
/// <typeparam name="T"></typeparam>
internal class WeightFilter<T>
{
    /// <summary>
    /// 选择
    /// </summary>
    /// <param name="inWeightSources">带权重的资源</param>
    /// <returns></returns>
    internal WeightSource Elect(IEnumerable<WeightSource> inWeightSources)
    {
        var ran = new Random();
        // Weights 2 and 3 give max 5; keys 1 to 2 pick the first source and 3 to 5 the second.
        var max = inWeightSources.Sum(source => source.Weight);
        // The upper bound is exclusive, so the key falls in 1 to max inclusive.
        var key = ran.Next(1, max + 1);
        return FindByPosition(inWeightSources, key);
    }

    /// <summary>
    /// 查找数据源
    /// </summary>
    /// <param name="sources"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    private WeightSource FindByPosition(IEnumerable<WeightSource> sources, int position)
    {
        var start = 0;

        // Sources are walked in order, each covering the half-open range (start, start + Weight].
        foreach (var source in sources)
        {
            var end = source.Weight + start;
            if (position > start && position <= end)
            {
                return source;
            }

            start += source.Weight;
        }

        // Reached only when no range holds the key; the caller reads Source from this result
        // without a check.
        return null;
    }

    /// <summary>
    /// 权重资源类
    /// </summary>
    internal class WeightSource
    {
        /// <summary>
        /// 具体数据源
        /// </summary>
        public T Source { get; set; }

        /// <summary>
        /// 数据源权重
        /// </summary>
        public int Weight { get; set; }
    }
}
