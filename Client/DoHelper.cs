/// <summary>
/// Process-wide flags held in static properties, so every caller reads and writes the same values.
/// </summary>
public static class DoHelper
{
    /// <summary>
    /// 是否自动排课中
    /// </summary>
    public static bool IsSchdule { get; set; } = false;
    /// <summary>
    /// 是否v5版本
    /// </summary>
    public static bool IsV5 { get; set; } = true;
}
