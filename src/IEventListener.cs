/// <summary>
/// Receiver of CEventMessageManager.Notify.
/// </summary>
public interface IEventListener
{
    void onState(GEventType type, GEventTypeState state, params object[] objects);
}
