/*
 * Generic presenter base: Awake sets the concrete presenter as the static Instance, finds the view
 * on the same object and subscribes Execute to its events; Start calls InitPanel, which by default
 * hides the panel.
 */
using UnityEngine;

public class ViewPresenterMono<P, V> : MonoBehaviour where P : ViewPresenterMono<P, V> where V : ViewMono
{
    public static P Instance;
    public V ViewComponent;

    protected virtual void Awake()
    {
        Instance = (P)this;
        ViewComponent = GetComponent<V>();
        ViewComponent.OnSendMessage += Execute;
    }

    protected virtual void Start()
    {
        InitPanel();
    }

    protected virtual void InitPanel()
    {
        HidePanel();
    }

    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();
    }

    public virtual void HidePanel()
    {
        ViewComponent.HidePanel();
    }

    protected virtual void Execute(ViewEvent ve, object o)
    {
    }
}
