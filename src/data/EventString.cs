/*
 * Defines an empty type with no data, only a parameterless constructor.
 */
namespace data
{
	public class EventString
	{
		public EventString()
		{
		}
	}
}
