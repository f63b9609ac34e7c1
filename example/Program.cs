/*
 * Raises one event for each extra argument, through a facade provider built from the first
 * argument.
 */
using Enterprise.Common.Logging.Reactive;
using Renvilia.ReactiveTests;

using (var provider = new ReactiveTestsApplicationFacadeProvider(args[0]))
{
    foreach (string name in args[1..])
    {
        provider.ReactiveTestsApplicationFacade.RiseEvent(new ReactiveTestsEvent {Name = name});
    }
}
