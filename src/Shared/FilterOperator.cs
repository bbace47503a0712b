namespace Bralerio.Shared.VMGold
{
	/// <summary>A filter condition's operator, stored as a byte.</summary>
	public enum FilterOperator : byte
	{
		Equals = 0,
		NotEquals,
		GreaterThan,
		GreaterThanOrEqualsTo,
		LessThan,
		LessThanOrEqualsTo,
		Like,
		ReverseLike,
		Contains = 8
	}
}

namespace Bralerio.Shared.VMGold.Common
{
	/// <summary>The screens that ask the common GUI layer for a bridge.</summary>
	public enum VMGoldCommonGUI
	{
		MailIDSelectionScreen
	}
}
