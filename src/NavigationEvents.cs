/*
 * Parameterless Prism events that signal next-page, previous-page and cancel navigation.
 */
using Prism.Events;

namespace Bootstrapper.Core
{
    public class NextPageEvent : PubSubEvent { }
    public class PreviousPageEvent : PubSubEvent { }
    public class CancelEvent : PubSubEvent { }
}
