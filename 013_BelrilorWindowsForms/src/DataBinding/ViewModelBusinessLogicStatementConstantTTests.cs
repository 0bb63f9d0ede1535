/*
 * Declares an empty internal class with no members or behavior.
 */
namespace Belrilor.Windows.Forms.DataBinding
{
	internal class ViewModelBusinessLogicStatementConstantTTests
	{
	}
}
