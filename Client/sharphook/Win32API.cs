namespace sharphook
{
    public class Win32API
    {
        /// <summary>
        /// 屏幕坐标
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;
        }
    }
}
