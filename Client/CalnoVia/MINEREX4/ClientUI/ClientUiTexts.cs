using System;
using System.Collections.Generic;

namespace CalnoVia.MINEREX4.ClientUI
{
    /// <summary>
    /// 方案编辑窗体的提示文字
    /// </summary>
    internal static class LNText
    {
        public const string VCSolutionEditFm_NameExistEdit = "方案名已存在，请更改方案名称！";
        public const string VCSolutionEditFm_AddSolutionFailMsg = "新增方案失败：";
        public const string VCSolutionEditFm_UpdateSolutionFail = "修改方案失败：";
    }

    internal static class VC4WinFmRes
    {
        public const string 科目库 = "的科目库";
    }

    internal static class PromptHelper
    {
        public const string PROMPT_BaoCunShiBai = "保存失败：";
    }

    internal static class ClientUiResource
    {
        public static object CanNSave
        {
            get { return "课表保存失败："; }
        }
    }

    internal static class VC4Strings
    {
        public const string RefScheduleNothing = "无参考课表";
    }

    /// <summary>
    /// 界面文字翻译; 客户端只有中文界面, 原文即译文
    /// </summary>
    internal static class ExTranslate
    {
        public static string T(string text)
        {
            return text;
        }
    }

    internal static class GridBindOp
    {
        /// <summary>
        /// 默认业务场景
        /// </summary>
        public const int NoRemind = 0;
    }

    internal static class VCApp
    {
        public static readonly VCLanguage Language = new VCLanguage();
    }

    /// <summary>
    /// 按键取界面文字, 没有登记的键原样返回
    /// </summary>
    internal class VCLanguage
    {
        private readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "CommonOption01", "Wps文档(*.wps)|*.wps|MS Word文档(*.doc;*.docx)|*.doc;*.docx|所有文件(*.*)|*.*" },
            { "CommonOption08", "已导出到文件：" },
            { "ExportToWord01", "老师" },
            { "ExportToWord02", "导出失败：" },
            { "ExportToWord04", "未选任何老师" },
            { "LocalAppInfo009", "_教师课表" }
        };

        public string GetString(string key)
        {
            string text;
            return this.texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
