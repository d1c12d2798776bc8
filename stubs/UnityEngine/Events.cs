// Stand-in for Unity's UnityEngine.Events: the members that the project calls.
namespace UnityEngine.Events;

public delegate void UnityAction();

public class UnityEvent {
    private UnityAction mCalls;

    public void AddListener(UnityAction call) => mCalls += call;

    public void Invoke() => mCalls?.Invoke();
}
