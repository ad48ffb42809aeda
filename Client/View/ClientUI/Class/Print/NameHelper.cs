namespace View.ClientUI.Class.Print
{
    /// <summary>
    /// Sections and keys of the print settings in the user config. The font and remark keys are
    /// the ones FontSizeSettingFm and ReMarkMsgFm write.
    /// </summary>
    public static class NameHelper
    {
        #region 字体
        public const string FontSettingPart = "PrintBook";
        public const string FontSettingFisrt = "PrintReport_FontArg1";
        public const string FontSettingSecond = "PrintReport_FontArg2";
        public const string FontSettingThree = "PrintReport_FontArg3";
        public const string FontSettingFourth = "PrintReport_FontArg4";
        #endregion

        #region 备注
        public const string PrintRemarkEntry = "StkReMarkHead";
        public const string PrintActDate = "Date";
        public const string PrintRemark1 = "Re1";
        public const string PrintRemark2 = "Re2";
        public const string PrintRemark3 = "Re3";
        #endregion

        #region 页边距、单元格、方向
        public const string PrintEntry = "vc.marign";
        public const string PrintMarginTop = "Top";
        public const string PrintMarginBottom = "Bottom";
        public const string PrintMarginLeft = "Left";
        public const string PrintMarginRight = "Right";
        public const string PrintCellWidth = "CellWidth";
        public const string PrintCellHeight = "CellHeight";
        public const string PrintHorizonal = "IsHorizontal";
        public const string PrintHorizonalDouble = "IsHorizontalDouble";
        #endregion

        #region 显示设置
        public const string PrintSquadEntry = "printsetting";
        public const string PrintSquadEnrty11 = "squad";
        public const string PrintTeacherEntry11 = "teacher";
        public const string PrintClassroomEntry11 = "classroom";
        /// <summary>
        /// Default display flags: subject full name, teacher, classroom, class, A4, class time.
        /// </summary>
        public const string PrintPfBg = "1|1|1|1|1|1";
        #endregion
    }
}
