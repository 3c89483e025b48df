/// <summary>
/// Lets listeners subscribe and unsubscribe to hear when scenes unload.
/// </summary>
public interface IOnSceneActionsListener {
    void OnSceneUnloaded();
}

public interface ISceneEvents {
    void AddListener(IOnSceneActionsListener listener);
    void RemoveListener(IOnSceneActionsListener listener);
}
