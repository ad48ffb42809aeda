using System.Drawing;
using System.Resources;

namespace View.Properties
{
    /// <summary>
    /// 导出用的图片资源 (Resource.resx)
    /// </summary>
    internal static class Resource
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("View.Properties.Resource", typeof(Resource).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// 课表左上角的表头背景图
        /// </summary>
        internal static Bitmap back1
        {
            get { return (Bitmap)ResourceManager.GetObject("back1"); }
        }
    }
}
