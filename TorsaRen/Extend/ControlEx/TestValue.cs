namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// 测试设置的值是否可用
    /// </summary>
    public delegate bool TestValue(string value);
}
