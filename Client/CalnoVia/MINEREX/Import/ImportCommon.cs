/*
 * Holds one static, shared BizLogicImpl reference, which stays null until assigned.
 */
namespace CalnoVia.MINEREX.Import
{
    public class ImportCommon
    {
        public static BizLogic.BizLogicImpl BizLogic { get; set; }
    }
}
