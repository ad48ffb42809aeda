namespace TorsaRen.Extend
{
    /// <summary>
    /// 正态分布随机数发生器
    /// </summary>
    public interface INormalGenerator
    {
        double NextDouble();

        int Next(int minValue, int maxValue);
    }
}
