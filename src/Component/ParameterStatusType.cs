/*
 * Normal is zero, then Error and three numbered warning levels.
 */
namespace SignalStudio.Component
{
	public enum ParameterStatusType
	{
		Normal = 0,
		Error,
		Warning1,
		Warning2,
		Warning3
	};
}
