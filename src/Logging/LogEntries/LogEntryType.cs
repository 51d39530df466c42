/*
 * The kinds of log entry. Undefined is value 0, so an unset field of this type reads as Undefined.
 */
namespace Cynorix.InteractionManagement.Logging.LogEntries
{
	public enum LogEntryType
	{
		Undefined,
		LoadDtm,
		LoadDtmInformation,
		LoadDtmUi,
		LoadStaticFunction,
		BeginMethod,
		EndMethod,
		BeginPropertyGet,
		EndPropertyGet,
		BeginPropertySet,
		EndPropertySet,
		EventInvoked,
		EventForwarded,
		BeginAsync,
		EndAsync,
		Exception
	}
}
