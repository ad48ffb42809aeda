using System;
using System.Windows.Forms;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 异步重绘窗体类
    /// </summary>
    public class AsynchronousRenewForm : IAsynchronousRenewForm
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="fm">要异步重绘窗体</param>
        /// <param name="method">在重绘过程中需要调用的方法(注意通过args参数传入该委托参数)</param>
        public AsynchronousRenewForm(Form fm, Delegate method)
        {
            this.method = method;
            this.fm = fm;
        }

        private Form fm;
        private Delegate method;

        /// <summary>
        /// 调用异步重绘操作
        /// </summary>
        /// <param name="args">通过该参数传入method委托参数</param>
        /// <returns>返回重绘过程中，method须调用的结果</returns>
        public object AsynchronousRenew(params object[] args)
        {
            // Invoke blocks until method has run on the form's UI thread and returns its result.
            // The items in args must match method's parameters.
            return fm.Invoke(method, args);
        }
    }
}
