/*
 * Lets any wrapper array be turned into a WArrayDisposer by calling arr.getDisposer().
 */
namespace SOLLAVEX.Configuration.Interop
{
	internal static class ParamListHolderHelpers
	{
        internal static WArrayDisposer<T> getDisposer<T>(this T[] arr) where T:WbaseT<T>,new()
        {
            return new WArrayDisposer<T>(arr);
        }
    }
}
