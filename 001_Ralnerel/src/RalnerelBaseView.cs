/*
 * A base view with empty virtual show, refresh, reset and close hooks for subclasses to override.
 */
using UnityEngine;

public class RalnerelBaseView : MonoBehaviour {
    public virtual void ShowView()
    {
    }
    
    // not use
    public virtual void RefreshView()
    {
    }
    
    // not use
    public virtual void ResetView()
    {
    }
    
    public virtual void CloseView()
    {
    }
    
}
