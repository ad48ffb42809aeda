/*
 * Declares a public class that has no fields, properties or methods.
 */
namespace CalnoVia.MINEREX4.ClientUI.S4_Schedule3_RepOperate
{
	public class ViewOperationHistory
	{
	}
}
