/*
 * Loads the configuration and the IWhereRem data stored for the EnvironmentSettings module from
 * the shared providers, wraps each in ConfigBuf and WhereRemBuf, and can clear both stores.
 */
using TorsaRen.Framework.Config;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;
using System.Runtime.CompilerServices;

namespace CalnoVia.MINEREX.BizLogic
{
    public class UserEnvironmentImpl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserEnvironmentImpl()
        {
            //----配置文件
            IConfig userConfig = VCClientAppCommon.BizLogic.ConfigProvider.GetConfig(Module.EnvironmentSettings);
            // Each provider result is wrapped before it is exposed, and the private setters mean
            // only this constructor assigns the properties.
            this.UserConfig = new ConfigBuf(userConfig);
            IWhereRem userWhereRem = VCClientAppCommon.BizLogic.WhereRemProvider.GetWhereRem(Module.EnvironmentSettings);
            this.UserWhereRem = new WhereRemBuf(userWhereRem);
        }

        public IConfig UserConfig
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public IWhereRem UserWhereRem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyText<bool> ResetUserConfig()
        {
            // Both stores for the module are cleared one after the other. The returned KeyText
            // always carries true, and an exception from either call propagates instead.
            VCClientAppCommon.BizLogic.ConfigProvider.ClearConfig(Module.EnvironmentSettings);
            VCClientAppCommon.BizLogic.WhereRemProvider.ClearWhereRem(Module.EnvironmentSettings);
            return new KeyText<bool>(true);
        }
    }
}
