/*
 * Declares a callback type that takes an IntegrationArgs and returns nothing.
 */
namespace Battlehub.Integration
{
	public delegate void IntegrationHandler(IntegrationArgs args);
}
